/*
 * Maps TBL_TABELA_PRECOS_ITENS through LINQ to SQL and implements IEntidadeBase. Each row is one
 * material line of a price table, carrying price, cost, margin, profit estimates, discount
 * descriptions and audit fields.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    /// <summary>
    /// No column is marked IsPrimaryKey, so a DataContext can read these rows but cannot insert,
    /// update or delete them through this mapping.
    /// </summary>
    [Table(Name = "TBL_TABELA_PRECOS_ITENS")]
    public class DetalhamentoItem : IEntidadeBase
    {
        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabela { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        /// <summary>
        /// Payment method, portfolio and currency are nullable so a NULL column loads without
        /// error; the non-nullable int and decimal columns need a value in every row.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }
        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }
        [Column(Name = "VL_MARGEM")]
        public decimal ValorMargem { get; set; }
        [Column(Name = "PR_LUCRO_ESTIMADO")]
        public decimal PercentualLucroEstimado { get; set; }
        [Column(Name = "PR_LUCRO_MINIMO_ESTIMADO")]
        public decimal PercentualLucroMinimoEstimado { get; set; }
        [Column(Name = "VL_BASE_TABELA")]
        public decimal ValorBaseTabela { get; set; }
        /// <summary>
        /// Both discount fields are strings, so any numeric discount they hold has to be parsed by
        /// the reader.
        /// </summary>
        [Column(Name = "DS_DESCONTO_ADICIONAL")]
        public string DescontoAdicional { get; set; }
        [Column(Name = "DS_DESCONTO_PROMOCIONAL")]
        public string DescontoPromocional { get; set; }
        [Column(Name = "VL_MINIMO")]
        public decimal ValorMinimo { get; set; }
        /// <summary>
        /// Creator and updater codes with creation and update dates; nothing in this class sets
        /// them, so the saving code must.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
