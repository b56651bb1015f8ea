/*
 * Maps TBL_CONFIGURACAO_HUBCOUNT, which holds, per company and branch, a set of module on/off
 * flags and a URL kept for each module. Every Bool flag has a matching DS_URL_ column for the same
 * module, and there is one extra dashboard URL with no flag. The Description attributes give each
 * flag a readable label that code can fetch through reflection or TypeDescriptor, for example to
 * list the enabled modules.
 */
using LinqToDB.Mapping;
using System;
using System.ComponentModel;

namespace Mivorio.Empresarial.BD.Tabelas.HubCount
{
    [Table(Name = "TBL_CONFIGURACAO_HUBCOUNT")]
    public class ConfiguracaoHubcount
    {
        #region Propriedades

        /// <summary>
        /// The Description text is metadata only; LinqToDB does not use it, and changing it does
        /// not affect the stored column.
        /// </summary>
        [Column(Name = "X_CONTA_PAGAR")]
        [Description("Contas a Pagar")]
        public bool BoolContaPagar { get; set; }

        [Column(Name = "X_CONTA_RECEBER")]
        [Description("Contas a Receber")]
        public bool BoolContaReceber { get; set; }

        [Column(Name = "X_DESDOBRAMENTO_CUSTO")]
        [Description("Desdobramento de Custo")]
        public bool BoolDesdobramentoCusto { get; set; }

        [Column(Name = "X_LANCAMENTO_CONTABIL")]
        [Description("Lançamento Contábil")]
        public bool BoolLancamentoContabil { get; set; }

        [Column(Name = "X_NOTA_FISCAL_ENTRADA")]
        [Description("Nota Fiscal Entrada")]
        public bool BoolNotaFiscalEntrada { get; set; }

        [Column(Name = "X_NOTA_FISCAL_OUTRAS_NOTAS")]
        [Description("Outras Notas Fiscais")]
        public bool BoolNotaFiscalOutrasNotas { get; set; }

        [Column(Name = "X_NOTA_FISCAL_VENDA")]
        [Description("Nota Fiscal Venda")]
        public bool BoolNotaFiscalVenda { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// IsIdentity marks CD_ID as database-generated, so LinqToDB leaves it out of inserts, and
        /// the new value can be read back through InsertWithIdentity.
        /// </summary>
        [Column(Name = "CD_ID" ,IsPrimaryKey = true ,IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// The URLs are plain strings with no format check in this class, and nothing ties a URL to
        /// its flag being set.
        /// </summary>
        [Column(Name = "DS_URL_CONTA_PAGAR")]
        public string DescricaoUrlContaPagar { get; set; }

        [Column(Name = "DS_URL_CONTA_RECEBER")]
        public string DescricaoUrlContaReceber { get; set; }

        [Column(Name = "DS_URL_DASHBOARD")]
        public string DescricaoUrlDashboard { get; set; }

        [Column(Name = "DS_URL_DESDOBRAMENTO_CUSTO")]
        public string DescricaoUrlDesdobramentoCusto { get; set; }

        [Column(Name = "DS_URL_LANCAMENTO_CONTABIL")]
        public string DescricaoUrlLancamentoContabil { get; set; }

        [Column(Name = "DS_URL_NOTA_FISCAL_ENTRADA")]
        public string DescricaoUrlNotaFiscalEntrada { get; set; }

        [Column(Name = "DS_URL_NOTA_FISCAL_OUTRAS_NOTAS")]
        public string DescricaoUrlNotaFiscalOutrasNotas { get; set; }

        [Column(Name = "DS_URL_NOTA_FISCAL_VENDA")]
        public string DescricaoUrlNotaFiscalVenda { get; set; }

        #endregion Propriedades
    }
}
