/*
 * Carries a FormaPagamento and its ILancamento, along with discount, origin, user, operation and
 * recalculation settings; it has no mapping attributes.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Entities.Faturamento.Parametros
{
    public class RetornoValidacaoFormaPagamento
    {
        public FormaPagamento FormaPagamento { get; set; }
        public ILancamento Lancamento { get; set; }
        /// <summary>
        /// UtilizaDescontoFormaPagamento is an int, not a bool like HabilitarDescontoItem and
        /// RecalcularParcelas.
        /// </summary>
        public int UtilizaDescontoFormaPagamento { get; set; }
        public OrigemPagamento OrigemPagamento { get; set; }
        public bool HabilitarDescontoItem { get; set; }
        public int CodigoUsuarioLogado { get; set; }
        public bool RecalcularParcelas { get; set; }
        public OperacaoLancamento Operacao { get; set; }
    }
}
