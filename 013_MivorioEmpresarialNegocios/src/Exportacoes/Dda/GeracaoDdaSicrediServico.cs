/*
 * Builds the text of a Sicredi payment remittance for a chosen set of payable entries, in a fixed
 * order: file header, one batch header, pairs of detail segments, batch trailer, then file
 * trailer. The constructor loads the remittance rows whose CodigoLancamento is in the given list
 * and reads the company's tax code. GerarSegmentos then goes through the rows and picks a segment
 * pair from each row's payment form code. For each row it first refreshes the parcel and
 * occurrence fields that the segment builders and the trailers read. A single counter numbers
 * every detail record and later gives both trailers their record totals, so the trailers can only
 * be built after the segments.
 */
using LinqToDB;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    /// <summary>
    /// Classe responsável por criar arquivo Sicredi
    /// </summary>
    public class GeracaoDdaSicrediServico
    {
        /// <summary>
        /// Context taken from the IoC kernel; every query in the class runs through it (remittance
        /// rows, payable parcels, parcel codes), not through the repository passed to the
        /// constructor.
        /// </summary>
        readonly BancoContextoBase _contexto;
        int _contadorRegistroArquivo;
        /// <summary>
        /// Rows loaded once in the constructor. Only the first one supplies the file and batch
        /// headers, and GerarSegmentos visits every one of them.
        /// </summary>
        readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        /// <summary>
        /// Running number of detail records written so far. It is incremented before each segment
        /// is built, so each segment's sequence field is its 1-based position in the batch, and the
        /// trailers add their fixed record counts to it.
        /// </summary>
        int _contadorSegmentos;
        /// <summary>
        /// Rows that produced at least one segment. GerarTrailerLote sums their ValorParcela, so a
        /// row whose payment form matches no branch is left out of the total.
        /// </summary>
        readonly List<DadosFinanceiroDdaRemessa> _remessasEscritas = new List<DadosFinanceiroDdaRemessa>();
        /// <summary>
        /// Used for the carteira occurrence codes, the destination bank number of segment A and
        /// nothing else here.
        /// </summary>
        readonly FinanceiroRepositorio _repositorioFinanceiro;
        /// <summary>
        /// Payable parcel of the row being written. It is set at the start of each GerarSegmentos
        /// iteration and read by the N and W builders, which dereference it, so a row sent to N or
        /// W needs a matching parcel.
        /// </summary>
        TituloPagarParcela _dadosTituloPagarRemessa;
        /// <summary>
        /// Company tax code read once; PopularSegmentoN uses 3 for the simplified layout and 1 or 2
        /// for the normal one.
        /// </summary>
        readonly int _tipoDarf;
        /// <summary>
        /// Occurrence codes of the current row's carteira, overwritten for each row. Segment J
        /// reads the current row's value, while the batch trailer gets whatever the last visited
        /// row left here.
        /// </summary>
        string _ocorrencias;

        /// <summary>
        /// Reads eagerly: the remittance query and the tax code lookup both run here, so the output
        /// reflects the database at construction time, not at the moment GerarDda is called.
        /// </summary>
        public GeracaoDdaSicrediServico(IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _tipoDarf = new EmpresaRepositorio(repositorio).BuscarCodigoTributacao(codigoEmpresa);
        }

        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
        {
            // Keeps rows whose entry code is in parametros. Codes without a row add nothing, and
            // an empty list gives no rows.
            return _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.CodigoLancamento)).ToList();
        }

        /// <summary>
        /// Metodo que gera o header do arquivo dda
        /// </summary>
        /// <param name="dadosDda"></param>
        /// <returns></returns>
        private HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa dadosDda)
        {
            // Header from the first row only. The agency is left-padded with zeros to five
            // characters, so "123" becomes "00123" and a null agency becomes "00000". Other null
            // bank fields fall back to a single space or "0". Date and time come from the local
            // clock at call time, in the formats ddMMyyyy and HHmmss.
            return new HeaderArquivo
            {
                NumeroRegistro = 0,
                // Tipo de inscrição da empresa = 2 cnpj.
                TipoInscricaoEmpresa = "2",
                // limpar caracteres especiais.
                NumeroInscricaoEmpresa = String.Join("", dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                CodigoConvenioBanco = dadosDda.NumeroConvenioDda ?? " ",
                CodigoAgenciaMantenedoraConta = (dadosDda.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString(),
                NumeroDigitoVerificadorAgencia = dadosDda.NumeroAgenciaDigitoVerificadorEmpresa ?? "0",
                NumeroContaCorrente = dadosDda.NumeroContaCorrenteEmpresa ?? "0",
                NumeroDigitoVerificadorConta = dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0",
                NomeEmpresa = (dadosDda.NomeEmpresa ?? " ").RemoverAcentos(),
                NomeBanco = "SICREDI",
                DataGeracao = DateTime.Now.ToString("ddMMyyyy"),
                HoraGeracao = DateTime.Now.ToString("HHmmss"),
                Sequencial = "1",
                Densidade = "01600"
            };
        }

        /// <summary>
        /// Metodo que gera o trailer do arquivo dda
        /// </summary>
        /// <returns></returns>
        private TrailerArquivo GerarTrailerArquivo()
        {
            // Adds the file and batch headers and trailers to the detail segments: three rows
            // written as A and B pairs give 6 segments, so 10 records.
            return new TrailerArquivo
            {
                QuantidadeLotes = 1, // Manter 1.
                QuantidadeRegistroArquivo = _contadorSegmentos + 4,  // Header arquivo + Header lote + trailer lote + trailer arquivo + segmentos.
                QuantidadeContas = 0
            };
        }

        /// <summary>
        /// Maps the payment form to the batch service type: 20 by default, 3 for "30" or "31", 22
        /// for "11", "16", "17" or "18". For example, "17" fails the first test and matches the
        /// second, giving 22, while "41" matches neither and stays 20. The lists don't overlap, so
        /// the order of the two checks doesn't change the result.
        /// </summary>
        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            var tipoServico = 20;
            var tributos = new List<string> { "30", "31" };
            if (tributos.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                tipoServico = 3;
            var faturas = new List<string> { "11", "16", "17", "18" };
            if (faturas.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                tipoServico = 22;
            return tipoServico;
        }

        /// <summary>
        /// Metodo que gera o header do lote do dda
        /// </summary>
        /// <returns></returns>
        private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            // Takes service type, launch form and payment indicator from the first row's payment
            // form, whatever forms later rows carry. FormaLancamento uses int.Parse, so a
            // non-blank non-numeric form throws, and a blank one gives 0. CEP keeps every digit
            // and ComplementoCep takes three digits from index 5, so at least eight digits are
            // needed: "12345-678" gives "12345678" and "678". The indicator is "01" for forms 30
            // and 31 and empty otherwise.
            return new HeaderLote
            {
                LoteServico = 1,
                TipoServico = ObterTipoServico(remessa), //Nas informações de comandos e pedidos de pagamentos é necessário completar com 20. Se Fatura, preencher com 22. Se Tributo, preencher com 3
                // Formas de lançamento utilizadas na remessa.
                FormaLancamento = !string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ? int.Parse(remessa.DescricaoFormaPagamentoDda) : 0,  // garantir que no cadastro de contas para pagamento, o campo "Forma de Pagamento" seja obrigatoriamente preenchido.
                TipoInscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricaoEmpresa = String.Join("", remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                CodigoConvenioBanco = remessa.NumeroConvenioDda ?? "0",
                NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0",
                DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0",
                NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0", //Garantir que no cadastro de agência e Conta Destino, o campo "Conta Pgto" esteja preenchido obrigatoriamente
                DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0",
                NomeEmpresa = (remessa.NomeEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                Mensagem = " ",
                Logradouro = (remessa.EnderecoEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                Numero = remessa.NumeroEmpresa ?? "0",
                Complemento = (remessa.ComplementoEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                Cidade = (remessa.CidadeEmpresa ?? new string(' ', 1)).RemoverAcentos(),
                CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa),
                ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5, 3),
                Estado = remessa.UfEmpresa ?? new string(' ', 1),
                IndicativoFormaPagamentoServico = ObterFormaPagamento(remessa) == "1" ? "" : "01",
            };
        }

        /// <summary>
        /// Returns "1" except for forms "30" and "31", which get two spaces. The batch header only
        /// compares the result with "1", so the two-space value counts only as "not 1".
        /// </summary>
        private string ObterFormaPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            //Utilizar como "branco" quando TIPO PAGAMENTO = 01, 03 OU 10. 
            //Utilizar como "check" quando TIPO DE PAGAMENTO = 30 OU 31;
            string formaPagamento = "1";
            var tributos = new List<string> { "30", "31" };

            if (tributos.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                formaPagamento = new string(' ', 2);
            }
            return formaPagamento;
        }

        /// <summary>
        /// Keeps only digits by splitting on every non-digit and joining the pieces, so
        /// "12.345-678" gives "12345678". Regex.Split throws on null, so callers must pass a
        /// non-null string or guard it first.
        /// </summary>
        private string RemoverCaracteresAlfanumericos(string texto)
        {
            return String.Join("", Regex.Split(texto, "[^\\d]"));
        }

        /// <summary>
        /// Returns the digits of an address number as an int, or 0 when none remain: "120A" gives
        /// 120, while "S/N" or null gives 0. A digit run too long for int also fails TryParse and
        /// yields 0.
        /// </summary>
        private int ObterNumeroEndereco(string texto)
        {
            int numero;
            return int.TryParse(RemoverCaracteresAlfanumericos(texto ?? ""), out numero) ? numero : 0;
        }

        /// <summary>
        /// Types a document by length: up to 11 characters gives "1", longer gives "2", so a
        /// 14-digit CNPJ gives "2". Callers strip formatting first; a punctuated 11-digit CPF would
        /// be longer than 11 and be typed "2".
        /// </summary>
        private string ObterTipoIncricao(string texto)
        {
            return texto.Length <= 11 ? "1" : "2";
        }

        /// <summary>
        /// Same length test with the codes swapped: 11 characters or fewer give "2", more give "1".
        /// </summary>
        private string ObterTipoIncricaoInvertido(string texto)
        {
            return texto.Length <= 11 ? "2" : "1";
        }

        /// <summary>
        /// Metodo que gera o trailer do lote do dda
        /// </summary>
        /// <returns></returns>
        private TrailerLote GerarTrailerLote()
        {
            var trailer = new TrailerLote();

            decimal somatorioValorLancamento = 0;

            // Sums only rows that GerarSegmentos recorded as written; called before GerarSegmentos
            // the sum would be zero.
            _remessasEscritas.ForEach(x =>
            {
                somatorioValorLancamento += x.ValorParcela;

            });
            trailer.LoteServico = 1;
            // Detail segments plus batch header and batch trailer: 6 segments give 8.
            trailer.QuantidadeRegitrosLote = _contadorSegmentos + 2; // Registro header lote + 2 registros trailer lote + segmentos.
            // Decimal ToString follows the current culture and keeps the stored scale. Under a
            // comma-decimal culture 1234,50 becomes "123450". A value stored as 100 gives "100",
            // with no implied cents, and under a dot-decimal culture the dot stays.
            trailer.SomatoriaValores = somatorioValorLancamento.ToString().Replace(",", ""); // remover virgula
            // Holds the occurrence codes of the last row GerarSegmentos visited.
            trailer.CodigoOcorrencia = _ocorrencias; // Outros.
            return trailer;
        }

        /// <summary>
        /// Metodo que gera os segmentos do dda
        /// </summary>
        /// <returns></returns>
        private string GerarSegmentos()
        {
            var segmentos = new StringBuilder();
            foreach (var financeiroDdaRemessa in _dadosRemessa)
            {
                // Snapshot of the counter so the method can tell afterwards whether any branch
                // wrote something for this row.
                var segmentosAntes = _contadorSegmentos;
                // Parcel and carteira are looked up per row before dispatch, so the N, W and J
                // builders see this row's values. The carteira result is dereferenced directly.
                _dadosTituloPagarRemessa = ObterParcelas(financeiroDdaRemessa);
                _ocorrencias = _repositorioFinanceiro.ObterCarteira(financeiroDdaRemessa.CodigoCarteira).DescricaoCodigosOcorrenciasDda;
                // Forms 01, 03, 10 and 41 write segments A and B. The four code lists are
                // disjoint, so each row writes at most one pair, and a form outside all lists
                // writes nothing.
                var compravativePagamento = new List<string> { "01", "03", "10", "41" };
                if (compravativePagamento.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    segmentos.Append(GerarSegmentoAB(financeiroDdaRemessa));
                }

                // Form 11 writes O followed by W.
                var convenio = new List<string> { "11" };
                if (convenio.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    segmentos.Append(GerarSegmentoOW(financeiroDdaRemessa));
                }

                // Forms 16, 17 and 18 write N followed by W; the N layout depends on the company
                // tax code.
                var faturaTituloBancario = new List<string> { "16", "17", "18" };
                if (faturaTituloBancario.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    segmentos.Append(GerarSegmentoNW(financeiroDdaRemessa));
                }

                // Forms 30, 31 and the empty string write J and J52. A null form doesn't equal ""
                // and is skipped.
                var tributos = new List<string> { "30", "31", "" };

                if (tributos.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    segmentos.Append(GerarSegmentoJJ52(financeiroDdaRemessa));
                }

                // Only an installment written here counts in the batch trailer's total.
                if (_contadorSegmentos != segmentosAntes)
                    _remessasEscritas.Add(financeiroDdaRemessa);
            }
            return segmentos.ToString();
        }

        /// <summary>
        /// Metodo que gera os segmentos AB
        /// </summary>
        /// <returns></returns>
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentosAB = new StringBuilder();

            // Each pair builder increments the counter before building each segment: the batch's
            // first segment gets 1, its partner 2, and the next row's pair 3 and 4.
            _contadorSegmentos++;
            segmentosAB.Append(PopularSegmentoA(financeiroDdaRemessa).Gerar());
            segmentosAB.AppendLine();

            _contadorSegmentos++;
            segmentosAB.Append(PopularSegmentoB(financeiroDdaRemessa).Gerar());
            segmentosAB.AppendLine();

            return segmentosAB.ToString();
        }

        private string GerarSegmentoOW(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentosOW = new StringBuilder();

            // O and W here; W reads the same current parcel that the N and W pair uses.
            _contadorSegmentos++;
            segmentosOW.Append(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            segmentosOW.AppendLine();

            _contadorSegmentos++;
            segmentosOW.Append(PopularSegmentoW(financeiroDdaRemessa).Gerar());
            segmentosOW.AppendLine();

            return segmentosOW.ToString();
        }

        private string GerarSegmentoNW(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentos = new StringBuilder();

            // PopularSegmentoN already returns text. When the tax code is not 1, 2 or 3 it returns
            // "", and this builder still counts it and appends an empty line.
            _contadorSegmentos++;
            segmentos.Append(PopularSegmentoN(financeiroDdaRemessa));
            segmentos.AppendLine();

            _contadorSegmentos++;
            segmentos.Append(PopularSegmentoW(financeiroDdaRemessa).Gerar());
            segmentos.AppendLine();

            return segmentos.ToString();
        }

        private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentosJJ = new StringBuilder();

            _contadorSegmentos++;
            segmentosJJ.Append(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            segmentosJJ.AppendLine();

            _contadorSegmentos++;
            segmentosJJ.Append(PopularSegmentoJ52(financeiroDdaRemessa).Gerar());
            segmentosJJ.AppendLine();

            return segmentosJJ.ToString();
        }

        /// <summary>
        /// The favored bank comes from a lookup by entry code, and agency and account come from the
        /// supplier fields. The payment date falls back to the due date when DataPagamento is
        /// DateTime.MinValue, and the short date is cut to digits, so a dd/MM/yyyy culture gives
        /// ddMMyyyy. ComplementoTpoServico is "03" only for form "03", since this builder is
        /// reached only for 01, 03, 10 and 41.
        /// </summary>
        public SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoA = new SegmentoA
            {
                NumeroRegistro = _contadorSegmentos,
                TipoMovimento = "0",
                CodigoInstrucaoMovimento = "00",
                CodigoCamaraCentralizadora = 18,
                CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0",
                CodigoDigitoAgencia = remessa.DigitoVerificadorAgencia ?? "0",
                NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0",
                NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0",
                NumeroDigitoContaAgenciaConta = new string(' ', 1),
                NomeFavorecido = remessa.NomeFornecedor ?? new string(' ', 1),
                SeuNumero = remessa.Codigo.ToString(),
                DataPagamento = remessa.DataPagamento != DateTime.MinValue ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                QuantidadeMoeda = "0",
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NossoNumero = new string(' ', 1),
                Informacoes2 = new string(' ', 1),
                ComplementoTpoServico = remessa.DescricaoFormaPagamentoDda.Contains("03") ? "03" : " ",
                CodigoFinalidadeTed = 5,
                CodigoFinalidadeComplementar = new string(' ', 1),
                Aviso = "0",
            };

            return segmentoA;
        }

        /// <summary>
        /// Carries the company's own inscription and address, not the supplier's. Cep takes the
        /// first five digits and ComplementoCep the last three, so "12345-678" gives "12345" and
        /// "678"; with fewer than five digits, Substring throws. A non-numeric address number
        /// becomes 0.
        /// </summary>
        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoB = new SegmentoB
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                Logradouro = remessa.EnderecoEmpresa,
                Numero = ObterNumeroEndereco(remessa.NumeroEmpresa),
                Complemento = remessa.ComplementoEmpresa,
                Bairro = remessa.BairroEmpresa,
                Cidade = remessa.CidadeEmpresa,
                Cep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(0, 5),
                ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Length - 3),
                Estado = remessa.UfEmpresa,
                CodigoDocumento = remessa.NumeroDocumento.ToString()
            };

            return segmentoB;
        }

        /// <summary>
        /// Uses the trimmed CodigoBarras when present. Only when it is null is the typed line
        /// reduced to digits and reordered by FormatarLinhaDigitavel. The document number is the
        /// parcel code found by entry and parcel number (null when there is none). The occurrence
        /// codes belong to the current row's carteira.
        /// </summary>
        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJ = new SegmentoJ()
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel.Trim())),
                NomeBeneficiario = remessa.NomeFornecedor,
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()) ?? "0",
                DataPagamento = remessa.DataPagamento != DateTime.MinValue ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela),
                CodigoOcorrencia = _ocorrencias
            };
            return segmentoJ;
        }

        /// <summary>
        /// Payer is the company and beneficiary the supplier, each typed 1 or 2 by the length of
        /// its unformatted CPF/CNPJ.
        /// </summary>
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJ = new SegmentoJ52
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                PagadorInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                PagadorInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                PagadorNome = remessa.NomeEmpresa,
                BeneficiarioInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                BeneficiarioInscricaoNumero = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                BeneficiarioNome = remessa.NomeFornecedor
            };
            return segmentoJ;
        }

        /// <summary>
        /// Picks the N layout from the tax code read in the constructor: 3 gives the simplified
        /// variant, 1 or 2 the normal one, and any other value an empty string.
        /// </summary>
        private string PopularSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            if (_tipoDarf == 3)
            {
                return PopularSegmentoNDarfSimples(financeiroDdaRemessa).Gerar();
            }

            if (_tipoDarf == 2 || _tipoDarf == 1)
            {
                return PopularSegmentoNDarfNormal(financeiroDdaRemessa).Gerar();
            }
            return "";
        }

        /// <summary>
        /// COMO APLICAR E MONTAR SEGMENTO N
        /// Segmento N Darf Simples(CGTS)
        /// Tipo de tributo nacional: Identificador = 04
        /// Microempreendedor Individual: Identificador = 20
        /// Gerar no Char de posição(115, 116) os dados do tributo.
        /// </summary>
        /// <param name="remessa"></param>
        /// <returns></returns>
        private SegmentoN PopularSegmentoNDarfNormal(DadosFinanceiroDdaRemessa remessa)
        {
            // Normal variant with identifier "16". Revenue code and reference come from the
            // current parcel, falling back to "0". The assessment period is the digits of the
            // issue date, and title and payment values are digit strings.
            var segmentoN = new SegmentoNDarfNormal
            {
                SequencialRegistroLote = _contadorSegmentos,
                NomeEmpresa = remessa.NomeEmpresa ?? " ",
                // "Se não houver pagamento os campos das posicoes 58 a 65 para segmento N, Nao Preencher".
                DataPagamento = remessa.DataPagamento != DateTime.MinValue ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                SeuNumero = remessa.Codigo.ToString(),
                CodigoReceitaTributo = _dadosTituloPagarRemessa.DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroCpfCnpjEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoIdentificacaoTributo = "16",
                PeriodoApuracao = ObterSomenteNumeros(remessa.DataEmissao.ToShortDateString()),
                NumeroReferenciaTributo = _dadosTituloPagarRemessa.CodigoReferencia ?? "0",
                ValorNominalTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()) ?? "0",
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString())
            };
            return segmentoN;
        }

        private SegmentoN PopularSegmentoNDarfSimples(DadosFinanceiroDdaRemessa remessa)
        {
            // Simplified variant with identifier "18". Gross revenue and accumulated percentage
            // are fixed at "0", and the principal repeats the parcel value digits.
            var segmentoN = new SegmentoNDarfSimples
            {
                SequencialRegistroLote = _contadorSegmentos,
                NomeEmpresa = remessa.NomeEmpresa ?? " ",
                // "Se não houver pagamento os campos das posicoes 58 a 65 para segmento N, Nao Preencher".
                DataPagamento = remessa.DataPagamento != DateTime.MinValue ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                SeuNumero = remessa.Codigo.ToString(),
                TipoIdentificacaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroCpfCnpjEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoIdentificacaoTributo = "18",
                PeriodoApuracao = ObterSomenteNumeros(remessa.DataEmissao.ToShortDateString()),
                ValorReceitaBruta = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? ""
            };
            return segmentoN;
        }

        /// <summary>
        /// Segmento O orientações Bradesco.
        /// Segmento O
        /// Tipo de servico = 22
        /// Forma lancamento = 30
        /// Inscrição do tributo é notificado no código de barras.
        /// Data vencimento, Valor Titulo, Códigos ocorrencias, SeuNumero e Nosso número, Divida ativa, Nome recolhimento, Inscricao número, sera preenchido com brancos.
        /// </summary>
        /// <param name="remessa"></param>
        /// <returns></returns>
        private SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            // Barcode and concessionaire name are trimmed, falling back to a single space. The due
            // date uses the explicit ddMMyyyy pattern, and the payment date goes through
            // ObterDataPagamento.
            var segmentoO = new SegmentoO()
            {
                NumeroSegmentoRegistro = _contadorSegmentos,
                TipoMovimento = 0,
                CodigoInstrucaoMovimento = 0,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? new string(' ', 1),
                NomeConcessionaria = remessa.NomeFornecedor?.Trim() ?? new string(' ', 1),
                DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                DataPagamento = ObterDataPagamento(remessa),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1)
            };
            return segmentoO;
        }

        /// <summary>
        /// Segmento W orientações Bradesco.
        /// CodigoReceita tributo = Código de Receita - Tabela Código de Receita;
        /// Tipo identificação contribuinte - Inscricão 1 CPF 2 CNPJ
        /// Identificador FGTS/Referência O identificador FGTS NÃO deve ser utilizado para o pagamento de guias que possuam código de Receita Tributo igual a 1103 (Receita Bruta exportação, Simples Nacional).
        /// </summary>
        /// <param name="remessa"></param>
        /// <returns></returns>
        private SegmentoW PopularSegmentoW(DadosFinanceiroDdaRemessa remessa)
        {
            // Written after both O and N, always from the current row's parcel. A missing revenue
            // code becomes six spaces, and other missing parcel fields become empty strings.
            var segmentoW = new SegmentoW
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                CodigoReceitaTributo = _dadosTituloPagarRemessa.DescricaoCodigoReceita ?? new string(' ', 6),
                TipoIdentificacaoContribuinte = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                IdentificadorFgts = _dadosTituloPagarRemessa.CodigoReferencia ?? "",
                LacreConectividadeSocial = _dadosTituloPagarRemessa.CodigoLacreConectividade ?? "",
                DigitoLacreConectividade = _dadosTituloPagarRemessa.CodigoLacreConectividadeDV ?? ""
            };
            return segmentoW;
        }

        private string ObterSomenteNumeros(string linha)
        {
            // Same digit filter as RemoverCaracteresAlfanumericos, but null passes through as null
            // instead of reaching Regex, so callers can apply a default with ??.
            return linha != null ? Regex.Replace(linha, "[^0-9]", "") : null;
        }

        private string ObterDataPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            // DateTime.ToString never yields an empty string, so the threshold comparison decides.
            // A payment date on or before the parsed threshold, DateTime.MinValue included, falls
            // back to the due date, and both are formatted ddMMyyyy.
            return string.IsNullOrEmpty(remessa.DataPagamento.ToString()) || remessa.DataPagamento <= Convert.ToDateTime("01/01/1900") ? remessa.DataVencimento.ToString("ddMMyyyy") : remessa.DataPagamento.ToString("ddMMyyyy");
        }

        /// <summary>
        /// Retornar campo DescriçãoCodigoReceita.
        /// </summary>
        /// <param name="remessa"></param>
        /// <returns></returns>
        private TituloPagarParcela ObterParcelas(DadosFinanceiroDdaRemessa remessa)
        {
            // First parcel of the entry, or null when it has none; no ordering is applied when
            // there are several.
            return _contexto.TitulosPagarParcelas
                .Where(parcelas => parcelas.CodigoLancamento == remessa.CodigoLancamento)
                .FirstOrDefault();
        }

        /// <summary>
        /// Rebuilds a 44-digit barcode from a 47-digit typed line. It takes the 4 bank and currency
        /// digits, then 15 digits from index 32, then the free-field pieces at 4-8, 10-19 and
        /// 21-30, skipping the field check digits at 9, 20 and 31: 4+15+5+10+10 gives 44. A
        /// 44-character input takes only 12 digits from index 32, giving 41, so PadLeft adds three
        /// leading zeros.
        /// </summary>
        private string FormatarLinhaDigitavel(string linhaDigitavel)
        {
            var builder = new StringBuilder();
            builder.Append(linhaDigitavel.Substring(0, 4));
            builder.Append(linhaDigitavel.Length == 44 ? linhaDigitavel.Substring(32, 12) : linhaDigitavel.Substring(32, 15));
            builder.Append(linhaDigitavel.Substring(4, 5));
            builder.Append(linhaDigitavel.Substring(10, 10));
            builder.Append(linhaDigitavel.Substring(21, 10));
            return builder.ToString().PadLeft(44, '0');
        }

        private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
        {
            // Joins entries to their parcels on the entry code and returns, as text, the code of
            // the parcel with the given number, or null when none matches.
            return (from lancamento in _contexto.TituloPagar
                    from parcela in _contexto.TitulosPagarParcelas
                    where parcela.CodigoLancamento == lancamento.Codigo
                    where lancamento.Codigo == codigoLancamento && parcela.Numero == numeroParcela
                    select parcela.Codigo.ToString()).FirstOrDefault();
        }

        protected string RemoverLetras(string texto)
        {
            // Same digit-only split and join as RemoverCaracteresAlfanumericos, applied to short
            // date strings; it throws on null.
            return String.Join("", Regex.Split(texto, "[^\\d]"));
        }

        /// <summary>
        /// Metodo que gera o retorno do arquivo
        /// </summary>
        /// <returns></returns>
        public StringBuilder GerarDda()
        {
            // The order is required: GerarSegmentos fills the counter, the written rows and the
            // occurrence codes that both trailers read. The headers read the first row, so at
            // least one row must have been loaded. The counter and written list are never reset,
            // so a second call on the same instance adds to the first call's totals.
            var linhaDda = new StringBuilder();

            linhaDda.AppendLine(GerarHeaderArquivo(_dadosRemessa.FirstOrDefault()).Gerar());
            linhaDda.AppendLine(GerarHeaderLote(_dadosRemessa.FirstOrDefault()).Gerar());
            linhaDda.Append(GerarSegmentos());
            linhaDda.AppendLine(GerarTrailerLote().Gerar());
            linhaDda.AppendLine(GerarTrailerArquivo().Gerar());

            return linhaDda;
        }
    }
}
