/*
 * Maps rows of TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO. For one table and item, each row gives a
 * debit side and a credit side, each as an origin plus an account code, and a default history
 * code.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO")]
    public class TabelaContabilConfiguracao
    {
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int CodigoTabelaContabil { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Each side pairs an OrigemDadosContabeis value, converted from its column on load, with
        /// an account code.
        /// </summary>
        [Column(Name = "CD_ORIGEM_DEBITO")]
        public Enumeradores.OrigemDadosContabeis OrigemDebito { get; set; }

        [Column(Name = "CD_CONTA_DEBITO")]
        public int CodigoContaDebito { get; set; }

        [Column(Name = "CD_ORIGEM_CREDITO")]
        public Enumeradores.OrigemDadosContabeis OrigemCredito { get; set; }

        [Column(Name = "CD_CONTA_CREDITO")]
        public int CodigoContaCredito { get; set; }

        [Column(Name = "CD_HISTORICO_PADRAO")]
        public int CodigoHistoricoPadrao { get; set; }
    }
}
