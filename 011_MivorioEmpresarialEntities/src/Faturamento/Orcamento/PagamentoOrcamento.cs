/*
 * Maps one payment method of a quote in TBL_ORCAMENTOS_FORMAS_PAGAMENTO, including type, wallet,
 * due-date interval, amounts and currency. Troco and credit flags live only in memory.
 * Installments are kept in an unmapped list that AdicionarParcela creates on first use. Each added
 * installment is passed through Mapeador.Mapear with PagamentoParcelaOrcamento as the target type
 * before it is stored.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    [Table(Name = "TBL_ORCAMENTOS_FORMAS_PAGAMENTO")]
    public class PagamentoOrcamento : IPagamento, IEntidadeBase
    {
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true), FiltroPadrao(true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }      
        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [Column(Name = "DS_INTERVALO_VENCIMENTO")]
        public string IntervaloVencimento { get; set; }
        [Column(Name = "VL_VALOR")]
        public decimal Valor { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "VL_VALOR_MOEDA")]
        public decimal ValorMoeda { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "X_UTILIZOU_FORMA_PAGAMENTO_CABECALHO")]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }
        [Column(Name = "VL_TOTAL_JUROS_COMPOSTOS")]
        public decimal ValorTotalJurosCompostos { get; set; }
        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }
        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }
        /// <summary>
        /// Has no mapping attribute, and stays null until it is assigned or AdicionarParcela runs.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            if (this.Parcelas == null)
            {
                // Builds an empty List of IPagamentoParcela on the first call, so a payment with
                // no installments keeps a null list instead of an empty one.
                this.Parcelas = new List<PagamentoParcelaOrcamento>().Cast<IPagamentoParcela>().ToList();
            }
            // The result of Mapeador.Mapear with target type PagamentoParcelaOrcamento is what
            // gets added, not the argument itself, so later changes to the caller's object do not
            // go through this reference.
            this.Parcelas.Add(Mapeador.Mapear<PagamentoParcelaOrcamento, object>(parcela));
        }
    }
}
