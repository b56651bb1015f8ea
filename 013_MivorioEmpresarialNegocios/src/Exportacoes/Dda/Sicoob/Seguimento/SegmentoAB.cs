/*
 * Writes each transfer instalment as two consecutive records, segment A then segment B, each
 * numbered with the next counter value. Segment A holds the payee's bank, branch, account, name,
 * payment date and amount. Segment B holds the payee's document, address, postcode, due date,
 * discount and fine. The instalment value is added to the caller's total once, while the caller's
 * counter grows by two.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob;
using Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Trailer;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.Sicoob.Seguimento
{
    public class SegmentoAB : GeracaoDdaServico
    {
        public SegmentoAB(GeracaoDdaParametros geracaoDdaParametros) : base(geracaoDdaParametros)
        {
        }

        /// <summary>
        /// Example: with the counter at 2, A gets number 3 and B gets 4, the counter ends at 4, and
        /// the total grows by one ValorParcela. Clearing at the start keeps earlier instalments out
        /// of the returned text.
        /// </summary>
        public string GerarTextoSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa, ref int _contadorSegmento, ref decimal somatorioValorSegmento)
        {
            _contadorSegmento += 1;
            _textoRemessa.Clear();
            somatorioValorSegmento += financeiroDdaRemessa.ValorParcela;
            _textoRemessa.Append(PopularSegmentoA(financeiroDdaRemessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento += 1;
            _textoRemessa.Append(PopularSegmentoB(financeiroDdaRemessa, _contadorSegmento).Gerar());
            _textoRemessa.AppendLine();

            return _textoRemessa.ToString();
        }

        private SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa, int contadorRegistro)
        {
            var segmentoA = new SegmentoA
            {
                NumeroRegistro = contadorRegistro,
                TipoMovimento = "0",
                CodigoInstrucaoMovimento = "00",
                CodigoCamaraCentralizadora = 18,
                CodigoBancoFavorecido = remessa.NumeroBancoFornecedor ?? _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0",
                CodigoDigitoAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0",
                NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0",
                NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0",
                NumeroDigitoContaAgenciaConta = new string(' ', 1),
                NomeFavorecido = remessa.NomeFornecedor ?? new string(' ', 1),
                SeuNumero = remessa.Codigo.ToString(),
                DataPagamento = RemoverLetras((remessa.DataPagamento != new DateTime() ? remessa.DataPagamento : remessa.DataVencimento).ToShortDateString()),
                QuantidadeMoeda = "0",
                ValorPagamento = (ObterSomenteNumeros((remessa.ValorParcela.ToString())) ?? "0"),
                NossoNumero = new string(' ', 1),
                Informacoes2 = new string(' ', 1),
                ComplementoTpoServico = (remessa.DescricaoFormaPagamentoDda.Contains("03") ? "03" : " "),
                CodigoFinalidadeTed = new List<string>() { "41", "43" }.Any(x => x == remessa.DescricaoFormaPagamentoDda) ? "5" : "",
                CodigoFinalidadeComplementar = new string(' ', 1),
                Aviso = "0"
            };

            return segmentoA;
        }

        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa, int contadorRegistro)
        {
            var segmentoB = new SegmentoB
            {
                NumeroRegistro = contadorRegistro,
                TipoInscricaoFavorecido = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor)) ?? "2",
                NumeroInscricaoFavorecido = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor),
                FavorecidoLogradouro = remessa.EnderecoFornecedor ?? new string(' ', 1),
                FavorecidoNumero = (string.IsNullOrWhiteSpace(remessa.NumeroFornecedor) ? 0 : (int.TryParse(remessa.NumeroFornecedor, out var numeroFornecedor) ? numeroFornecedor : 0)),
                FavorecidoComplemento = remessa.ComplementoFornecedor ?? new string(' ', 1),
                FavorecidoBairro = remessa.DescricaoBairroFornecedor ?? new string(' ', 1),
                FavorecidoCidade = remessa.CidadeFornecedor ?? new string(' ', 1),
                FavorecidoCep = ObterSomenteNumeros(remessa.CepFornecedor),
                FavorecidoComplementoCep = ObterComplementoCep(remessa.CepFornecedor),
                FavorecidoEstado = remessa.UfFornecedor ?? new string(' ', 1),
                Vencimento = string.IsNullOrEmpty(remessa.DataVencimento.ToString()) ? new string(' ', 1) : remessa.DataVencimento.ToString("ddMMyyyy"),
                ValorDocumento = (ObterSomenteNumeros((remessa.ValorParcela.ToString())) ?? "0"),
                ValorAbatimento = "0",
                ValorDesconto = (ObterSomenteNumeros((remessa.ValorDescontoCalculado.ToString())) ?? "0"),
                ValorMora = "0",
                ValorMulta = (ObterSomenteNumeros((remessa.ValorMultaCalculado.ToString())) ?? "0"),
                CodigoFavorecido = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor) ?? new string(' ', 1),
                Aviso = "0"
            };

            return segmentoB;
        }

        /// <summary>
        /// Takes characters 6 to 8 of the postcode digits. For example, digits "12345678" give
        /// "678". A blank postcode, or one with fewer than 8 digits, gives a single space.
        /// </summary>
        private string ObterComplementoCep(string cep)
        {
            // A blank postcode skips the helper, and a null result from the helper becomes empty.
            // Either way Length is then 0.
            var numeros = string.IsNullOrWhiteSpace(cep) ? string.Empty : (ObterSomenteNumeros(cep) ?? string.Empty);
            return numeros.Length >= 8 ? numeros.Substring(5, 3) : new string(' ', 1);
        }
    }
}
