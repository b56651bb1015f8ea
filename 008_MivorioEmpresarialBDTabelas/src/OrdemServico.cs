/*
 * Maps each row of TBL_ORDEM_SERVICO to an object through linq2db attributes and exposes it
 * through ILancamentoFiscal on top of TabelaBase. Properties with a Column attribute are read and
 * written under the named column. Itens and the properties from CodigoSerie down carry no Column
 * attribute, so this class gives them no column name, and their values are whatever callers set in
 * memory.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ORDEM_SERVICO")]
    public class OrdemServico : TabelaBase, ILancamentoFiscal
    {
        /// <summary>
        /// The only property that writes CD_ORDEM; NumeroDocumento reads the same column back, so
        /// both carry the same key once an order is fetched.
        /// </summary>
        [Column(Name = "CD_ORDEM", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Nullable, so an order saved without an issue date stores NULL rather than DateTime's
        /// default value.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }

        /// <summary>
        /// A second mapping of CD_ORDEM, skipped on insert and update so linq2db never sends two
        /// values for one column; on a fetch it holds the order key as a string.
        /// </summary>
        [Column(Name = "CD_ORDEM", SkipOnInsert = true, SkipOnUpdate = true)]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// No Column attribute, so this mapping neither loads nor saves the item list; it stays
        /// null until a caller assigns it.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }

        /// <summary>
        /// Nullable, so an order with no seller stores NULL in CD_VENDEDOR instead of 0.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItens { get; set; }
        [Column(Name = "VL_DESCONTO_SERVICOS")]
        public decimal ValorDescontoServicos { get; set; }

        /// <summary>
        /// From here down no property names a column; they exist on this object without any
        /// TBL_ORDEM_SERVICO mapping given in this class.
        /// </summary>
        public int? CodigoSerie { get; set; }

        public decimal ValorRetencoesProdutos { get; set; }

        public decimal ValorPIS { get; set; }

        public decimal ValorConfins { get; set; }

        public int? CodigoTabelaContabil { get; set; }

        public decimal ValorIcmsSubstituicao { get; set; }

        public decimal ValorIpi { get; set; }

        public decimal ValorFcpSubstituicao { get; set; }

        public int CodigoItemEntrega { get; set; }

        public int CodigoStatusSituacao { get; set; }

        public int? CodigoTipoDocumento { get; set; }

        public int? CodigoPedido { get; set; }

        public int? CodigoOrdemServico { get; set; }

        public int? CodigoOrcamento { get; set; }

        public int? CodigoSerieNotaFiscal { get; set; }

        /// <summary>
        /// Skipped only by the Mivorio mapper; linq2db still sees it as a plain property with no
        /// Column attribute.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }
    }
}
