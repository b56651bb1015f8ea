/*
 * Maps a row of TBL_PDV onto the billing interfaces ILancamento, ILancamentoCarteira,
 * ILancamentoEntidade, ILancamentoBase and IMovimentacao, so a point-of-sale sale can be handed to
 * code written against those contracts. Only the properties with a Column attribute are bound to
 * TBL_PDV columns. The rest are marked Campo(Ignorar = true), have no column name here, and keep
 * their type defaults until code assigns them. Installment rows for the same sale live in
 * TBL_PDV_PARCELAS and point back through the CD_PDV column.
 */
namespace Mivorio.Empresarial.Entities.PDV
{
    using System;
    using System.Collections.Generic;
    using System.Data.Linq.Mapping;
    using Mapper.Anotacoes.Base;
    using Utilitarios.Enums.Faturamento;

    /// <summary>
    /// Classe de <see cref="PdvLancamentoContabil"/>.
    /// </summary>
    [Table(Name = "TBL_PDV")]
    public class PdvLancamentoContabil : Faturamento.ILancamento, Faturamento.ILancamentoCarteira, Faturamento.ILancamentoEntidade, Faturamento.ILancamentoBase, Faturamento.IMovimentacao
    {
        /// <summary>
        /// Primary key CD_PDV; PdvParcelas.CodigoLancamento holds this same value to tie each
        /// installment to its sale.
        /// </summary>
        [Column(Name = "CD_PDV", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// The interfaces' generic entity code is filled from CD_CLIENTE, so for a PDV sale the
        /// entity is the customer.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "NR_ITENS")]
        public int QuantidadeItens { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Has no column in TBL_PDV, so it starts as null and holds only what code assigns; the
        /// same goes for every Campo(Ignorar = true) property below, e.g. the DateTime ones start
        /// at DateTime.MinValue and the decimals at 0.
        /// </summary>
        [Campo(Ignorar = true)]
        public int? CodigoSerie { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorRetencoesProdutos { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorPIS { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorConfins { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoVendedor { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoTabelaContabil { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoUsuario { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoUsuarioAtualizou { get; set; }

        [Campo(Ignorar = true)]
        public DateTime DataCadastro { get; set; }

        [Campo(Ignorar = true)]
        public DateTime DataAtualizacao { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorIpi { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorFcpSubstituicao { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoItemEntrega { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoTipoDocumento { get; set; }

        [Campo(Ignorar = true)]
        public decimal PercentualDesconto { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorFrete { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoEmpresa { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoFilial { get; set; }

        [Campo(Ignorar = true)]
        public EStatusLancamento Status { get; set; }

        [Campo(Ignorar = true)]
        public string NumeroDocumento { get; set; }

        [Campo(Ignorar = true)]
        public string Observacao { get; set; }

        /// <summary>
        /// Unlike its neighbours, the discount is bound to VL_DESCONTO, while PercentualDesconto
        /// above is not, so this mapping does not keep the two in step.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// No initializer, so the item list is null until assigned and must be checked before
        /// iterating.
        /// </summary>
        [Campo(Ignorar = true)]
        public List<Faturamento.IItemEstoqueLancamento> Itens { get; set; }

        [Campo(Ignorar = true)]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// The generic Valor carries the coupon total from VL_TOTAL_CUPOM, not ValorServicos plus
        /// ValorMateriais; nothing here keeps the total equal to those parts.
        /// </summary>
        [Column(Name = "VL_TOTAL_CUPOM")]
        public decimal Valor { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoPedido { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoOrdemServico { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoSerieNotaFiscal { get; set; }

        /// <summary>
        /// Coupon number and date are nullable, so a sale without a fiscal coupon reads back as
        /// null rather than 0 or DateTime.MinValue.
        /// </summary>
        [Column(Name = "NR_CUPOM_FISCAL")]
        public int? NumeroCupomFiscal { get; set; }

        [Column(Name = "DT_CUPOM_FISCAL")]
        public DateTime? DataCupomFiscal { get; set; }

        [Campo(Ignorar = true)]
        public Faturamento.OrigemPagamento OrigemLancamento { get; set; }
    }
}
