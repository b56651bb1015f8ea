/*
 * Maps one row of TBL_CME through LINQ to SQL and describes the fiscal setup of an operation. It
 * holds transaction and movement codes, stock and active flags, and retained-tax links for PIS,
 * IRRF, COFINS and CSLL, each paired with a variation value. It also holds ICMS deduction and
 * deferral options, FUST and FUNTTEL percentages and rules, and switches for IBS, CBS and the
 * selective tax. The Column Name strings, not the property names, decide which column feeds each
 * value. Nullable ints mark links that may be absent.
 */
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TBL_CME")]
    public class Cme
    {
        /// <summary>
        /// CodigoCme is the only member marked as primary key, so LINQ to SQL identifies the row by
        /// it.
        /// </summary>
        [Column(Name = "CD_CME", IsPrimaryKey = true)]
        public int CodigoCme { get; set; }

        [Column(Name = "CD_TRANSACAO")]
        public int CodigoTransacao { get; set; }

        [Column(Name = "NR_MOVIMENTACAO")]
        public int Movimentacao { get; set; }

        [Column(Name = "DS_CME")]
        public string Descricao { get; set; }

        [Column(Name = "X_ESTOQUE")]
        public bool Estoque { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        /// <summary>
        /// Nullable, so a row may belong to no company, and code that reads it must handle null.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }
       
        /// <summary>
        /// Each retained tax is a nullable code paired with a non-nullable decimal variation, so on
        /// a new object the variation is 0 while the code is null.
        /// </summary>
        [Column(Name = "CD_IMPOSTO_RETIDO_PIS")]
        public int? CodigoImpostoRetidoPis { get; set; }

        [Column(Name = "VL_VARIACAO_PIS")]
        public decimal ValorVariacaoPis { get; set; }
        
        [Column(Name = "CD_IMPOSTO_RETIDO_IRRF")]
        public int? CodigoImpostoRetidoIrrf { get; set; }        

        [Column(Name = "VL_VARIACAO_IRRF")]
        public decimal ValorVariacaoIrrf { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_COFINS")]
        public int? CodigoImpostoRetidoCofins { get; set; }

        [Column(Name = "VL_VARIACAO_COFINS")]
        public decimal ValorVariacaoCofins { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_CSLL")]
        public int? CodigoImpostoRetidoCsll { get; set; }

        [Column(Name = "VL_VARIACAO_CSLL")]
        public decimal ValorVariacaoCsll { get; set; }

        [Column(Name = "X_SENAR")]
        public bool Senar { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_NORMAL_VALOR_ICMS_ST")]
        public bool DeduzirIcms { get; set; }

        [Column(Name = "X_TOTAL_PRODUTO_NFE ")]
        public bool TotalProdutoNfe { get; set; }
      
        [Column(Name = "X_IPI_BICMSST")]
        public bool SomarIpiTotalNotaFiscal { get; set; }

        [Column(Name = "X_DEDUZIR_ICMS_DESONERADO")]
        public bool DeduzirIcmsDesonerado { get; set; }

        [Column(Name = "X_IMPORTAR_IMPOSTOS_XML_NFE")]
        public bool ImportarImpostosConformeXML { get; set; }

        [Column(Name = "X_DIFERIMENTO_PARCIAL_ICMS")]
        public bool DiferimentoParcialIcms { get; set; }

        /// <summary>
        /// Stored as a decimal, so a fractional percentage such as 33.33 keeps its digits.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL_DIFERIDO")]
        public decimal NumeroPercentualDiferido { get; set; }
        
        /// <summary>
        /// The situation code and the cost rule are free text, and nothing here checks their
        /// format.
        /// </summary>
        [Column(Name = "DS_SITTRIBUTARIA")]
        public string DescricaoSituacaoTributaria { get; set; }

        [Column(Name = "DS_REGRA_CUSTO_OPERACAO")]
        public string DescricaoRegraCustoOperacao { get; set; }
        
        /// <summary>
        /// The NR_MOTIVO_DESONERACAO_ICMS_ST value is converted to EnumMotivoDesoneracaoIcmSt on
        /// load.
        /// </summary>
        [Column(Name = "NR_MOTIVO_DESONERACAO_ICMS_ST")]
        public EnumMotivoDesoneracaoIcmSt NumeroMotivoDesoneracaoIcmSt { get; set; }

        [Column(Name = "NR_PERCENTUAL_FUST")]
        public decimal NumeroPercentualFust { get; set; }

        [Column(Name = "NR_PERCENTUAL_FUNTEL")]
        public decimal NumeroPercentualFuntel { get; set; }
        
        [Column(Name = "CD_OPERACAO_FISCAL_BENEFICIO")]
        public int? CodigoOperacaoFiscalBeneficio { get; set; }

        /// <summary>
        /// Nullable, so operations without an IBS/CBS classification load as null.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public int? CodigoClassificacaoTributariaIbsCbs { get; set; }

        [Column(Name = "X_EXPORTACAO")]
        public bool Exportacao { get; set; }

        /// <summary>
        /// State IBS, municipal IBS, CBS and the selective tax each have a separate switch, and
        /// none of the four depends on another here.
        /// </summary>
        [Column(Name = "X_CALCULAR_IBS_UF")]
        public bool CalcularIBSUf { get; set; }

        [Column(Name = "X_CALCULAR_IBS_MUNICIPAL")]
        public bool CalcularIBSMunicipal { get; set; }

        [Column(Name = "X_CALCULAR_CBS")]
        public bool CalcularCBS { get; set; }

        [Column(Name = "X_CALCULAR_IMPOSTO_SELETIVO")]
        public bool CalcularImpostoSeletivo { get; set; }

        /// <summary>
        /// The base and value rules for IBS/CBS, the selective tax, FUST and FUNTTEL are plain
        /// strings, and this class does not parse them.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_IBS_CBS")]
        public string DescricaoRegraBaseIBSCBS { get; set; }

        [Column(Name = "DS_REGRA_BASE_IMPOSTO_SELETIVO")]
        public string DescricaoRegraBaseImpostoSeletivo { get; set; }


        [Column(Name = "DS_REGRA_BASE_FUST")]
        public string DescricaoRegraBaseFUST { get; set; }

        [Column(Name = "DS_REGRA_VALOR_FUST")]
        public string DescricaoRegraValorFUST { get; set; }

        [Column(Name = "DS_REGRA_BASE_FUNTTEL")]
        public string DescricaoRegraBaseFunttel { get; set; }

        [Column(Name = "DS_REGRA_VALOR_FUNTTEL")]
        public string DescricaoRegraValorFunttel { get; set; }

        [Column(Name = "X_CREDITO_PRESUMIDO_IBS_CBS")]
        public bool UtilizaCreditoPresumidoIbsCbs { get; set; }

        /// <summary>
        /// Non-nullable, so on a new object it holds 0 rather than null when no presumed-credit
        /// code is set.
        /// </summary>
        [Column(Name = "CD_CREDITO_PRESUMIDO_IBS_CBS")]
        public int CodigoCreditoPresumidoIbsCbs { get; set; }

        [Column(Name = "X_CREDITO_PRESUMIDO_IBS_CBS")]
        public bool XCreditoPresumido { get; set; }
    }
}
