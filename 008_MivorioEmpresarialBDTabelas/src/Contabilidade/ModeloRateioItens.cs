using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    /// <summary>
    /// Classe de modelo de rateio itens.
    /// </summary>
    [Table(Name = "TBL_CONTABIL_MODELO_RATEIO_ITENS")]
    public class ModeloRateioItens
    {
        /// <summary>
        /// Only CD_MODELO is the key, so items of one model share the same key value.
        /// </summary>
        [Column(Name = "CD_MODELO", IsPrimaryKey = true)]
        public int CodigoModelo { get; set; }
        /// <summary>
        /// Marked as discriminator in linq2db, which is used for inheritance mapping rather than as
        /// a key.
        /// </summary>
        [Column(Name = "CD_ITEM", IsDiscriminator = true)]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Each optional target (centre, account, vehicle, work, collaborator) is nullable and may
        /// be absent per item.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Share for this item, e.g. 25 of a 100 cost gives 25.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL")]
        public decimal NumeroPercentual { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }
        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }
        [Column(Name = "CD_COLABORADOR")]
        public int? CodigoColaborador { get; set; }
    }
}
