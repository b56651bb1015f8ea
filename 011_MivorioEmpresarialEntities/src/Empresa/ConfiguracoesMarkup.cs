/*
 * Maps rows of TBL_EMPRESAS_FILIAIS_CONFIGURACOES_MARKUP onto properties through LINQ to SQL Table
 * and Column attributes. It holds flags, decimal percentages and profit figures, rule text and two
 * enum-typed settings, and contains no logic, so nothing here computes a markup.
 */
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Empresa.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Empresa
{
    /// <summary>
    /// No member sets IsPrimaryKey, so a LINQ to SQL DataContext can query this type but refuses
    /// inserts, updates and deletes through it.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_FILIAIS_CONFIGURACOES_MARKUP")]
    public class ConfiguracoesMarkup
    {
        #region [ PROPERTIES ]

        /// <summary>
        /// Every value-type column here is non-nullable, so a NULL in any of them makes LINQ to SQL
        /// throw when it materializes the row.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        [Column(Name = "X_ICMS")]
        public Boolean UtilizaIcms { get; set; }

        [Column(Name = "X_PIS_COFINS")]
        public Boolean UtilizaPisCofins { get; set; }

        [Column(Name = "X_IPI")]
        public Boolean UtilizaIpi { get; set; }

        [Column(Name = "X_FRETE")]
        public Boolean UtilizaFrete { get; set; }

        [Column(Name = "X_OUTRAS")]
        public Boolean UtilizaOutras { get; set; }

        /// <summary>
        /// Decimal keeps the stored figure without binary rounding; this class enforces no range
        /// for it.
        /// </summary>
        [Column(Name = "NR_PR_DESPESAS_FIXAS")]
        public Decimal PercentualDespesasFixas { get; set; }

        [Column(Name = "NR_LUCRO_ESTIMADO")]
        public Decimal LucroEstimado { get; set; }

        [Column(Name = "NR_PR_DESPESAS_FIXAS_ST")]
        public Decimal PercenturalDespesasFixasSt { get; set; }

        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
        public Decimal LucroMinimoEstimado { get; set; }

        [Column(Name = "X_CUSTO_MEDIO")]
        public Boolean UtilizaCustoMedio { get; set; }

        /// <summary>
        /// LINQ to SQL converts the stored number to FormaCalculoMarkup on load.
        /// </summary>
        [Column(Name = "NR_FORMA_CALCULO")]
        public FormaCalculoMarkup FormaCalculo { get; set; }

        /// <summary>
        /// CD_ID is mapped as an ordinary column, without IsPrimaryKey or IsDbGenerated, so Codigo
        /// on a new object stays 0 unless it is set.
        /// </summary>
        [Column(Name = "CD_ID")]
        public Int32 Codigo { get; set; }
        #endregion

        #region New Properties Propertyies Fields


        [Column(Name = "X_ATUALIZA_TABELA_PRECO")]
        public Boolean AtualizaTabelaPreco { get; set; }

        [Column(Name = "X_CUSTO_ATUALIZA_TABELA_PRECO")]
        public Boolean AtualizaCustoTabelaPreco { get; set; }

        [Column(Name = "X_ATUALIZA_CUSTO_PARA_CUSTO_OPERACAO")]
        public Boolean AtualizaCustoParaCustoOperacao { get; set; }

        /// <summary>
        /// Rule text is held as-is; nothing in this class parses or validates it, and an unset
        /// value is null.
        /// </summary>
        [Column(Name = "DS_REGRA_MARKUP")]
        public String RegraMarkup { get; set; }

        [Column(Name = "DS_REGRA_MARKUP_MINIMO")]
        public String RegraMarkupMinimo { get; set; }

        /// <summary>
        /// Read as ComandoArredondamentoValor through the same enum conversion as FormaCalculo.
        /// </summary>
        [Column(Name = "NR_ARREDONDAMENTO_MARKUP")]
        public ComandoArredondamentoValor ArredondamentoMarkup { get; set; }

        [Column(Name = "DS_REGRA_MARKUP_TABELA_PRECO")]
        public String RegraMarkupTabelaPreco { get; set; }

        [Column(Name = "DS_REGRA_MARKUP_TABELA_PRECO_MINIMO")]
        public String RegraMarkupTabelaPrecoMinimo { get; set; }
        #endregion
    }
}
