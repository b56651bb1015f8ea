/*
 * Maps rows of TMP_DEVOLUCOES_AUTOMATICAS, keyed by CD_ID. Each row describes one item line of an
 * automatic return with its material, CME, and quantities in several states. It also holds the
 * apportioned discount, commission, and per-unit margin and profit figures, plus an X_IMPORTAR
 * flag. The class has no logic, so any relation among the quantity and value fields comes from
 * whoever fills the table.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    [Table(Name = "TMP_DEVOLUCOES_AUTOMATICAS")]
    public class DadosDevolucoesAutomaticas
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// CD_ID_ITEM and CD_ITEM are separate columns, so CodigoIdItem and CodigoItem are two
        /// distinct identifiers, not two names for one value.
        /// </summary>
        [Column(Name = "CD_ID_ITEM")]
        public int CodigoIdItem { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "NR_QUANTIDADE_IMPORTAR")]
        public decimal QuantidadeImportar { get; set; }

        [Column(Name = "NR_QUANTIDADE_SALDO")]
        public decimal QuantidadeSaldo { get; set; }

        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal QuantidadeFaturada { get; set; }

        [Column(Name = "X_IMPORTAR")]
        public bool Importar { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal DescontoRateado { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "DS_CME")]
        public string DescricaoCme { get; set; }

        /// <summary>
        /// Comissao and the two properties below with PR_ columns hold percentages, while the VL_
        /// columns hold money amounts, so both kinds sit side by side in one row.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal Comissao { get; set; }

        [Column(Name = "VL_MARGEM_CALCULADA_UNITARIO")]
        public decimal ValorMargemCalculadaUnitario { get; set; }

        [Column(Name = "PR_MARGEM_CALCULADA_UNITARIO")]
        public decimal PercentualMargemCalculadaUnitario { get; set; }

        [Column(Name = "PR_LUCRO_CALCULADO_UNITARIO")]
        public decimal PercentualLucroCalculadaUnitario { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO_UNITARIO")]
        public decimal ValorDescontoRateadoUnitario { get; set; }

        /// <summary>
        /// The converted quantity and converted unit value are stored beside the raw ones, and
        /// nothing here derives one from the other.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal QuantidadeConvertida { get; set; }

        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal UnitarioConvertido { get; set; }

        [Column(Name = "NR_QUANTIDADE_DEVOLVIDA")]
        public decimal QuantidadeDevolvida { get; set; }

        [Column(Name = "CD_IDENTIFICACAO")]
        public string CodigoIdentificacao { get; set; }
    }
}
