/*
 * Maps TBL_TABELA_PRECOS_ITENS for LinqToDB. Each row prices one material inside a price table,
 * storing unit, cost, margin, base and minimum values, commission and profit percentages, discount
 * texts and an optional payment method. An association exposes the parent TabelaPreco.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    [Table(Name = "TBL_TABELA_PRECOS_ITENS")]
    public class TabelaPrecoItem
    {
        #region Propriedades da Classe TblTabelaPrecoItem
        /// <summary>
        /// CD_TABELA_PRECO and CD_ITEM together form the composite primary key. Updates and deletes
        /// by entity match on both, so two items of the same table need different CodigoItem
        /// values.
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO", IsPrimaryKey = true)] public int CodigoTabelaPreco { get; set; }
        /// <summary>
        /// CD_ID is an identity but not part of the key. LinqToDB leaves identity columns out of
        /// inserts, so the database numbers it.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)] public int CodigoId { get; set; }
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)] public int CodigoItem { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }
        [Column(Name = "VL_UNITARIO")] public decimal ValorUnitario { get; set; }
        [Column(Name = "DS_MATERIAL")] public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")] public string DescricaoUnidadeMedida { get; set; }
        [Column(Name = "VL_CUSTO")] public decimal ValorCusto { get; set; }
        [Column(Name = "VL_MARGEM")] public decimal ValorMargem { get; set; }
        [Column(Name = "PR_COMISSAO")] public decimal PercentualComissao { get; set; }
        [Column(Name = "VL_BASE_TABELA")] public decimal ValorBaseTabela { get; set; }
        [Column(Name = "VL_MINIMO")] public decimal ValorMinimo { get; set; }
        [Column(Name = "PR_LUCRO_ESTIMADO")] public decimal PercentualLucroEstimado { get; set; }
        /// <summary>
        /// These two percentages and two descriptive discount strings are stored as they are given,
        /// and nothing here computes them.
        /// </summary>
        [Column(Name = "PR_LUCRO_MINIMO_ESTIMADO")]  public decimal PercentualLucroMinimoEstimado { get; set; }
          [Column(Name = "DS_DESCONTO_ADICIONAL")]  public string  DescontoAdicional { get; set; }
          [Column(Name = "DS_DESCONTO_PROMOCIONAL")]  public string  DescontoPromocional { get; set; }
          /// <summary>
          /// CD_FORMA_PAGAMENTO is nullable, so an item can exist without a payment method.
          /// </summary>
          [Column(Name = "CD_FORMA_PAGAMENTO")]  public int? CodigoFormaPagamento { get; set; }
        
        /// <summary>
        /// The association joins CodigoTabelaPreco to TabelaPreco.Codigo. TabelasPrecos is filled
        /// only when a query loads it, for example with LoadWith, and otherwise remains null.
        /// </summary>
        [Association(ThisKey = nameof(CodigoTabelaPreco), OtherKey = nameof(TabelaPreco.Codigo))]
        public TabelaPreco TabelasPrecos { get; set; }
        #endregion
    }
}
