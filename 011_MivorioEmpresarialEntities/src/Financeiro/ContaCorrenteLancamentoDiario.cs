/*
 * Maps TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS through LINQ to SQL, keyed by
 * CD_LANCAMENTO. CodigoCaixa, CodigoContaCorrente and CodigoTabelaContabil are all nullable, so
 * any of them may be NULL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS")]
    public class ContaCorrenteLancamentoDiario
    {
        #region Propriedades
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_CAIXA")]
        public Int32? CodigoCaixa { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public Int32? CodigoContaCorrente { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public Int32? CodigoTabelaContabil { get; set; }
        #endregion
    }
}
