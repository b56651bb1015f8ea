/*
 * Maps one settlement of a receivable title to TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS and also
 * serves as an IPagamento, so the same object can carry payment-entry data that is never stored.
 * Properties with Column attributes persist through LINQ to SQL. Those marked Campo(Ignorar =
 * true) have no Column attribute and exist only in memory. AdicionarParcela builds up Parcelas,
 * passing each incoming IPagamentoParcela through Mapeador with TituloReceberParcela as the target
 * before storing it.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS")]
    public class TituloReceberBaixa : ITituloBaixa, IEntidadeBase, IPagamento
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_HISTORICO")]
        public int CodigoHistorico { get; set; }
        [Column(Name = "CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        [Column(Name = "X_BAIXADO_RETORNO_BOLETO")]
        public bool BaixadoRetornoBoleto { get; set; }
        [Column(Name = "DT_PAGAMENTO")]
        public DateTime DataPagamento { get; set; }
        [Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }
        [Column(Name = "VL_JURO")]
        public decimal ValorJuros { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int CodigoMoeda { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL")]
        public int? CodigoContaContabil { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "VL_OUTROS_ACRESCIMOS_CR")]
        public decimal ValorOutrosAcrescimos { get; set; }
        [Column(Name = "VL_OUTRAS_DEDUCOES_CR")]
        public decimal ValorOutrasDeducoe { get; set; }
        [Column(Name = "VL_MULTA")]
        public decimal ValorMulta { get; set; }
        /// <summary>
        /// From here down, properties have no Column attribute, so LINQ to SQL neither reads nor
        /// writes them. Their values exist only while the object is in memory and are not restored
        /// when it is reloaded.
        /// </summary>
        [Campo(Ignorar = true)]
        public TipoPagamento TipoPagamento { get; set; }
        [Campo(Ignorar = true)]
        public string IntervaloVencimento { get; set; }
        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }
        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }
        [Campo(Ignorar = true)]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }
        /// <summary>
        /// Explicit interface implementations get their own backing fields. A value set through
        /// IPagamento.CodigoMoeda or IPagamento.TipoPagamento is separate from the public
        /// CodigoMoeda column and the public TipoPagamento property. IPagamento.CodigoCarteira is
        /// reachable only through the interface.
        /// </summary>
        [Campo(Ignorar = true)]
        int? IPagamento.CodigoCarteira { get; set; }
        [Campo(Ignorar = true)]
        public List<IPagamentoParcela> Parcelas { get; set; }
        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }
        [Campo(Ignorar = true)]
        int? IPagamento.CodigoMoeda { get; set; }
        [Campo(Ignorar = true)]
        TipoPagamento IPagamento.TipoPagamento { get; set; }
        [Campo(Ignorar = true)]
        public int CodigoFormaPagamento { get; set; }
        [Campo(Ignorar = true)]
        public DateTime? DataEmissao { get; set; }
        [Campo(Ignorar = true)]
        public decimal Valor { get; set; }
        [Campo(Ignorar = true)]
        public decimal ValorMoeda { get; set; }
        /// <summary>
        /// Appends one installment to Parcelas, creating the list first if it is null. The first
        /// call on a fresh object starts a one-element list and later calls extend it. A list
        /// already assigned by a caller is extended in place.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            // Casting an empty list of TituloReceberParcela to IPagamentoParcela yields an empty
            // List<IPagamentoParcela>, which matches the property's type.
            if (this.Parcelas == null)
                this.Parcelas = (new List<TituloReceberParcela>()).Cast<IPagamentoParcela>().ToList();
            // What is added is whatever Mapeador.Mapear produces with TituloReceberParcela as its
            // target type, given the argument and a null second parameter.
            this.Parcelas.Add(Mapeador.Mapear<TituloReceberParcela, object>(parcela, null));
        }
    }
}
