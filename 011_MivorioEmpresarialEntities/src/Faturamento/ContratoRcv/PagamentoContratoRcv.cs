/*
 * Maps one payment-method row of TBL_CEREAIS_CONTRATOS_FORMAS_PAGAMENTO onto IPagamento using LINQ
 * to SQL Table and Column attributes. It holds the payment type, the amount in both value fields,
 * and the audit users and dates. Members without a Column attribute are not persisted by that
 * mapping. Unlike PagamentoOrdemServico, this type cannot collect installments, because
 * AdicionarParcela always throws.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.ContratoRcv
{
    [Table(Name = "TBL_CEREAIS_CONTRATOS_FORMAS_PAGAMENTO")]
    internal class PagamentoContratoRcv : IPagamento
    {
        /// <summary>
        /// Codigo carries FiltroPadrao(true) but no IsPrimaryKey, so no member of this entity is
        /// declared as the LINQ to SQL primary key.
        /// </summary>
        [FiltroPadrao(true)]
        [Column(Name = "CD_PAGAMENTO")]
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

        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }

        /// <summary>
        /// Parcelas has neither a Column nor a Campo attribute, so LINQ to SQL does not load it.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            // This throws on every call, so code that adds installments through IPagamento must
            // not reach this type.
            throw new NotSupportedException();
        }

        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }

        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }
    }
}
