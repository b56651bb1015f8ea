/*
 * Maps one row of TBL_PDV_PRE_VENDA onto an object through LinqToDB attributes, alongside many
 * properties that never touch the table. Only properties with a named Column attribute are read
 * and written; OrigemLancamento is skipped in every direction and the long list at the end has no
 * attribute at all. Two properties read VL_TOTAL. The key CD_PRE_VENDA is not skipped on insert,
 * so an insert writes whatever Codigo holds.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_PDV_PRE_VENDA")]
    public class PreVenda : TabelaBase, ILancamentoFiscal
    {
        #region Propriedades

        #region Movimentacao

        [Column(Name = "CD_PRE_VENDA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// ValorMateriais and Valor both map VL_TOTAL. A fetch puts the same total in both, and on
        /// save only Valor is written.
        /// </summary>
        [Column(Name = "VL_TOTAL", SkipOnInsert = true, SkipOnUpdate = true)]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Held in memory only: never fetched, inserted or updated.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        #endregion

        #region Pagamento

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Unlike the skipped Status on Pedido, here Status is a real CD_STATUS column, read and
        /// written as the enum type.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        #endregion

        /// <summary>
        /// From here on no property has a Column attribute, so under LinqToDB's default for a
        /// Table-mapped class none is fetched or saved, and values set on them are lost across a
        /// round trip to the database.
        /// </summary>
        public int? CodigoSerie { get; set; }
        public decimal ValorRetencoesProdutos { get; set; }
        public decimal ValorPIS { get; set; }
        public decimal ValorConfins { get; set; }
        public int? CodigoVendedor { get; set; }
        public int? CodigoTabelaContabil { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public decimal ValorIcmsSubstituicao { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorFcpSubstituicao { get; set; }
        public int CodigoItemEntrega { get; set; }
        public decimal ValorServicos { get; set; }
        public decimal PercentualDesconto { get; set; }
        public int CodigoStatusSituacao { get; set; }
        public decimal ValorFrete { get; set; }
        public string NumeroDocumento { get; set; }
        public string Observacao { get; set; }
        public int? CodigoTipoDocumento { get; set; }
        public int CodigoSerieNota { get; set; }
        public int? CodigoPedido { get; set; }
        public int? CodigoOrdemServico { get; set; }
        public int? CodigoOrcamento { get; set; }
        public int? CodigoSerieNotaFiscal { get; set; }
        /// <summary>
        /// Itens starts as an empty list, so items can be added to a new object without a null
        /// check.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; } = new List<IItemEstoqueLancamento>();
        #endregion
    }
}
