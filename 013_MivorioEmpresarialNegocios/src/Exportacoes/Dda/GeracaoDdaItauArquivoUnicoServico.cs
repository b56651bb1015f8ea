/*
 * Builds a fixed-layout payment remittance text file for Itaú from payment records selected by
 * code, returning the text in a StringBuilder. The constructor loads the records once, and
 * GerarDda then drives everything: it labels each record with a segment type, writes one file
 * header, and writes one lot per carteira (a lot header, segment lines for each record, and a lot
 * trailer), then writes a file trailer. GerarSegment picks the segment builders from the record's
 * payment form; each builder advances shared per-lot counters. The trailers read those counters,
 * so each header must be written before its segments and each trailer after them.
 */
using nMivorio.Tools;
using nMivorio.Utils;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Arquivo;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Lote;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Exportacoes.Dda;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DadosTributoSegmentoN = Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    /// <summary>
    /// Every counter lives on the instance, and _contadorLotes and _contadorSegmentosTotal are only
    /// ever incremented, so a second GerarDda call on the same object continues numbering from
    /// where the first call stopped.
    /// </summary>
    public class GeracaoDdaItauArquivoUnicoServico
    {
        #region Atributos
        /// <summary>
        /// The database context that BuscarRemessas reads and that BuscaEntidadeServico is built
        /// on.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// The records loaded in the constructor; ConfigurarSegmentos writes TipoSegmento into
        /// these same objects.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        /// <summary>
        /// Counts the lots started so far and serves as the current lot number; GerarDda increments
        /// it right after writing each lot header.
        /// </summary>
        private int _contadorLotes;
        /// <summary>
        /// Running sum of the segment lines of finished lots, without lot headers or trailers; the
        /// file trailer adds those in.
        /// </summary>
        private int _contadorSegmentosTotal;
        /// <summary>
        /// Sequence number of the current record within its lot, reset to 0 per lot; paired
        /// segments (A+B, J+J52) share one number.
        /// </summary>
        private int _contadorSegmentosPorLote;
        /// <summary>
        /// Number of segment lines written in the current lot: 2 for each A/B or J/J52 record, 1
        /// for each O or N record.
        /// </summary>
        private int _registrosPorLote;
        #endregion Atributos

        #region Construtores
        /// <summary>
        /// The constructor loads the records immediately, so GerarDda does not see later database
        /// changes. _contexto is assigned before BuscarRemessas because that method queries it.
        /// </summary>
        public GeracaoDdaItauArquivoUnicoServico(BancoContextoBase contexto, IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
        {
            _contexto = contexto;
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
        }
        #endregion Construtores

        #region Métodos
        #region Arquivo
        /// <summary>
        /// Gera o Header do Arquivo de remessa DDA, de acordo com o layout das posições e especificações do Itaú.
        /// </summary>
        /// <param name="dadosDda"></param>
        /// <returns></returns>
        public HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa dadosDda)
        {
            // Fills the header from one record's company data; GerarDda passes the first loaded
            // record. The agency is zero-padded to five characters ("123" becomes "00123"), and a
            // missing account or check digit becomes "0". A missing name becomes a single space.
            // Date and time come from two separate reads of the clock.
            return new HeaderArquivo()
            {
                TipoRegistro = 0,
                TipoInscricaoEmpresa = ObterTipoIncricao(dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricaoEmpresa = dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                NumeroAgencia = dadosDda.NumeroAgenciaEmpresa.PadLeft(5, '0'),
                NumeroConta = (dadosDda.NumeroContaCorrenteEmpresa ?? "0"),
                Dac = (dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0"),
                NomeEmpresa = (dadosDda.NomeEmpresa?.ToUpper() ?? " ").RemoverAcentos(),
                NomeBanco = "BANCO ITAU S.A.",
                ArquivoCodigo = 1,
                DataGeracao = DateTime.Now.ToString("ddMMyyyy"),
                HoraGeracao = DateTime.Now.ToString("HHmmss"),
                Sequencial = "0",
            };
        }

        /// <summary>
        /// Gera o Trailler do Arquivo de remessa do DDA, de acordo com o layout das posições e especificações do Itaú.
        /// </summary>
        /// <returns></returns>
        private TrailerArquivo GerarTrailerArquivo()
        {
            // The 2 counts the file header and the file trailer. Each lot adds its own header and
            // trailer, hence lots * 2. Example: two lots holding 6 and 1 segment lines give 7 + 4
            // + 2 = 13 records.
            int headerTreiller = 2;
            int trailerLotes = (this._contadorLotes * 2);

            return new TrailerArquivo()
            {
                QuantidadeLotes = _contadorLotes,
                QuantidadeRegistroArquivo = (_contadorSegmentosTotal + trailerLotes + headerTreiller)
            };
        }
        #endregion Arquivo

        #region Lote
        /// <summary>
        /// Gera o Header de Lote do Arquivo de DDA, de acordo com o layout das posições e especificações do Itaú.
        /// </summary>
        /// <param name="remessa"></param>
        /// <returns></returns>
        private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            // CodigoLote adds 1 because GerarDda increments _contadorLotes only after this header
            // is written; the lot's segments and trailer then use the incremented value, so all of
            // them carry the same number. The agency is parsed with int.Parse, so non-digit text
            // throws. The CEP is reduced to digits and parsed to an int: a null CEP throws, and
            // leading zeros are lost in the int.
            return new HeaderLote()
            {
                CodigoLote = _contadorLotes + 1,
                TipoPagamento = ObterTipoServico(remessa),
                FormaPagamento = ValidarFormaLancamento(remessa),
                InscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                InscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                IdentificacaoLancamento = "",
                NumeroAgencia = int.Parse(remessa.NumeroAgenciaEmpresa),
                NumeroConta = remessa.NumeroContaCorrenteEmpresa,
                Dac = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa,
                NomeEmpresa = remessa.NomeEmpresa,
                FinalidadeLote = "",
                HistoricoCc = "",
                EnderecoEmpresa = remessa.EnderecoEmpresa,
                NumeroEndereco = (remessa.NumeroEmpresa ?? "0"),
                ComplementoEndereco = (remessa.ComplementoEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                Cidade = (remessa.CidadeEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                Cep = int.Parse(ObterSomenteNumeros(remessa.CepEmpresa)),
                Estado = remessa.UfEmpresa,
                CodigoOcorrencias = "",
            };
        }

        /// <summary>
        /// Gera o Trailer de Lote do Arquivo de DDA, de acordo com o layout das posições e especificações do Itaú.
        /// </summary>
        /// <param name="remessas"></param>
        /// <returns></returns>
        private TrailerLote GerarTrailerLote(List<DadosFinanceiroDdaRemessa> remessas)
        {
            // Called after all of a lot's segments are written, so _registrosPorLote is final; the
            // + 2 adds the lot header and trailer. The sum of ValorParcela keeps only the digits
            // of its text, so the separator vanishes and the decimal's scale sets the number of
            // trailing digits (150.50 + 49.5 = 200.00 gives "20000").
            return new TrailerLote()
            {
                LoteServico = _contadorLotes,
                QuantidadeRegitrosLote = (_registrosPorLote + 2),
                SomatoriaValores = (ObterSomenteNumeros(ObterSomatoriaValorParcelas(remessas).ToString()) ?? "0")
            };
        }
        #endregion Lote

        #region Segmentos
        /// <summary>
        /// Chooses the segment layout from DescricaoFormaPagamentoDda, checked in order. Account
        /// credits, TED and PIX get A+B. Forms 30/31 get J+J52. The forms in the third list get O
        /// or N. Any other form falls through to J+J52. The StringBuilder only wraps the returned
        /// text.
        /// </summary>
        private string GerarSegmento(DadosFinanceiroDdaRemessa remessa)
        {
            StringBuilder stringBuilder = new StringBuilder();

            List<string> formaPagamentosParaSegmentoAb = new List<string> { "01", "03", "05", "06", "07", "10", "41", "43", "45" };
            List<string> formaPagamentosParaSegmentoJJ52 = new List<string> { "30", "31" };
            List<string> formaPagamentosParaSegmentoNTratamento = new List<string> { "13", "16", "17", "18", "19", "22", "25", "26", "27", "35" };

            if (formaPagamentosParaSegmentoAb.Contains(remessa.DescricaoFormaPagamentoDda))
            {
                return stringBuilder.Append(GerarSegmentoAB(remessa)).ToString();
            }

            if (formaPagamentosParaSegmentoJJ52.Contains(remessa.DescricaoFormaPagamentoDda))
            {
                return stringBuilder.Append(GerarSegmentoJJ52(remessa)).ToString();
            }

            if (formaPagamentosParaSegmentoNTratamento.Contains(remessa.DescricaoFormaPagamentoDda))
            {
                // O is chosen when the LinhaDigitavel has at least one digit and the form is not
                // 35. Form 35, a null LinhaDigitavel, or one with no digits goes to N. The two
                // conditions cover every case, so one of them always returns.
                if (!string.IsNullOrWhiteSpace(ObterSomenteNumeros(remessa.LinhaDigitavel)) && remessa.DescricaoFormaPagamentoDda != "35")
                {
                    return stringBuilder.Append(GerarSegmentoO(remessa)).ToString();
                }
                else if (remessa.DescricaoFormaPagamentoDda == "35" || string.IsNullOrWhiteSpace(ObterSomenteNumeros(remessa.LinhaDigitavel)))
                {
                    return stringBuilder.Append(GerarSegmentoN(remessa)).ToString();
                }
            }

            // Reached only for forms in none of the three lists, including a null or blank form,
            // which are all written as J+J52.
            return stringBuilder.Append(GerarSegmentoJJ52(remessa)).ToString();
        }
        #region SegmentoAB
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();

            // Incremented before the segments are populated, so the first record of a lot is
            // number 1, and both the A and B lines read this same number.
            _contadorSegmentosPorLote += 1;

            sb.AppendLine(PopularSegmentoA(financeiroDdaRemessa).Gerar());
            sb.AppendLine(PopularSegmentoB(financeiroDdaRemessa).Gerar());
            // Two lines were appended, and the lot trailer's record count depends on this matching
            // what was written.
            _registrosPorLote += 2;

            return sb.ToString();
        }

        /// <summary>
        /// When DataPagamento is default(DateTime), the due date is used for both payment dates;
        /// dates are ToShortDateString reduced to digits, so their order follows the current
        /// culture (dd/MM/yyyy gives ddMMyyyy). ValorPagamento takes ValorParcela while
        /// ValorEfetivo takes ValorTitulo. ContaPagamento carries the supplier account only for PIX
        /// (45).
        /// </summary>
        private SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoA()
            {
                LoteServico = _contadorLotes,
                NumeroRegistro = _contadorSegmentosPorLote,
                TipoMovimento = 0,
                // PIX goes through clearing 009, TED (41, 43) through 018, a credit in an Itau
                // account (01) through none (000); the other forms keep the DOC clearing (700).
                Camara = remessa.DescricaoFormaPagamentoDda == "45" ? 9 : new[] { "41", "43" }.Contains(remessa.DescricaoFormaPagamentoDda) ? 18
                    : remessa.DescricaoFormaPagamentoDda == "01" ? 0 : 700,
                BancoFavorecido = remessa.NumeroBancoFornecedor ?? "0",
                AgenciaConta = PopularAgenciaConta(remessa),
                SeuNumero = remessa.Codigo.ToString(),
                NomeFavorecido = remessa.NomeFornecedor.ToUpper(),
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                CodigoIspb = "0",
                ContaPagamento = (remessa.DescricaoFormaPagamentoDda == "45" ? remessa.NumeroContaCorrenteFornecedor : "0"),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NossoNumero = new string(' ', 1),
                DataEfetiva = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                ValorEfetivo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                FinalidadeDetalhe = new string(' ', 1),
                NumeroDocumento = "0",
                NumeroInstricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                FinalidadeDoc = "01",
                FinalidadeTed = " ",
                Aviso = "0",
            };
        }

        /// <summary>
        /// Formats the supplier's agency, account and check digit with one of two layouts. Bank
        /// codes 341 and 409 use ContaItauUnibanco; every other code uses ContaOutrosBancos. The
        /// result is the text produced by that layout's Gerar.
        /// </summary>
        private string PopularAgenciaConta(DadosFinanceiroDdaRemessa remessa)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // A null bank code matches neither case and takes the default layout.
            switch (remessa.NumeroBancoFornecedor)
            {
                case "341":
                case "409":
                    var contaItauUnibanco = new ContaItauUnibanco()
                    {
                        Agencia = remessa.NumeroAgenciaFornecedor,
                        Conta = remessa.NumeroContaCorrenteFornecedor,
                        Dac = remessa.DigitoVerificadorFornecedor,
                    };
                    stringBuilder.Append(contaItauUnibanco.Gerar());
                    break;
                default:
                    var contaOutrosBancos = new ContaOutrosBancos()
                    {
                        Agencia = remessa.NumeroAgenciaFornecedor,
                        Conta = remessa.NumeroContaCorrenteFornecedor,
                        Dac = remessa.DigitoVerificadorFornecedor,
                    };
                    stringBuilder.Append(contaOutrosBancos.Gerar());
                    break;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// When the record points to a favoured entity (code &gt; 0), identification and address
        /// come from that entity; otherwise they come from the record's supplier fields. In both
        /// branches, PIX (45) is diverted to the PIX variant of segment B.
        /// </summary>
        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoEntidadeFavorecido != null && remessa.CodigoEntidadeFavorecido > 0)
            {
                // The entity is read again for every record that has one; its Cidades navigation
                // supplies the city name and UF below.
                var entidade = _buscaEntidadeServico.BuscarEntidade(Convert.ToInt32(remessa.CodigoEntidadeFavorecido));
                if (remessa.DescricaoFormaPagamentoDda == "45")
                {
                    return PopularSegmentoBPix(remessa, entidade);
                }

                // Cep keeps only the first five digits ("12345-678" gives "12345"); a CEP with
                // fewer than five digits, or a null one, throws. TipoInscricao is "1" or "2" from
                // the document length, parsed to int.
                return new SegmentoBComum()
                {
                    LoteServico = _contadorLotes,
                    NumeroRegistro = _contadorSegmentosPorLote,
                    TipoInscricao = int.Parse(ObterTipoIncricao(entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf())),
                    NumeroInscricao = entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf(),
                    Endereco = " ",
                    Numero = (entidade.NumeroEndereco ?? 0),
                    Complemento = entidade.DescricaoComplemento ?? new string(' ', 1),
                    Bairro = entidade.Bairro.ToUpper().RemoverAcentos() ?? new string(' ', 1),
                    Cidade = entidade.Cidades.Nome.ToUpper().RemoverAcentos() ?? new string(' ', 1),
                    Cep = ObterSomenteNumeros(entidade.CEP).Substring(0, 5),
                    Estado = entidade.Cidades.Uf.ToUpper(),
                    Ocorrencias = new string(' ', 1),
                };
            }
            else
            {
                if (remessa.DescricaoFormaPagamentoDda == "45")
                {
                    return PopularSegmentoBPix(remessa);
                }

                // Numero comes from the digits of NumeroFornecedor; null or digit-free text fails
                // TryParse and gives 0. Null address fields become a single space.
                return new SegmentoBComum()
                {
                    LoteServico = _contadorLotes,
                    NumeroRegistro = _contadorSegmentosPorLote,
                    TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                    NumeroInscricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                    Endereco = remessa.EnderecoFornecedor ?? " ",
                    Numero = int.TryParse(ObterSomenteNumeros(remessa.NumeroFornecedor), out var numeroFornecedor) ? numeroFornecedor : 0,
                    Complemento = remessa.ComplementoFornecedor ?? " ",
                    Bairro = remessa.DescricaoBairroFornecedor ?? " ",
                    Cidade = remessa.CidadeFornecedor ?? " ",
                    Cep = ObterSomenteNumeros(remessa.CepFornecedor).Substring(0, 5),
                    Estado = remessa.UfFornecedor.ToUpper(),
                    Email = " ",
                    Ocorrencias = new string(' ', 1),
                };
            }
        }

        /// <summary>
        /// Builds segment B for PIX. The CPF/CNPJ comes from the entity when one is given,
        /// otherwise from the record. That same document is passed to ObterChavePix, which uses it
        /// only for CPF/CNPJ keys.
        /// </summary>
        private SegmentoB PopularSegmentoBPix(DadosFinanceiroDdaRemessa remessa, Entidade entidade = null)
        {
            // Two lookups: the payable title for the record's CodigoLancamento supplies an entity
            // code, and that code filters EntidadeChavePix. The key therefore comes from the
            // title's entity, not from CodigoEntidadeFavorecido.
            var dadosPix = _repositorioFinanceiro.ObterEntidade<EntidadeChavePix>(
                $"CD_ENTIDADE = {_repositorioFinanceiro.ObterTituloAPagar(remessa.CodigoLancamento).CodigoEntidade}");

            return new SegmentoBPix()
            {
                LoteServico = _contadorLotes,
                NumeroRegistro = _contadorSegmentosPorLote,
                TipoChave = 4, // Tipo aleatório é padrão do contas a pagar
                TipoInscricao = int.Parse(ObterTipoIncricao(entidade != null ? entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf() : remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                NumeroInscricao = entidade != null ? entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf() : remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                InformacoesEntreUsuario = new string(' ', 1),
                ChavePix = ObterChavePix(dadosPix, entidade != null ? entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf() : remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()),
                Ocorrencias = new string(' ', 1),
            };
        }
        #endregion SegmentoAB

        #region SegmentoJ
        private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();

            // Same numbering rule as A/B: one sequence number per record, shared by the J and J52
            // lines, with two lines counted.
            _contadorSegmentosPorLote += 1;

            sb.AppendLine(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            sb.AppendLine(PopularSegmentoJ52(financeiroDdaRemessa).Gerar());
            _registrosPorLote += 2;

            return sb.ToString();
        }

        /// <summary>
        /// Uses the digits of the LinhaDigitavel. When Utilidades accepts them as a valid line, the
        /// bank, currency, check digit, factor, value and free field are all taken from the
        /// converted barcode. Otherwise those fields come from the record.
        /// </summary>
        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            var codigoBarras = ObterSomenteNumeros(remessa.LinhaDigitavel);

            if (codigoBarras != null && Utilidades.ValidarLinhaDigitavel(codigoBarras))
            {
                // In this branch ValorTitulo is the barcode value divided by 100, formatted with
                // two decimals and stripped to digits: a parsed 15050 becomes 150.50, then
                // "15050".
                var codigoBarraConvertido = Utilidades.ConverterCodigoDeBarras(codigoBarras);

                return new SegmentoJ()
                {
                    LoteServico = _contadorLotes,
                    NumeroRegistro = _contadorSegmentosPorLote,
                    TipoMovimento = 0,
                    BancoFavorecido = Utilidades.ExtrairBancoFavorecido(codigoBarraConvertido),
                    CodigoMoeda = Utilidades.ExtrairMoeda(codigoBarraConvertido).ToString() ?? "0",
                    DigitoVerificador = Utilidades.ExtrairDigitoVerificador(codigoBarraConvertido) ?? "0",
                    FatorVencimento = Utilidades.ExtrairFatorDeVencimento(codigoBarraConvertido) ?? "0",
                    Valor = Utilidades.ExtrairValor(codigoBarraConvertido) ?? "0",
                    CampoLivre = Utilidades.ExtrairCampoLivre(codigoBarraConvertido) ?? "0",
                    NomeFavorecido = remessa.NomeFornecedor.ToUpper(),
                    DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                    ValorTitulo = ObterSomenteNumeros((Utilidades.ConverterDouble(Utilidades.ExtrairValor(codigoBarraConvertido)) / 100.0).ToString("0.00")),
                    Descontos = ObterSomenteNumeros(remessa.ValorDescontoCalculado.ToString()) ?? "0",
                    Acrescimos = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()) ?? "0",
                    DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                    ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                    SeuNumero = remessa.Codigo.ToString(),
                };
            }
            else
            {
                // Used when LinhaDigitavel is null or fails validation. FatorVencimento holds the
                // due date's digits, and DataPagamento is written from DataPagamento as-is, with
                // no fallback to the due date.
                return new SegmentoJ()
                {
                    LoteServico = _contadorLotes,
                    NumeroRegistro = _contadorSegmentosPorLote,
                    TipoMovimento = 0,
                    BancoFavorecido = remessa.NumeroBancoFornecedor ?? "0",
                    CodigoMoeda = remessa.CodigoMoeda.ToString() ?? "0",
                    DigitoVerificador = remessa.DigitoVerificadorFornecedor ?? "0",
                    FatorVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()) ?? "0",
                    Valor = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                    NomeFavorecido = remessa.NomeFornecedor.ToUpper(),
                    DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                    ValorTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()) ?? "0",
                    Descontos = ObterSomenteNumeros(remessa.ValorDescontoCalculado.ToString()) ?? "0",
                    Acrescimos = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()) ?? "0",
                    DataPagamento = remessa.DataPagamento.ToString("ddMMyyyy"),
                    ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                    SeuNumero = remessa.Codigo.ToString(),
                };
            }
        }
        #endregion SegmentoJ

        #region SegmentoJ52
        /// <summary>
        /// Identifies the parties of the bill. The sacado fields carry the paying company, the
        /// cedente fields carry the supplier, and the sacador fields are zero or blank.
        /// </summary>
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoJ52Comum()
            {
                LoteServico = _contadorLotes,
                NumeroRegistro = _contadorSegmentosPorLote,
                TipoMovimento = 0,
                TipoInscricaoSacado = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()) ?? "0",
                NumeroInscricaoSacado = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf() ?? "0",
                NomeSacado = remessa.NomeEmpresa.ToUpper(),
                TipoInscricaoCedente = ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()),
                NumeroInscricaoCedente = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                NomeCedente = remessa.NomeFornecedor.ToUpper(),
                TipoInscricaoSacador = new string('0', 1),
                NumeroInscricaoSacador = new string('0', 1),
                NomeSacador = new string(' ', 1),
            };
        }
        #endregion SegmentoJ52

        #region SegmentoO
        private string GerarSegmentoO(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();

            // O and N records write one line each, so the line count grows by 1 while the record
            // number still advances by 1.
            _contadorSegmentosPorLote += 1;

            sb.AppendLine(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            _registrosPorLote += 1;

            return sb.ToString();
        }

        /// <summary>
        /// CodigoBarras is the digits of LinhaDigitavel; GerarSegmento reaches here only when that
        /// has digits. ValorPagar and ValorPago both take ValorTitulo.
        /// </summary>
        private SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoO()
            {
                LoteServico = _contadorLotes,
                NumeroRegistro = _contadorSegmentosPorLote,
                TipoMovimento = 0,
                CodigoBarras = ObterSomenteNumeros(remessa.LinhaDigitavel ?? "0"),
                Nome = remessa.NomeFornecedor,
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                QuantidadeMoeda = new string('0', 1),
                ValorPagar = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                ValorPago = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                NotaFiscal = new string('0', 1),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1),
            };
        }
        #endregion SegmentoO

        #region SegmentoN
        private string GerarSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();

            // Numbered and counted like segment O: one line per record.
            _contadorSegmentosPorLote += 1;

            sb.AppendLine(PopularSegmentoN(financeiroDdaRemessa).Gerar());
            _registrosPorLote += 1;

            return sb.ToString();
        }

        /// <summary>
        /// DadosTributo is the text from PopularDadosTributoSegmentoN, which depends on the tax
        /// form.
        /// </summary>
        private SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoN()
            {
                LoteServico = _contadorLotes,
                NumeroRegistro = _contadorSegmentosPorLote,
                TipoMovimento = 0,
                DadosTributo = PopularDadosTributoSegmentoN(remessa),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1),
                Ocorrencias = new string(' ', 1),
            };
        }

        /// <summary>
        /// Only forms 16 (DARF), 17 (GPS), 18 (DARF Simples), 19 (FGTS) and 22 (GARE SP ICMS)
        /// produce tax data. Other forms routed to N, such as 13, 25, 26, 27 and 35, get an empty
        /// string.
        /// </summary>
        private string PopularDadosTributoSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            StringBuilder dadosTributoSegmentoN = new StringBuilder();

            switch (remessa.DescricaoFormaPagamentoDda)
            {
                case "16":
                    dadosTributoSegmentoN.Append(PopularDadosTributoDarf(remessa).Gerar());
                    break;
                case "17":
                    dadosTributoSegmentoN.Append(PopularDadosTributoGPS(remessa).Gerar());
                    break;
                case "18":
                    dadosTributoSegmentoN.Append(PopularDadosTributoDarfSimples(remessa).Gerar());
                    break;
                case "19":
                    dadosTributoSegmentoN.Append(PopularDadosTributoFgtsGrfGrrfGrde(remessa).Gerar());
                    break;
                case "22":
                    dadosTributoSegmentoN.Append(PopularDadosTributoGareSpIcms(remessa).Gerar());
                    break;
            }

            return dadosTributoSegmentoN.ToString();
        }

        /// <summary>
        /// CodigoReceita comes from the repository for the record's lancamento and parcela. Periodo
        /// is the emission date's short-date text, separators included, while the other dates are
        /// reduced to digits.
        /// </summary>
        private DadosTributoSegmentoN.DadosTributoDarf PopularDadosTributoDarf(DadosFinanceiroDdaRemessa remessa)
        {
            return new DadosTributoSegmentoN.DadosTributoDarf()
            {
                CodigoReceita = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoInscricao = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                Periodo = remessa.DataEmissao.ToShortDateString(),
                Referencia = ObterSomenteNumeros(remessa.CodigoLancamento.ToString()),
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                Multa = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJurosEncargos = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                ValorTotal = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento.ToShortDateString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                Contribuinte = remessa.NomeEmpresa,
            };
        }

        /// <summary>
        /// CodigoPagamento is fixed at 2100. Competencia is the emission month and year as MMyyyy
        /// digits. The payment date falls back to the due date when unset.
        /// </summary>
        private DadosTributoSegmentoN.DadosTributoGPS PopularDadosTributoGPS(DadosFinanceiroDdaRemessa remessa)
        {
            return new DadosTributoSegmentoN.DadosTributoGPS()
            {
                CodigoPagamento = 2100,
                Competencia = ObterSomenteNumeros(remessa.DataEmissao.ToString("MMyyyy")),
                Identificador = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                ValorTributo = ObterSomenteNumeros(remessa.ValorInss.ToString()),
                ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString()),
                AtualizacaoMonetaria = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                ValorArrecadado = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                DataArrecadacao = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                UsoEmpresa = new string(' ', 1),
                Contribuinte = remessa.NomeEmpresa,
            };
        }

        /// <summary>
        /// ReceitaBruta and Percentual are written as a single "0". Both ValorPrincipal and
        /// ValorTotal take ValorParcela.
        /// </summary>
        private DadosTributoSegmentoN.DadosTributoDarfSimples PopularDadosTributoDarfSimples(DadosFinanceiroDdaRemessa remessa)
        {
            var titulosPagarParcela = _repositorioFinanceiro.ObterEntidade<TituloPagarParcela>(
                $"CD_LANCAMENTO = {remessa.CodigoLancamento} AND NR_PARCELA = {remessa.NumeroParcela}");

            return new DadosTributoSegmentoN.DadosTributoDarfSimples()
            {
                CodigoReceita = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoInscricao = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                Periodo = ObterSomenteNumeros(remessa.DataEmissao.ToShortDateString()),
                ReceitaBruta = new string('0', 1),
                Percentual = new string('0', 1),
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                Multa = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJurosEncargos = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString()),
                ValorTotal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                Contribuinte = remessa.NomeEmpresa,
            };
        }

        /// <summary>
        /// Identificador, Lacre and DigitoLacre come from the TituloPagarParcela matched by
        /// lancamento and parcela. CodigoBarras is copied from the record without stripping
        /// non-digits.
        /// </summary>
        private DadosTributoSegmentoN.DadosTributoFgtsGrfGrrfGrde PopularDadosTributoFgtsGrfGrrfGrde(DadosFinanceiroDdaRemessa remessa)
        {
            var tituloPagarParcela = _repositorioFinanceiro.ObterEntidade<TituloPagarParcela>(
                            $"CD_LANCAMENTO = {remessa.CodigoLancamento} AND NR_PARCELA = {remessa.NumeroParcela}");

            return new DadosTributoSegmentoN.DadosTributoFgtsGrfGrrfGrde()
            {
                Receita = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoInscricaoContribuinte = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoBarras = remessa.CodigoBarras,
                Identificador = tituloPagarParcela.CodigoReferencia,
                Lacre = tituloPagarParcela.CodigoLacreConectividade,
                DigitoLacre = tituloPagarParcela.CodigoLacreConectividadeDV,
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                NomeContribuinte = remessa.NomeEmpresa,
            };
        }

        /// <summary>
        /// Referencia is the month and year at generation time (DateTime.Now), not a date from the
        /// record. ValorReceita and ValorPagamento both take ValorTitulo.
        /// </summary>
        private DadosTributoSegmentoN.DadosTributoGareSpIcms PopularDadosTributoGareSpIcms(DadosFinanceiroDdaRemessa remessa)
        {
            return new DadosTributoSegmentoN.DadosTributoGareSpIcms()
            {
                CodigoReceita = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoInscricao = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                DividaAtivaEtiqueta = new string('0', 1),
                Referencia = DateTime.Now.ToString("MMyyyy"),
                ParcelaNotificacao = remessa.NumeroParcela.ToString(),
                ValorReceita = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                Juros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                Multa = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorTitulo.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                DataPagamento = ObterSomenteNumeros(remessa.DataPagamento == default ? remessa.DataVencimento.ToShortDateString() : remessa.DataPagamento.ToShortDateString()),
                Contribuinte = remessa.NomeEmpresa,
            };
        }
        #endregion SegmentoN
        #endregion Segmentos

        /// <summary>
        /// Builds the whole file in one pass; the returned StringBuilder holds every line, each
        /// ended with a newline.
        /// </summary>
        public StringBuilder GerarDda()
        {
            var sb = new StringBuilder();

            // With no loaded records this is null, and GerarHeaderArquivo throws when it reads the
            // company document.
            var primeiraRemessaDda = _dadosRemessa.FirstOrDefault();
            // Must run before the ordering below, which sorts on the TipoSegmento it sets.
            ConfigurarSegmentos(_dadosRemessa);
            // The GroupBy keeps the order in which each carteira first appears after the sort, so
            // lots are ordered by their lowest TipoSegmento. Null TipoSegmento sorts before any
            // letter. Example: if carteira 5 has only "J" records and carteira 2 has an "A",
            // carteira 2's lot comes first.
            var carteiras = _dadosRemessa.OrderBy(x => x.TipoSegmento).GroupBy(item => item.CodigoCarteira).Select(g => g.Key).ToList();
            sb.AppendLine(GerarHeaderArquivo(primeiraRemessaDda).Gerar());

            foreach (var carteira in carteiras)
            {
                // Within a lot, records keep their loaded order, not the TipoSegmento order.
                var remessasDda = _dadosRemessa.Where(item => item.CodigoCarteira == carteira).ToList();
                var primeiraRemessaDdaCarteira = remessasDda.First();
                // The lot header is written before the counters are reset and incremented, which
                // is why GerarHeaderLote adds 1 to _contadorLotes.
                sb.AppendLine(GerarHeaderLote(primeiraRemessaDdaCarteira).Gerar());
                _contadorSegmentosPorLote = 0;
                _registrosPorLote = 0;
                _contadorLotes += 1;

                foreach (var remessaDda in remessasDda)
                {
                    sb.Append(GerarSegmento(remessaDda));
                }

                // Written after the segments, so the line count and the value sum cover exactly
                // this lot's records.
                sb.AppendLine(GerarTrailerLote(remessasDda).Gerar());
                // The lot's line count is folded into the file total, which the file trailer
                // uses.
                _contadorSegmentosTotal += _registrosPorLote;
            }

            // Written last, after every lot has added its lines to _contadorSegmentosTotal.
            sb.AppendLine(GerarTrailerArquivo().Gerar());

            return sb;
        }

        /// <summary>
        /// Selects the records whose Codigo is in parametros, in the order the query returns them.
        /// Duplicate codes do not duplicate records, and an empty list yields no records.
        /// </summary>
        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
        {
            return _contexto.DadosFianceiroDdaRemessas
                            .Where(dda => parametros.Contains(dda.Codigo))
                            .ToList();
        }

        /// <summary>
        /// Keeps only ASCII digits ("12.345,67" becomes "1234567"); a null input returns null,
        /// which the many ?? "0" fallbacks and int.Parse callers receive as is.
        /// </summary>
        private string ObterSomenteNumeros(string linha)
        {
            return linha != null ? Regex.Replace(linha, @"[^0-9]", "") : null;
        }

        /// <summary>
        /// A barcode decides the form: 30 when it starts with "341", 31 otherwise. Without a
        /// barcode, the stored form is parsed ("03" gives 3), and a blank one gives 0.
        /// </summary>
        private int ValidarFormaLancamento(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                // A barcode shorter than three characters makes Substring throw.
                if (remessa.CodigoBarras.Substring(0, 3) == "341")
                {
                    return 30;
                }
                else if (remessa.CodigoBarras.Substring(0, 3) != "341")
                {
                    return 31;
                }
            }

            if (string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda))
            {
                return 0;
            }

            // Non-numeric text in the form throws a FormatException.
            return int.Parse(remessa.DescricaoFormaPagamentoDda);
        }
        /// <summary>
        /// Configura os segmentos de acordo com a forma de pagamento.
        /// </summary>
        /// <param name="dadosRemessa">Lista de remessas.</param>
        private void ConfigurarSegmentos(List<DadosFinanceiroDdaRemessa> dadosRemessa)
        {
            // TipoSegmento decides only the order of lots in GerarDda. GerarSegmento picks the
            // actual segments from its own lists, which differ: here "47" is labelled "A" and "11"
            // is labelled "O", yet both are written as J+J52 there.
            List<string> formasPagamentoSegmentoA = new List<string> { "01", "03", "10", "45", "47" };
            List<string> formasPagamentoSegmentoJ52 = new List<string> { "30", "31" };
            List<string> formasPagamentoSegmentoN = new List<string> { "16", "17", "18" };
            List<string> formasPagamentoSegmentoO = new List<string> { "11" };

            // The four lists share no form, so a record matches at most one label; a record
            // matching none keeps the TipoSegmento it was loaded with.
            foreach (var remessa in dadosRemessa)
            {
                if (formasPagamentoSegmentoA.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "A";
                }

                if (formasPagamentoSegmentoJ52.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "J";
                }

                if (formasPagamentoSegmentoN.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "N";
                }

                if (formasPagamentoSegmentoO.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "O";
                }
            }
        }

        private decimal ObterSomatoriaValorParcelas(List<DadosFinanceiroDdaRemessa> remessas)
        {
            // An empty list sums to 0.
            return remessas.Sum(remessa => remessa.ValorParcela);
        }

        private string ObterTipoIncricao(string texto)
        {
            // Chooses the inscription type from the digit count: up to 11 digits (CPF length)
            // gives "1", more (a 14-digit CNPJ) gives "2". An empty string gives "1" and a null
            // one throws.
            return texto.Length <= 11 ? "1" : "2";
        }

        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            // Loads the carteira by code for each lot header and returns its TipoServico, which
            // becomes the lot's TipoPagamento.
            return _repositorioFinanceiro.ObterEntidade<Carteira>(remessa.CodigoCarteira).TipoServico;
        }

        /// <summary>
        /// Obtém a chave Pix.
        /// </summary>
        /// <param name="dadosPix">Entidades com os dados de Pix do fornecedor.</param>
        /// <param name="cpfCnpj">CPF/CNPJ do fornecedor.</param>
        /// <returns>Chave Pix para o arquivo da remessa DDA do Itaú.</returns>
        private string ObterChavePix(EntidadeChavePix dadosPix, string cpfCnpj)
        {
            switch (dadosPix.CodigoTipoChave)
            {
                // Telefone
                case TipoChavePix.Telefone:
                    var telefoneSemPontosEAfins = dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra();
                    // The +55 country prefix is added unless the number is longer than a national
                    // one (11 digits) and already starts with "55". Example: "(11) 91234-5678"
                    // becomes "+5511912345678".
                    return $"+{(telefoneSemPontosEAfins.Length > 11 && telefoneSemPontosEAfins.StartsWith("55") ? "" : "55")}{telefoneSemPontosEAfins}";
                // A CPF/CNPJ key is taken from the cpfCnpj argument, already stripped of
                // formatting, not from DescricaoChave.
                case TipoChavePix.CpfCnpj:
                    return cpfCnpj;
                // All other key types are sent exactly as stored.
                default:
                    return dadosPix.DescricaoChave;
            }
        }
        #endregion Métodos
    }
}
