/*
 * Maps one row of TBL_PEDIDOS onto an object through LinqToDB attributes, and also carries state
 * that never reaches the table. Properties whose Column attribute sets SkipOnEntityFetch,
 * SkipOnInsert and SkipOnUpdate together hold only what code assigns in memory, such as the item
 * list and the in-memory status. The five at the end have no attribute and hold memory-only state
 * as well. The key is left out of inserts, so an insert never writes Codigo and the row's key
 * value comes from the database side. Several properties start with set values, so a new order is
 * not all zeros before the caller fills it.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_PEDIDOS")]
    public class Pedido : TabelaBase, ILancamentoImpostosCompleto, ILancamentoEntrega
    {
        #region Propriedades

        #region Pagamento

        /// <summary>
        /// SkipOnInsert keeps CD_PEDIDO out of the INSERT, so setting Codigo before an insert has
        /// no effect on the stored key; it still marks the primary key that identifies the row on
        /// update.
        /// </summary>
        [Column(Name = "CD_PEDIDO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Status is never read, inserted or updated; the stored status code travels through
        /// CodigoStatus below, and nothing in this class keeps the two in step.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Not persisted, so a value set here is lost on save and is null after a fetch.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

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

        /// <summary>
        /// A new order starts with CodigoFrete 1, DataEntrega at the local time of construction and
        /// ValorCotacao 1m; a fetch overwrites these with the stored values, but an insert that
        /// never changes them stores them as they are.
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; } = 1;

        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; } = DateTime.Now;

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }

        [Column(Name = "VL_FRETE_UNITARIO")]
        public decimal ValorFreteUnitario { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorProdutos { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public int Quantidade { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        [Column(Name = "NR_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; } = 1m;

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "DS_OBS_INTERNA")]
        public string DescricaoObservacaoInterna { get; set; }

        /// <summary>
        /// Itens starts as an empty list, so code can add to it on a new object without a null
        /// check; it is never loaded or saved with the row.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; } = new List<IItemEstoqueLancamento>();

        /// <summary>
        /// Held in memory only, with the same three skips as Status.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int? TabelaPreco { get; set; }

        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// In memory only, like Status; it is 0 on a freshly fetched object and stays separate from
        /// the stored CodigoStatus.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoStatusSituacao { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal OutrosValores { get; set; }

        [Column(Name = "VL_DESCONTO_PIS_COFINS")]
        public decimal ValorDescontoPisCofins { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        [Column(Name = "CD_TIPO_PEDIDO")]
        public int? CodigoTipoPedido { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [Column(Name = "DS_DESTINO")]
        public string DescricaoDestino { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column(Name = "NR_QUILOMETRAGEM_INICIAL")]
        public decimal NumeroQuilometragemInicial { get; set; }

        [Column(Name = "NR_QUILOMETRAGEM_FINAL")]
        public decimal NumeroQuilometragemFinal { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSt { get; set; }

        [Column(Name = "Vl_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "VL_PRE_EMPREGO")]
        public decimal ValorPreEmprego { get; set; }

        [Column(Name = "VL_INSS")]
        public decimal ValorInss { get; set; }

        [Column(Name = "VL_CSLL")]
        public decimal ValorContribuicaoSocialSobreLucroLiquido { get; set; }

        [Column(Name = "VL_PIS_SERVICOS")]
        public decimal ValorPisServicos { get; set; }

        [Column(Name = "VL_COFINS_SERVICOS")]
        public decimal ValorCofinsServicos { get; set; }

        [Column(Name = "VL_IMPOSTO_RETIDO_SERVICOS")]
        public decimal ValorImpostoRetidoServicos { get; set; }

        [Column(Name = "Vl_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "VL_IRRF")]
        public decimal ValorImpostoRendaRetidoFonte { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal ValorBaseIss { get; set; }

        [Column(Name = "X_INTEGRACAO_MERCUS")]
        public bool DefinirIntegracaoMercus { get; set; }

        /// <summary>
        /// Nullable enum column, so a NULL in CD_STATUS_CALCULO_IMPOSTO_API reads as null rather
        /// than as the enum member whose value is 0.
        /// </summary>
        [Column(Name = "CD_STATUS_CALCULO_IMPOSTO_API")]
        public EStatusCalculoImpostoPedidoApiEmpresarial? StatusCalculoImpostoApiEmpresarial { get; set; }
        #endregion

        /// <summary>
        /// These five properties have no Column attribute, so under LinqToDB's default for a
        /// Table-mapped class they are neither fetched nor saved and keep only what code assigns.
        /// </summary>
        public int? CodigoTipoDocumento { get; set; }
        public int? CodigoPedido { get; set; }
        public int? CodigoOrdemServico { get; set; }
        public int? CodigoSerie { get; set; }
        public int? CodigoOrcamento { get; set; }

        #endregion
    }
}
