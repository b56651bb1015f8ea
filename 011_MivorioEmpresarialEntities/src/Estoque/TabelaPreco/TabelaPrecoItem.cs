/*
 * Maps TBL_TABELA_PRECOS_ITENS rows through LINQ to SQL attributes and implements IEntidadeBase.
 * Each row places one material in a price table through CodigoTabelaPreco and CodigoItem and holds
 * its description, unit, unit value, cost, margin, commission, minimum price and estimated profit
 * figures. No column is marked IsPrimaryKey.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    [Table(Name = "TBL_TABELA_PRECOS_ITENS")]
    public class TabelaPrecoItem : IEntidadeBase
    {

        /// <summary>
        /// CodigoTabelaPreco holds only the table code. The TabelaPreco key also includes company
        /// and branch, which this type does not carry, so matching an item to a single table needs
        /// those values from the caller.
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabelaPreco { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public String DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public String DescricaoUnidadeMedida { get; set; }

        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }

        [Column(Name = "VL_MARGEM")]
        public decimal ValorMargem { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }

        [Column(Name = "VL_BASE_TABELA")]
        public decimal ValorBaseTabela { get; set; }

        [Column(Name = "VL_MINIMO")]
        public decimal ValorMinimo { get; set; }

        [Column(Name = "PR_LUCRO_ESTIMADO")]
        public decimal PercentualLucroEstimado { get; set; }

        [Column(Name = "PR_LUCRO_MINIMO_ESTIMADO")]
        public decimal PercentualLucroMinimoEstimado { get; set; }

        /// <summary>
        /// Both discount columns map to strings, not decimals, so this mapping does not treat their
        /// contents as numbers.
        /// </summary>
        [Column(Name = "DS_DESCONTO_ADICIONAL")]
        public String DescontoAdicional { get; set; }

        [Column(Name = "DS_DESCONTO_PROMOCIONAL")]
        public String DescontoPromocional { get; set; }

        /// <summary>
        /// Nullable, so an item may have no payment form code.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }
            
    }
}
