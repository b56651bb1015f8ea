/*
 * Builds a payment remittance text for Banco Ailos from the instalments the repository returns in
 * the constructor. GerarDda appends a file header and a batch header, both built from the first
 * instalment. It then appends a J line and a J-52 line for each instalment, followed by a batch
 * trailer and a file trailer. Each Popular method fills an entity whose Gerar output is appended
 * to one shared StringBuilder. A shared counter numbers the detail pairs and feeds the trailer
 * counts, and each instalment is marked in the repository as it is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    /// <summary>
    /// Neither the counter nor the builder is ever reset, so a second GerarDda call on the same
    /// instance appends to the same text and continues numbering.
    /// </summary>
    public class GeracaoDdaAilosServico
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly DateTime _dataHora;
        private readonly StringBuilder _textoRemessa;
        /// <summary>
        /// Loaded once at construction; headers, details and trailers all read this same list, so
        /// the batch trailer's sum covers exactly the written instalments.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        /// <summary>
        /// Incremented before each J line, so the first instalment is 1; its J-52 reuses that
        /// number, and both trailers derive their line counts from the final value.
        /// </summary>
        private int _sequencialSegmentoJ = 0;

        public GeracaoDdaAilosServico(IRepositorioBase repositorioBase, DateTime dataHora)
        {
            _dataHora = dataHora;
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            // The query runs here rather than in GerarDda, so the instalments written are those
            // returned when the instance is created.
            _dadosRemessa = _repositorioFinanceiro.BuscarRemessas("");
            _textoRemessa = new StringBuilder();
        }

        /// <summary>
        /// Picks the inscription type by length: up to 11 characters gives 1 and anything longer
        /// gives 2, so an 11-digit number yields 1 and a 14-digit one yields 2.
        /// </summary>
        private string ObterTipoIncricaoFavorecido(string texto)
        {
            if (texto.Length <= 11)
                return "1";
            return "2";
        }

        /// <summary>
        /// Splitting on every non-digit and joining the pieces keeps only the digits, so 1.234-5
        /// becomes 12345.
        /// </summary>
        private string RemoverLetras(string texto)
        {
            return string.Join("", Regex.Split(texto, @"[^\d]"));
        }

        private HeaderBancoAilos PopularHeader(DadosFinanceiroDdaRemessa remessa)
        {
            HeaderBancoAilos retorno = new HeaderBancoAilos();
            // The file header fixes the inscription type at 2, whereas the batch header derives it
            // from the number's length.
            retorno.TipoInscricaoFavorecido = "2";
            retorno.CNPJ = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            // Left-pads to five characters, so 123 becomes 00123; longer values are kept
            // unchanged.
            retorno.AgenciaEmpresa = remessa.NumeroAgenciaEmpresa.PadLeft(5, '0').ToString();
            retorno.AgenciaDvEmpresa = remessa.NumeroAgenciaDigitoVerificadorEmpresa;
            retorno.ContaCorrenteEmpresa = remessa.NumeroContaCorrenteEmpresa;
            retorno.ContaCorrenteDvEmpresa = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa;
            retorno.NomeEmpresa = remessa.NomeEmpresa;
            retorno.NomeBanco = "Banco Ailos";
            retorno.CodigoRemessa = "1";
            // Date and time both come from the value given to the constructor, not from the clock
            // at generation time.
            retorno.DataAtual = _dataHora.ToString("ddMMyyyy");
            retorno.HoraAtual = _dataHora.ToString("HHmmss");
            retorno.Sequencial = "1";
            return retorno;
        }

        private HeaderLoteBancoAilos PopularHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            // Cep takes the first five characters, and ComplementoCEP takes the last three once
            // hyphens are removed, so five digits, hyphen, three digits splits into those two
            // parts. Values shorter than that throw. The agency here is not padded.
            HeaderLoteBancoAilos retorno = new HeaderLoteBancoAilos
            {
                TipoServico = "20",
                FormaLancamento = "11",
                TipoInscricaoEmpresa = ObterTipoIncricaoFavorecido(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)),
                Cpnj = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                AgenciaMantedoraConta = remessa.NumeroAgenciaEmpresa,
                DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa,
                NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa,
                DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa,
                NomeEmpresa = remessa.NomeEmpresa,
                NomeRuaAvenidade = remessa.EnderecoEmpresa,
                NumeroLocal = remessa.NumeroEmpresa,
                CasaAptoSala = remessa.ComplementoEmpresa,
                NomeCidade = remessa.CidadeEmpresa,
                Cep = remessa.CepEmpresa.Substring(0, 5),
                ComplementoCEP = remessa.CepEmpresa.Replace("-", "").Substring(remessa.CepEmpresa.Replace("-", "").Length - 3, 3),
                SiglaEstado = remessa.UfEmpresa
                
            };
            return retorno;
        }

        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            SegmentoJ retorno = new SegmentoJ();
            // A missing barcode is written as 0.
            retorno.CodigoBarras = remessa.CodigoBarras == null ? "0" : remessa.CodigoBarras;
            retorno.SequencialRegistroLote = _sequencialSegmentoJ.ToString();
            retorno.CodigoMoeda = "09";
            retorno.CondigoInstrucaoMovimento = "00";
            // Dates become the digits of their culture-dependent ToString form; when the payment
            // date's digits equal the fixed digit string, the due date's digits are used as
            // payment date instead.
            retorno.DataPagamento = RemoverLetras(remessa.DataPagamento.ToString()) == "01010001000000" ?
                RemoverLetras(remessa.DataVencimento.ToString()) : RemoverLetras(remessa.DataPagamento.ToString());


            retorno.DataVencimento = RemoverLetras(remessa.DataVencimento.ToString());
            // Dropping the comma turns 150,50 into 15050 under a comma decimal separator; payment
            // and title value both come from the instalment value.
            retorno.ValorPagamento = remessa.ValorParcela.ToString().Replace(",", "");
            retorno.ValorTitulo = remessa.ValorParcela.ToString().Replace(",", "");
            retorno.ValorDescontoAbatimento = remessa.ValorDescontoCalculado.ToString().Replace(",", "");
            retorno.ValorMoraMulta = remessa.ValorMultaCalculado.ToString().Replace(",", "");
            // The instalment Codigo serves as the company's document reference and is the same key
            // GerarTextoSegmentos marks in the repository.
            retorno.DoctoAtribuidoEmpresa = remessa.Codigo.ToString();
            retorno.NomeCedente = remessa.NomeFornecedor;
            return retorno;
        }

        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            SegmentoJ52 retorno = new SegmentoJ52();
            retorno.SequencialRegistroLote = _sequencialSegmentoJ.ToString();
            retorno.NomeBeneficiario = remessa.NomeFornecedor;
            // The supplier is the beneficiary and the company is the payer; both inscription types
            // use the same length rule.
            retorno.NumeroIncricaoBeneficiario = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor);
            retorno.TipoIncricaoBeneficiario = ObterTipoIncricaoFavorecido(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor));
            retorno.NomePagador = remessa.NomeEmpresa;
            retorno.NumeroIncricaoPagador = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa);
            retorno.TipoIncricaoPagador = ObterTipoIncricaoFavorecido(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            return retorno;
        }

        private TrailerArquivo PopularTrailerArquivo()
        {
            TrailerArquivo retorno = new TrailerArquivo();
            // One batch, matching the single batch header GerarDda writes.
            retorno.QuantidadeLotes = "1";
            // File trailer counts every line: a J and a J-52 per bill plus file header, batch
            // header, batch trailer and file trailer, so 2 bills give 8.
            retorno.QuantidadeRegistros = (_sequencialSegmentoJ * 2 + 4).ToString();
            return retorno;
        }

        private TrailerLote PopularTrailerLote()
        {
            TrailerLote retorno = new TrailerLote();
            // Batch trailer counts its own lines: a J and a J-52 per bill plus batch header and
            // trailer, so 2 bills give 6.
            retorno.QuantidadeLotes = (_sequencialSegmentoJ * 2 + 2).ToString();
            // Sums every instalment value before dropping the comma, so 100,00 plus 50,50 gives
            // 150,50 and then 15050.
            retorno.SomatorioValores = _dadosRemessa.Sum(x => x.ValorParcela).ToString().Replace(",", "");
            return retorno;
        }

        private void GerarHeaderArquivo()
        {
            // Company data for the header comes from the first instalment; GerarDda writes no
            // header when the list is empty.
            _textoRemessa.Append(PopularHeader(_dadosRemessa.FirstOrDefault()).Gerar());
            _textoRemessa.AppendLine();
        }

        private void GerarTrailerArquivo()
        {
            // No line break follows, so the text ends on the file trailer.
            _textoRemessa.Append(PopularTrailerArquivo().Gerar());
        }

        private void GerarTrailerLote()
        {
            _textoRemessa.Append(PopularTrailerLote().Gerar());
            _textoRemessa.AppendLine();
        }

        private void GerarTextoSegmentos()
        {

            foreach (var item in _dadosRemessa)
            {
                // Incremented before building the lines so both segments of this instalment carry
                // the same number.
                _sequencialSegmentoJ++;
                _textoRemessa.Append(PopularSegmentoJ(item).Gerar());
                _textoRemessa.AppendLine();
                _textoRemessa.Append(PopularSegmentoJ52(item).Gerar());
                _textoRemessa.AppendLine();

                // Each instalment is marked right after its two lines are appended; if a later
                // item throws, earlier ones stay marked while no text is returned.
                _repositorioFinanceiro.AtualizarParcelaGerouDda(item.Codigo);
            }

        }

        private void GerarHeaderLote()
        {
            // Uses the first instalment's company data, as the file header does.
            _textoRemessa.Append(PopularHeaderLote(_dadosRemessa.FirstOrDefault()).Gerar());
            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Returns the instance's own builder, not a copy.
        /// </summary>
        public StringBuilder GerarDda()
        {
            // The order of sections is fixed: headers, detail lines, then trailers, which read the
            // counter set while writing the details. With no pending instalment there is no
            // company data for the headers and nothing to pay, so the text stays empty.
            if (_dadosRemessa.Count == 0)
                return _textoRemessa;
            GerarHeaderArquivo();
            GerarHeaderLote();
            GerarTextoSegmentos();
            GerarTrailerLote();
            GerarTrailerArquivo();
            return _textoRemessa;
        }
    }
}
