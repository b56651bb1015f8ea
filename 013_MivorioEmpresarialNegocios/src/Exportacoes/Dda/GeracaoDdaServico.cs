/*
 * Holds shared state and helpers for building DDA remittance text. The constructor loads the
 * records to export from the financial repository using the given filters and starts an empty text
 * buffer. The segment counter, value sum and current installment stay as protected fields for
 * derived classes. The helpers strip non-digits, pick a registration type by length, reshape
 * payment lines and choose a date.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public abstract class GeracaoDdaServico
    {
        protected readonly DateTime _dataHora;
        protected System.Text.StringBuilder _textoRemessa;
        protected readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        protected int _contadorSegmento;
        protected decimal somatorioValorSegmento;
        protected readonly FinanceiroRepositorio _repositorioFinanceiro;
        protected TituloPagarParcela _dadosTituloPagarRemessa;
        protected readonly int _codigoEmpresa;

        public GeracaoDdaServico(GeracaoDdaParametros geracaoDbbParametros)
        {
            _dataHora = geracaoDbbParametros.DataHora;
            _repositorioFinanceiro = new FinanceiroRepositorio(geracaoDbbParametros.RepositorioBase);
            // The query runs during construction, so a repository failure surfaces from the
            // constructor.
            _dadosRemessa = _repositorioFinanceiro.BuscarRemessas(geracaoDbbParametros.FiltrosLancamentos);
            _textoRemessa = new System.Text.StringBuilder();
            _codigoEmpresa = geracaoDbbParametros.CodigoEmpresa;
        }

        protected string RemoverLetras(string texto)
        {
            // Splitting on every non-digit and joining the pieces gives the same digits as
            // ObterSomenteNumeros, but a null input throws here instead of returning null.
            return string.Join("", System.Text.RegularExpressions.Regex.Split(texto, "[^\\d]"));
        }

        protected string ObterTipoIncricao(string texto)
        {
            // Length is taken as given, so punctuation counts: an 11-digit string gives "1" and a
            // 14-digit one gives "2".
            return texto.Length <= 11 ? "1" : "2";
        }

        protected string ObterSomenteNumeros(string linha)
        {
            return linha == null ? null : Regex.Replace(linha, "[^0-9]", "");
        }

        protected string FormatarLinhaDigitavelConcessionaria(string linhaDigitavel)
        {
            // A missing line yields the digit "0", not an empty string.
            if (linhaDigitavel == null)
                return "0";

            linhaDigitavel = ObterSomenteNumeros(linhaDigitavel);
            // A 44-digit barcode is returned as it is. A 48-digit line drops the check digit that
            // closes each block of 12. Any other length takes 15 digits from position 32 and needs
            // at least 47; positions 9, 20 and 31 are dropped, and the first four digits stay first.
            if (linhaDigitavel.Length == 44)
                return linhaDigitavel;

            if (linhaDigitavel.Length == 48)
                return
                    linhaDigitavel.Substring(0, 11) +
                    linhaDigitavel.Substring(12, 11) +
                    linhaDigitavel.Substring(24, 11) +
                    linhaDigitavel.Substring(36, 11);

            // For a 47-digit line the pieces are 4 + 15 + 5 + 10 + 10, which rebuilds a 44-digit
            // barcode.
            return
                linhaDigitavel.Substring(0, 4) +
                linhaDigitavel.Substring(32, 15) +
                linhaDigitavel.Substring(4, 5) +
                linhaDigitavel.Substring(10, 10) +
                linhaDigitavel.Substring(21, 10);
        }

        protected string ObterDataPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            // The due date is used when the payment date is not after 1 Jan 1900. Either date is
            // written as day, month and four-digit year with no separators. The cutoff string
            // parses to the same day under day-first or month-first cultures.
            return string.IsNullOrEmpty(remessa.DataPagamento.ToString()) || remessa.DataPagamento <= Convert.ToDateTime("01/01/1900")
                ? remessa.DataVencimento.ToString("ddMMyyyy")
                : remessa.DataPagamento.ToString("ddMMyyyy");
        }
    }
}
