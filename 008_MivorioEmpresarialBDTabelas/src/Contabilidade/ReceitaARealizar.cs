/*
 * Maps TBL_RECEITA_REALIZAR for LinqToDB. Each row holds a revenue amount to be realized for a
 * cost centre over a date range. CustoCentroCusto.ReceitasRealizar reaches these rows through
 * CodigoCentroCusto.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_RECEITA_REALIZAR")]
    public class ReceitaARealizar : TabelaBase
    {
        /// <summary>
        /// The database generates this key, so LinqToDB skips it on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int CodigoCentroCusto { get; set; }
        [Column(Name = "DT_INICIO")]
        public DateTime DataInicio { get; set; }
        [Column(Name = "DT_FIM")]
        public DateTime DataFim { get; set; }
        [Column(Name = "VL_RECEITA_REALIZAR")]
        public decimal ValorReceitaRealizar { get; set; }
        /// <summary>
        /// Unlike in CustoOrcado, entity and management account are nullable here, so a row may
        /// leave either of them empty.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int? CodigoEntidade { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }
    }
}
