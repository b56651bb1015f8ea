using System;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.OutrasNotas
{
    /// <summary>
    /// Classe que guarda as Parcelas de um Pagamento de uma Nota.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_PARCELAS")]
    public class PagamentoParcelaOutrasNotas : IPagamentoParcela
    {
        /// <summary>
        /// Codigo da Parcela
        /// </summary>
        [FiltroPadrao(true)]
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Codigo do Pagamento do Lancamento.
        /// </summary>
        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// Codigo do Lancamento da Nota.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Numero da Parcela
        /// </summary>
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Data do Vencimento
        /// </summary>
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// Valor da Parcela.
        /// </summary>
        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Valor da Parcela na Moeda Estrangeira
        /// </summary>
        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Codigo da Carteira
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        /// <summary>
        /// Codigo do Usuario que cadastrou.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// codigo do usuario que atualizou.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data do Cadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da Atualização.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Valor do juro acrescentado no parcelamento apenas para exibição.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }

    }
}
