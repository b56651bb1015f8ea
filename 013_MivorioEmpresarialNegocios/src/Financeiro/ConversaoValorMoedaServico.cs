/*
 * Converts amounts using the latest quote stored for a currency and exposes currency lookups from
 * the financial repository.
 */
using Mivorio.Empresarial.DBO;
using System.Collections.Generic;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class ConversaoValorMoedaServico
    {
        #region Variáveis
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        #endregion

        #region Construtor
        public ConversaoValorMoedaServico(IRepositorioBase repositorio) =>
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
        #endregion

        #region Conversão Moeda
        /// <summary>
        /// Multiplies by the latest quote, so 10 at a quote of 5 gives 50. Returns null when the
        /// currency has no quote or the quote has no value.
        /// </summary>
        public decimal? ConverterValorMoeda(decimal valor, int codigoMoeda)
        {
            var valorEmReal = valor;
            var valorCotacao = _repositorioFinanceiro.ObterUltimaCotacao(codigoMoeda)?.ValorCotacao;
            return valorCotacao.HasValue ? valorEmReal * valorCotacao : default(decimal?);
        }

        /// <summary>
        /// Divides by the latest quote, the inverse of ConverterValorMoeda, so 50 at a quote of 5
        /// gives 10. Returns null when no quote exists.
        /// </summary>
        public decimal? ConverterValorReal(decimal valor, int codigoMoeda)
        {
            var valorEmMoedaEstrangeira = valor;
            var valorCotacao = _repositorioFinanceiro.ObterUltimaCotacao(codigoMoeda)?.ValorCotacao;
            return valorCotacao.HasValue ? valorEmMoedaEstrangeira / valorCotacao : default(decimal?);
        }
        #endregion

        #region [BUSCA MOEDAS E COTAÇÃO]
        public List<Moeda> BuscarMoedas(string nomeMoeda) => _repositorioFinanceiro.ObterMoedas(nomeMoeda);

        public Moeda BuscarMoeda(int? codigoMoeda) => _repositorioFinanceiro.ObterMoeda(codigoMoeda);
        #endregion
    }
}
