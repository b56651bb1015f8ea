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
        /// CD_MODELO and CD_ITEM together form the key, so each item of one model has its own key value.
        /// </summary>
        [Column(Name = "CD_MODELO", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public int CodigoModelo { get; set; }
        /// <summary>
        /// Second part of the composite key, identifying the item within the model.
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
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
