/*
 * Holds a sales order header for TBL_PEDIDOS and implements IEntidadeBase,
 * ILancamentoImpostosCompleto and ILancamentoEntrega, so one object can be passed to code written
 * against any of those interfaces. Totals, taxes, weights, freight and audit fields map to
 * columns. The Campo(Ignorar = true) members without a Column (document number, series, linked
 * order, service order, quote and origin) exist only in memory. Construction sets defaults:
 * freight code 1, exchange rate 1 and a delivery date of the current moment. When LINQ to SQL
 * loads a row, it replaces these defaults with the column values.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities
{
    /// <summary>
    /// Sales order header. Properties with Column are mapped by LINQ to SQL. Campo(Ignorar = true)
    /// marks members that the Mivorio mapper skips.
    /// </summary>
    [Table(Name = "TBL_PEDIDOS")]
    public class Pedido : IEntidadeBase, ILancamentoImpostosCompleto, ILancamentoEntrega
    {
        [Column(Name = "CD_PEDIDO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Maps the same CD_STATUS column as CodigoStatus as a typed enum. Campo(Ignorar = true)
        /// keeps the Mivorio mapper from treating it as a second field for that column.
        /// </summary>
        [Campo(Ignorar = true)]
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// The property name differs from its column: CodigoEntidade reads and writes CD_CLIENTE.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Has no Column and is ignored by the Mivorio mapper, so the document number is never read
        /// from or written to TBL_PEDIDOS.
        /// </summary>
        [Campo(Ignorar = true)]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Shares CD_STATUS with Status, but the two are separate auto-properties, so assigning one
        /// leaves the other with its old value.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "NR_ITENS")]
        public int QuantidadeItens { get; set; }

        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorProdutos { get; set; }

        /// <summary>
        /// A new order starts with freight code 1, not 0, unless a loaded row or caller sets
        /// another value.
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; } = 1;

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Defaults to 1, so with no rate set, multiplying an amount by ValorCotacao leaves it
        /// unchanged (100 × 1 = 100).
        /// </summary>
        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; } = 1;

        [Column(Name = "NR_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int TabelaPreco { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// DateTime.Now is evaluated when the object is constructed, so a new order carries its
        /// creation date and time rather than null until someone sets it.
        /// </summary>
        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; } = DateTime.Now;

        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Ignored by the Mivorio mapper and has no Column, so it is held only in memory.
        /// </summary>
        [Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal OutrosValores { get; set; }

        [Column(Name = "VL_DESCONTO_PIS_COFINS")]
        public decimal ValorDescontoPisCofins { get; set; }

        /// <summary>
        /// Like the members below it, this has no Column and is skipped by the Mivorio mapper, so
        /// it only carries context in memory.
        /// </summary>
        [Campo(Ignorar = true)]
        public int? CodigoTipoDocumento { get; set; }

        [Column(Name = "CD_ENTIDADE_INTERMEDIADOR")]
        public int? CodigoEntidadeIntermediador { get; set; }

        [Column(Name = "CD_INTERMEDIADOR_PAGAMENTO")]
        public int? CodigoIntermediadorPagamento { get; set; }

        [Column(Name = "NR_ORDEM_COMPRA")]
        public string NumeroOrdemCompra { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoSerie { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoPedido { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoOrdemServico { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }

        /// <summary>
        /// In-memory origin of the entry, typed as OrigemPagamento; it is never persisted through
        /// this class.
        /// </summary>
        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        /// <summary>
        /// Has no Column, so LINQ to SQL does not map it. It starts as an empty list, so callers
        /// can add items without a null check.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; } = new List<IItemEstoqueLancamento>();
    }
}
