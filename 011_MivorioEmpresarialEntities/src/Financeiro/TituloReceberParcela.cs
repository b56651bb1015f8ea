/*
 * Maps one installment of a receivable title to TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS. It
 * implements IPagamentoParcela, and TituloReceberBaixa.AdicionarParcela maps incoming installments
 * into this type. Column-attributed properties persist through LINQ to SQL. The last four are
 * marked Campo(Ignorar = true) and have no Column attribute, so they exist only in memory.
 * Installments link to their title through CodigoTituloReceber and may point to a grouping entry
 * through CodigoLancamentoAgrupado and IsBoletoAgrupado.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS")]
    public class TituloReceberParcela : ILancamentoBase, IMovimentacao, IEntidadeBase, IPagamentoParcela
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// This property, not CodigoLancamento below, holds the persisted CD_LANCAMENTO key of the
        /// parent TituloReceber. The two properties are independent, so setting one does not update
        /// the other.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoTituloReceber { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }
        [Column(Name = "NR_ATRASO")]
        public int NrAtraso { get; set; }
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }
        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }
        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }
        [Column(Name = "VL_COMISSAO_PARCELA")]
        public decimal ValorComissao { get; set; }
        /// <summary>
        /// ValorSaldo is stored beside Valor and is not recomputed from settlements by this class.
        /// </summary>
        [Column(Name = "VL_SALDO")]
        public decimal ValorSaldo { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "CD_CONVENIO")]
        public int? Convenio { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "CD_ID_PEDIDO_MUNDIPAGG")]
        public int? PedidoMundipaggId { get; set; }
        [Column(Name = "NR_NOSSO_NUMERO")]
        public string NossoNumero { get; set; }
        [Column(Name = "DS_LINK_BOLETO")]
        public string LinkBoleto { get; set; }
        [Column(Name = "CD_LANCAMENTO_AGRUPADO ")]
        public int? CodigoLancamentoAgrupado { get; set; }
        [Column(Name = "X_BOLETO_AGRUPADO")]
        public bool IsBoletoAgrupado { get; set; }
        /// <summary>
        /// These values are not persisted, so they are lost when the installment is reloaded from
        /// the database.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoPagamento { get; set; }
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoLancamento { get; set; }
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime? DataEmissao { get; set; }
    }
}
