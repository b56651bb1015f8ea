/*
 * Maps each row of SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_CFOP to an object through LINQ to SQL
 * attributes. Each row gives PDV output totals per CFOP and branch, with ICMS and ISS rates, bases
 * and amounts and the accounting-extension codes.
 */
using System;
using System.Data.Linq.Mapping;

using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Entities.Exportacoes.Tributario
{
    /// <summary>
    /// LINQ to SQL binds the Table and Column Name strings to database names. Renaming a property
    /// is harmless, but editing a Name changes which object or column is read.
    /// </summary>
    [Table(Name = "SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_CFOP")]
    public class ExportarSaidasPdvCfop
    {
        [Column(Name = "CD_INTF_BASE_ICMS")]
        public int CodigoIntfBaseIcms { get; set; }

        [Column(Name = "CD_FILIAL_MIVORIO")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public int CodigoTipoPagamento { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL_AVISTA")]
        public string DescricaoExtensaoContabilAVista { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL")]
        public string DescricaoExtensaoContabil { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int CodigoTabelaContabil { get; set; }

        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_CONTABIL")]
        public decimal ValorContabil { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal ValorBaseIss { get; set; }

        [Column(Name = "AL_ISS")]
        public decimal AliquotaIss { get; set; }

        /// <summary>
        /// LINQ to SQL raises an error when a NULL is read into a non-nullable member such as this
        /// DateTime or the int fields.
        /// </summary>
        [Column(Name = "DT_MOVIMENTO")]
        public DateTime DataMovimento { get; set; }

        /// <summary>
        /// The X_SERVICO column is read as a bool.
        /// </summary>
        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_ISS")]
        public int CodigoSituacaoTributariaIss { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL_FR_PGTO")]
        public string DescricaoExtensaoContabilFormaPagamento { get; set; }
    }
}
