using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    /// <summary>
    /// Maps one instalment of a quote payment to TBL_ORCAMENTOS_PARCELAS, with CD_ID as key.
    /// CD_PAGAMENTO groups all instalments of one payment, and CD_ORCAMENTO is exposed as
    /// CodigoLancamento. The instalment amount is kept in three decimal columns: the plain value,
    /// the value in the currency and the value with compound interest. Changing one leaves the
    /// others as they were. Only the wallet may be null, and the due date must always be set.
    /// </summary>
    [Table(Name = "TBL_ORCAMENTOS_PARCELAS")]
    public class PagamentoParcelaOrcamento : IPagamentoParcela, IEntidadeBase
    {
        /// <summary>
        /// Código identificador do registro.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        [FiltroPadrao(true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Código do pagamento que todas as parcelas estão associadas.
        /// </summary>
        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// Codigo do orçamento.
        /// </summary>
        [Column(Name = "CD_ORCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Número da parcela sequencialmente é gerado.
        /// </summary>
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        /// <summary>
        /// Data do vencimento da parcela.
        /// </summary>
        [Column(Name = "DT_VENCIMENTO")]
        public System.DateTime DataVencimento { get; set; }

        /// <summary>
        /// Valor da parcela.
        /// </summary>
        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Valor da parcela na moeda.
        /// </summary>
        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Código da carteira.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        /// <summary>
        /// Código do usuario que cadastrou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Código do usuario que alterou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data de cadastro do registro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da atualização do registro.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Valor Juros Compostos.
        /// </summary>
        [Column(Name = "VL_PARCELA_JUROS_COMPOSTOS")]
        public decimal ValorJurosCompostos { get; set; }
    }
}
