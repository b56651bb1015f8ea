/*
 * Adds a grade-based discount to a weighing ticket and rebuilds the base-rule text of the ticket's
 * discounts. The ticket is loaded once in the constructor and shared by both public methods, and
 * when it was not found each of them does nothing. DefinirRegraBase is a separate call that writes
 * the rule string for each discount.
 */
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Repositorio.Cereais;

namespace Mivorio.Empresarial.Negocios.Cereais
{
    public class InclusaoDescontoServico
    {
        private readonly PesagemRepositorio _repositorioPesagem;
        private readonly TicketPesagem _ticketPesagem;
        private readonly int _codigoFilial;

        public InclusaoDescontoServico(IRepositorioBase repositorio, int codigoTicketPesagem, int codigoFilial)
        {
            _repositorioPesagem = new PesagemRepositorio(repositorio);
            _ticketPesagem = _repositorioPesagem.ObterTicketPesagem(codigoTicketPesagem);
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// Picks the percentage from the table entry. With zero tolerance and zero percentage it is
        /// the grade itself, and with zero tolerance alone it is the table's fixed percentage.
        /// Otherwise it is the grade minus the tolerance: grade 14.5 with tolerance 13 gives 1.5,
        /// and a grade below tolerance gives a negative value.
        /// </summary>
        private decimal? ObterPercentualDescontoGrau(decimal grau, TabelaDesconto tabelaDesconto)
        {
            if (tabelaDesconto.ValorTolerancia == 0 && tabelaDesconto.PercentualDesconto == 0)
            {
                return grau;
            }

            if (tabelaDesconto.ValorTolerancia == 0)
            {
                return tabelaDesconto.PercentualDesconto;
            }

            return grau - tabelaDesconto.ValorTolerancia;
        }

        private void AtulizarRegra(TicketPesagemDesconto descontoTicket)
        {
            var dadosBaseDesconto =
                _repositorioPesagem.ObterRegraBaseDesconto(descontoTicket.CodigoDesconto);

            var desconto = _repositorioPesagem.ObterDadosDesconto(descontoTicket.CodigoDesconto);

            var regra = string.Empty;

            dadosBaseDesconto.ForEach(
                x => regra += $"{(x.NumeroSinal == 1 ? "-" : "+")}@{x.CodigoDescontoBase}");

            if (desconto.UtilizaPeso)
            {
                regra = $"@VL_PESO{regra}";
            }

            descontoTicket.DescricaoRegraBase = regra;

            _repositorioPesagem.AtualizaDescricaoRegraBase(descontoTicket);
        }

        public bool IncluirDesconto(Desconto desconto, decimal grauInformado, bool importado=true)
        {
            if (_ticketPesagem == null)
            {
                return false;
            }

            var tabelaDescontos = _repositorioPesagem.ObterTodosDescontos(_ticketPesagem);

            // A discount code may appear only once per ticket.
            if (tabelaDescontos.Any(x => x.CodigoDesconto == desconto.Codigo))
            {
                return false;
            }

            var tabelaDesconto = _repositorioPesagem.ObterTabelaDesconto(grauInformado, _ticketPesagem, desconto.Codigo);

            if (tabelaDesconto == null)
            {
                return false;
            }

            var percentualDesconto = ObterPercentualDescontoGrau(grauInformado, tabelaDesconto) ?? 0.0M;
            // The grade above tolerance is floored at 0, so grade 12 with tolerance 13 gives 0.
            var grauToleranciaDesconto = (tabelaDesconto.ValorTolerancia > grauInformado)
                ? 0
                : grauInformado - tabelaDesconto.ValorTolerancia;

            // A negative percentage from a grade under tolerance is saved as 0.
            if (percentualDesconto < 0) { percentualDesconto = 0; }
            var ticketPesagem = _ticketPesagem;
            // When this existence check returns false, the variety code is cleared before saving.
            if (!_repositorioPesagem.VerificarExistenciaDesconto(ticketPesagem, grauToleranciaDesconto, desconto.Codigo, _codigoFilial, desconto.DescricaoDesconto))
            {
                ticketPesagem.CodigoVariedade = null;
            }

            // Success means the save reported a count above zero.
            return _repositorioPesagem.GravarDescontoPesagem(
                ticketPesagem, tabelaDesconto, percentualDesconto,
                grauToleranciaDesconto, grauInformado,
                desconto.Codigo, _codigoFilial, desconto.DescricaoDesconto, importado) > 0;
        }

        public void DefinirRegraBase()
        {
            if (_ticketPesagem == null)
            {
                return;
            }

            var descontos = _repositorioPesagem.ObterTodosDescontos(_ticketPesagem);

            if (descontos.Count <= 0)
            {
                return;
            }

            descontos.ForEach(x => AtulizarRegra(x));
        }
    }
}
