/*
 * Maps one installment row of TBL_ORDEM_SERVICO_PARCELAS. It points to a payment through
 * CD_PAGAMENTO and to a service order through CD_ORDEM, the key columns of PagamentoOrdemServico
 * and OrdemServico. PagamentoOrdemServico.AdicionarParcela stores its installments as this type.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.OrdemServico
{
    [Table(Name = "TBL_ORDEM_SERVICO_PARCELAS")]
    public class PagamentoParcelaOrdemServico : IPagamentoParcela
    {
        /// <summary>
        /// CD_ID is the primary key and is also marked FiltroPadrao(true).
        /// </summary>
        [FiltroPadrao(true)]
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// CodigoLancamento reads CD_ORDEM, the same column OrdemServico maps to Codigo.
        /// </summary>
        [Column(Name = "CD_ORDEM")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// ValorJurosCompostos has Campo(Ignorar) and no Column attribute, so it is kept only in
        /// memory and not stored.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }
    }
}
