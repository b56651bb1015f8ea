/*
 * Maps a row of TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO_ITEM for LINQ to SQL, keyed by cdCustoItem
 * alone. cdCusto holds the key value of OrdemProducaoCustosAgregados, but no association is
 * mapped.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO_ITEM")]
    public class OrdemProducaoCustosAgregadosItens
    {
        [Column(Name = "CD_CUSTO_ITEM", IsPrimaryKey = true)]
        public int cdCustoItem { get; set; }
        [Column(Name = "CD_CUSTO")]
        public int cdCusto { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }
        /// <summary>
        /// UpdateCheck.Never leaves this column out of the optimistic concurrency check. A change
        /// made to it by someone else after the row was read does not make an update fail, although
        /// changes to the other columns still do.
        /// </summary>
        [Column(Name = "DS_MATERIAL", UpdateCheck = UpdateCheck.Never)]
        public string dsMaterial { get; set; }
        /// <summary>
        /// Both amounts are nullable, so code summing them must handle null separately from 0.
        /// </summary>
        [Column(Name = "VL_CUSTO")]
        public decimal? vlCusto { get; set; }
        [Column(Name = "PR_CUSTO")]
        public decimal? prCusto { get; set; }
        [Column(Name = "DS_OBSERVACAO")]
        public string dsObservacao { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
    }
}
