/*
 * Maps each row of SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_ITENS to one material line of a PDV launch
 * through LINQ to SQL attributes. Each line carries its CFOP, tax situations, unit, quantity and
 * unit price, and the ICMS, ICMS-ST, IPI and ISS rates, bases and amounts. It also has movement
 * and issue dates. The CFOP, payment-type and accounting-extension columns use the same property
 * names as ExportarSaidasPdvCfop.
 */
using System;
using System.Data.Linq.Mapping;

using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Entities.Exportacoes.Tributario
{
    [Table(Name = "SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_ITENS")]
    public class ExportarSaidasPdvItens
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_FILIAL_MIVORIO")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public int CodigoTipoPagamento { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL_AVISTA")]
        public string DescricaoExtensaoContabilAVista { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL")]
        public string DescricaoExtensaoContabil { get; set; }

        [Column(Name = "DS_EXTENSAO_CONTABIL_FR_PGTO")]
        public string DescricaoExtensaoContabilFormaPagamento { get; set; }

        /// <summary>
        /// The ICMS tax situation is read as a string, while the IPI and ISS situation codes
        /// further down are ints.
        /// </summary>
        [Column(Name = "DS_SITTRIBUTARIA")]
        public string DescricaoSituacaoTributaria { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        /// <summary>
        /// AL_IPI, VL_IPI, VL_BASE_IPI, VL_SEGURO and VL_FRETE are declared as int, while the other
        /// rates and amounts are decimal. These five hold no fractional part on the object, and
        /// changing a type here also changes what LINQ to SQL expects from the column.
        /// </summary>
        [Column(Name = "AL_IPI")]
        public int AliquotaIpi { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubstituicao { get; set; }

        [Column(Name = "CD_TIPO_ESTOQUE")]
        public int CodigoTipoEstoque { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_IPI_SAIDA")]
        public int CodigoSituacaoTributariaIpiSaida { get; set; }

        [Column(Name = "CD_INTF_BASE_ICMS")]
        public int CodigoIntfBaseIcms { get; set; }

        /// <summary>
        /// X_ESTOQUE is read as an int, while X_SERVICO below is read as a bool, so the two flags
        /// are checked differently.
        /// </summary>
        [Column(Name = "X_ESTOQUE")]
        public int Estoque { get; set; }

        [Column(Name = "VL_SEGURO")]
        public int ValorSeguro { get; set; }

        [Column(Name = "VL_FRETE")]
        public int ValorFrete { get; set; }

        /// <summary>
        /// The property name does not follow the column name VL_OUTRAS. To trace a column, search
        /// by the Column Name string rather than by the property.
        /// </summary>
        [Column(Name = "VL_OUTRAS")]
        public decimal OutrosValores { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubstituicao { get; set; }

        [Column(Name = "VL_IPI")]
        public int ValorIpi { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        /// <summary>
        /// Unit price and quantity are both decimal, so fractional quantities are kept exactly as
        /// read.
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public int ValorBaseIpi { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "VL_CONTABIL")]
        public decimal ValorContabil { get; set; }

        /// <summary>
        /// Movement and issue dates are separate non-nullable columns, and a NULL in either one
        /// fails the read.
        /// </summary>
        [Column(Name = "DT_MOVIMENTO")]
        public DateTime DataMovimento { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// The reference code is read as text, not as a number.
        /// </summary>
        [Column(Name = "CD_REFERENCIA")]
        public string CodigoReferencia { get; set; }

        [Column(Name = "AL_ISS")]
        public decimal AliquotaIss { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal ValorBaseIss { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }

        /// <summary>
        /// Non-nullable int, so rows whose ISS situation is NULL cannot be read into this type.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_ISS")]
        public int CodigoSituacaoTributariaIss { get; set; }
    }
}
