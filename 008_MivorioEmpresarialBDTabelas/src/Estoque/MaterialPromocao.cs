/*
 * Maps TBL_MATERIAIS_PROMOCAO for LinqToDB. A row sets a promotional value or discount percentages
 * over a DT_INICIO to DT_FIM window. It can narrow that window by payment method, material,
 * subgroup, company, branch and minimum quantity, and each of those columns may be NULL.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_PROMOCAO")]
    public class MaterialPromocao
    {
        /// <summary>
        /// SkipOnInsert keeps CD_ID out of inserts, so the database generates it. Whatever value
        /// the object holds is ignored until the row is read back.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)] public int CodigoId { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// These int? filters are written as NULL when unset, so a null here stores no value in
        /// that column.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")] public int? CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_MATERIAL")] public int? CodigoMaterial { get; set; }
        [Column(Name = "CD_SUBGRUPO")] public int? CodigoSubGrupo { get; set; }
        [Column(Name = "CD_NOME_PROMOCAO")] public int? CodigoNomePromocao { get; set; }
        [Column(Name = "NR_QUANTIDADE_MINIMA")] public int? QuantidadeMinima { get; set; }
        [Column(Name = "VL_PROMOCIONAL")] public decimal ValorPromocional { get; set; }
        [Column(Name = "PR_MAXIMO_DESCONTO")] public decimal PercentualMaximoDesconto { get; set; }
        [Column(Name = "PR_DESCONTO")] public decimal PercentualDesconto { get; set; }
        [Column(Name = "CD_EMPRESA")] public int? CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int? CodigoFilial { get; set; }
        /// <summary>
        /// Both flags are non-nullable bools and default to false on a new object.
        /// </summary>
        [Column(Name = "X_APLICA_DESCONTO_QUANTIDADE")] public bool AplicaDescontoQuantidade { get; set; }
        [Column(Name = "X_INTEGRACAO_PEDIDO_WEB")] public bool IntegracaoPedidosWeb { get; set; }
        [Column(Name = "DT_INICIO")] public DateTime DataInicio { get; set; }
        [Column(Name = "DT_FIM")] public DateTime DataFim { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }

         /// <summary>
         /// This property has no Column attribute. Under the Table attribute's default
         /// column-attribute requirement, it is neither read from nor written to the table and
         /// lives only in memory.
         /// </summary>
         public long? CodigoProdutoApi { get; set; }
    }
}
