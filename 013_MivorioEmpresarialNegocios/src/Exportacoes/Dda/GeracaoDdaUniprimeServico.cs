/*
 * Builds a fixed-layout remittance text file from the payment records whose launch code is in a
 * given list. The constructor loads those records; GerarDda then writes the file header and batch
 * header from the first record, the detail segments for every record, and then the batch and file
 * trailers. While segments are written, they raise the shared segment counter and the running
 * value total, and the trailers read both afterwards, so the trailers must come last. Each record
 * that produced at least one segment is marked through the financial repository, and the counters
 * are never reset between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaUniprimeServico
    {

        private readonly BancoContextoBase _contexto;
        private int _contadorRegistroArquivo;
        /// <summary>
        /// Remittance rows loaded once in the constructor; every header, segment and trailer is
        /// built from this list.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        /// <summary>
        /// Running count of detail segments written so far. It numbers each segment and feeds both
        /// trailers.
        /// </summary>
        private int _contadorSegmentos;
        /// <summary>
        /// Sum of ValorParcela for records that produced segments. It is added once per record,
        /// even when that record writes two segments.
        /// </summary>
        private decimal _somadorValorParcela;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private TituloPagarParcela _dadosTituloPagarRemessa;
        private readonly int _tipoDarf;

        /// <summary>
        /// The context must be assigned before BuscarRemessas runs, because the query reads it.
        /// </summary>
        public GeracaoDdaUniprimeServico(IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _tipoDarf = new EmpresaRepositorio(repositorio).BuscarCodigoTributacao(codigoEmpresa);
        }

        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
        {
            // The query keeps rows whose CodigoLancamento appears in parametros. An empty list
            // yields no rows, and GerarDda would then pass null to the header builders.
            return _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.CodigoLancamento)).ToList();
        }

        private HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa _dadosDda)
        {
            // Built only from the first remittance row, so company and account data must be the
            // same across rows. A null row throws on the first property access.
            var headerArquivo = new HeaderArquivo
            {
                NumeroRegistro = 0,
                TipoInscricaoEmpresa = "2",
                NumeroInscricaoEmpresa = _dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoConvenioBanco = _dadosDda.NumeroConvenioDda ?? " ",
                CodigoAgenciaMantenedoraConta = (_dadosDda.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString(),
                NumeroDigitoVerificadorAgencia = _dadosDda.NumeroAgenciaDigitoVerificadorEmpresa ?? "0",
                NumeroContaCorrente = _dadosDda.NumeroContaCorrenteEmpresa ?? "0",
                NumeroDigitoVerificadorConta = _dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0",
                NomeEmpresa = (_dadosDda.NomeEmpresa ?? " ").RemoverAcentos(new[] { '-', ':' }),
                NomeBanco = "UNIPRIME",
                DataGeracao = DateTime.Now.ToString("ddMMyyyy"),
                HoraGeracao = DateTime.Now.ToString("HHmmss"),
                Sequencial = "1",
                Densidade = ""
            };

            return headerArquivo;
        }

        /// <summary>
        /// 4 covers the file header, batch header, batch trailer and file trailer around the
        /// segments. For example, 3 segments give 7.
        /// </summary>
        private TrailerArquivo GerarTrailerArquivo()
        {
            return new TrailerArquivo
            {
                QuantidadeLotes = 1,
                QuantidadeRegistroArquivo = _contadorSegmentos + 4,
                QuantidadeContas = 0
            };
        }

        /// <summary>
        /// Maps the payment code to a service type: "30" or "31" give 3, "11", "16", "17" or "18"
        /// give 22, and any other code keeps 20. The two lists share no code, so at most one
        /// override applies.
        /// </summary>
        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            int tipoServico = 20;

            if (new List<string>() { "30", "31"}.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                tipoServico = 3;

            if (new List<string> { "11", "16", "17", "18" }.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                tipoServico = 22;

            return tipoServico;
        }

        private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            var headerLote = new HeaderLote
            {
                LoteServico = 1,
                TipoServico = ObterTipoServico(remessa),
                FormaLancamento = !string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ? int.Parse(remessa.DescricaoFormaPagamentoDda) : 0,
                TipoInscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                NumeroInscricaoEmpresa = string.Join("", remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()),
                CodigoConvenioBanco = remessa.NumeroConvenioDda ?? "0",
                NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0",
                DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0",
                NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0",
                DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0",
                NomeEmpresa = (remessa.NomeEmpresa ?? new string(' ', 1)).RemoverAcentos(new[] { '-', ':' }),
                Mensagem = " ",
                Logradouro = (remessa.EnderecoEmpresa ?? new string(' ', 1)).RemoverAcentos(new[] { '-', ':' }),
                Numero = remessa.NumeroEmpresa ?? "0",
                Complemento = (remessa.ComplementoEmpresa ?? new string(' ', 1)).RemoverAcentos(new[] { '-', ':' }),
                Cidade = (remessa.CidadeEmpresa ?? new string(' ', 1)).RemoverAcentos(new[] { '-', ':' }),
                CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa),
                ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5,3),
                Estado = remessa.UfEmpresa ?? new string(' ', 1),
                IndicativoFormaPagamentoServico = ObterFormaPagamento(remessa),
                VersaoLayout = ObterVersaoLayout(remessa),
            };

            return headerLote;
        }

        /// <summary>
        /// "01", "03", "10" and "41" give 46, while "30", "31" and the empty string give 40. A null
        /// code matches neither list and gives 0.
        /// </summary>
        private int ObterVersaoLayout(DadosFinanceiroDdaRemessa remessa)
        {
            if (new List<string>() { "01", "03", "10", "41" }.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                return 46;

            if (new List<string>() { "30", "31", "" }.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                return 40;
            return 0;
        }

        /// <summary>
        /// Codes that lead to a J segment get two spaces; every other code gets "1".
        /// </summary>
        private string ObterFormaPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            string formaPagamento = "1";
            if (new List<string>() { "30", "31", "" }.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                formaPagamento = new string(' ', 2);
            return formaPagamento;
        }

        /// <summary>
        /// Despite the name, this removes every non-digit character and keeps only digits, so
        /// "12345-678" becomes "12345678". Regex.Split throws on a null input.
        /// </summary>
        private string RemoverCaracteresAlfanumericos(string texto)
        {
            return string.Join("", Regex.Split(texto, "[^\\d]"));
        }

        /// <summary>
        /// Decides the type from the length of the unformatted number: 11 characters or fewer give
        /// "1", and longer gives "2". For example, an 11-digit number gives "1" and a 14-digit one
        /// gives "2".
        /// </summary>
        private string ObterTipoIncricao(string texto)
        {
            if (texto.Length <= 11)
                return "1";
            else
                return "2";
        }

        /// <summary>
        /// 2 adds the batch header and batch trailer to the segment count. The value keeps only the
        /// decimal's digits, so 100.00 + 50.50 = 150.50 becomes "15050". A different scale changes
        /// the string: 150.5m gives "1505".
        /// </summary>
        private TrailerLote GerarTrailerLote()
        {
            return new TrailerLote
            {
                LoteServico = 1,
                QuantidadeRegitrosLote = _contadorSegmentos + 2,
                ValorChequesLote = ObterSomenteNumeros(_somadorValorParcela.ToString()) ?? "0"
            };
        }

        private string GerarSegmentos()
        {
            var sb = new StringBuilder();
            // Segment numbering and totals depend on the order of records in this loop, because
            // each segment reads the counter after it is incremented.
            foreach (var financeiroDdaRemessa in _dadosRemessa)
            {
                _dadosTituloPagarRemessa = ObterParcelas(financeiroDdaRemessa);
                // Snapshot of the counter, compared after both branches to see whether this record
                // wrote anything.
                var segmentosAntes = _contadorSegmentos;

                // These codes must match the cases handled in GerarSegmentoAB. A code listed here
                // but absent there, such as "10", writes nothing, adds nothing to the totals, and
                // the installment is left unmarked.
                if (new List<string>() { "01", "03", "10", "41" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                    sb.Append(GerarSegmentoAB(financeiroDdaRemessa));

                if (new List<string>() { "30", "31", ""}.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                    sb.Append(GerarSegmentoJ(financeiroDdaRemessa));

                // The installment is flagged as sent only when a segment was written for it.
                if (_contadorSegmentos != segmentosAntes)
                    _repositorioFinanceiro.AtualizarParcelaGerouDda(financeiroDdaRemessa.Codigo);
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// "01" writes only an A segment, while "03" and "41" write an A segment followed by a B
        /// segment. The counter is incremented before each one, so with the counter at 2, code "03"
        /// numbers A as 3 and B as 4.
        /// </summary>
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();
            switch (financeiroDdaRemessa.DescricaoFormaPagamentoDda)
            {
                case "01":
                {
                    _contadorSegmentos++;
                    _somadorValorParcela = _somadorValorParcela + financeiroDdaRemessa.ValorParcela;
                    sb.Append(PopularSegmentoA(financeiroDdaRemessa).Gerar());
                    sb.AppendLine();
                    break;
                }
                case "03":
                case "41":
                {
                    _contadorSegmentos++;
                    // The value is added only once here, before segment A, so the B segment does
                    // not double the batch total.
                    _somadorValorParcela = _somadorValorParcela + financeiroDdaRemessa.ValorParcela;
                    sb.Append(PopularSegmentoA(financeiroDdaRemessa).Gerar());
                    sb.AppendLine();
                    _contadorSegmentos++;
                    sb.Append(PopularSegmentoB(financeiroDdaRemessa).Gerar());
                    sb.AppendLine();
                    break;
                }
            }
            return sb.ToString();
        }

        private string GerarSegmentoJ(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var sb = new StringBuilder();
            // Incremented before the J segment is built, so PopularSegmentoJ reads this record's
            // own sequence number.
            _contadorSegmentos++;
            _somadorValorParcela = _somadorValorParcela + financeiroDdaRemessa.ValorParcela;
            sb.Append(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// NumeroRegistro reads the counter already incremented by the caller. Filler1,
        /// ComplementoTpoServico and CodigoFinalidadeTed are chosen with Contains on the code: "03"
        /// and "41" get fixed values, and "01" falls through to blanks.
        /// </summary>
        public SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoA = new SegmentoA
            {
                NumeroRegistro = _contadorSegmentos,
                CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                Filler1 = remessa.DescricaoFormaPagamentoDda.Contains("03") ? "700" :
                          remessa.DescricaoFormaPagamentoDda.Contains("41") ? "018" :
                          " ",
                CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0",
                CodigoDigitoAgencia = remessa.DigitoVerificadorAgencia ?? "0",
                NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0",
                NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0",
                NomeFavorecido = (remessa.NomeFornecedor ?? new string(' ', 1)).RemoverAcentos(new[] { '-', ':' }),
                SeuNumero = remessa.Codigo.ToString(),
                DataPagamento = RemoverLetras((remessa.DataPagamento == default(DateTime)
                                                            ? remessa.DataVencimento
                                                            : remessa.DataPagamento)
                                                            .ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NossoNumero = new string(' ', 1),
                Informacoes1 = new string(' ', 1),
                ComplementoTpoServico = remessa.DescricaoFormaPagamentoDda.Contains("03") ? "07" : " ",
                CodigoFinalidadeTed = remessa.DescricaoFormaPagamentoDda.Contains("41") ? "00005" : " ",
                ComplementoFinalidadePagamento = " ",
            };

            return segmentoA;
        }

        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            // An empty number, or one without digits, leaves numeroEmpresa at 0 because TryParse
            // fails.
            int numeroEmpresa;
            int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroEmpresa ?? string.Empty), out numeroEmpresa);
            var segmentoB = new SegmentoB
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                Vencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                NumeroInscricao = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                Logradouro = remessa.EnderecoEmpresa.RemoverAcentos(new[] { '-', ':' }),
                Numero = numeroEmpresa,
                Complemento = remessa.ComplementoEmpresa.RemoverAcentos(new[] { '-', ':' }),
                Bairro = remessa.BairroEmpresa.RemoverAcentos(new[] { '-', ':' }),
                Cidade = remessa.CidadeEmpresa.RemoverAcentos(new[] { '-', ':' }),
                Cep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(0, 5),
                ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(
                                                               RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Length - 3),
                Estado = remessa.UfEmpresa,
                CodigoDocumento = (remessa.NumeroCpfCnpjFornecedor)
                                                .ToString()
                                                .RemoverFormatacaoCnpjCpf()
            };

            return segmentoB;
        }

        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJ = new SegmentoJ
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                CodigoBarras = remessa.CodigoBarras != null ? remessa.CodigoBarras.Trim() : FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel.Trim())),
                NomeBeneficiario = remessa.NomeFornecedor.RemoverAcentos(new[] { '-', ':' }),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()) ?? "0",
                DataPagamento = RemoverLetras((remessa.DataPagamento == default(DateTime) ? remessa.DataVencimento : remessa.DataPagamento).ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela)
            };

            return segmentoJ;
        }

        /// <summary>
        /// Reorders a digits-only line by skipping the digits at indexes 9, 20 and 31. A 47-digit
        /// input gives 4 + 15 + 5 + 10 + 10 = 44 characters. A 44-digit input takes 12 digits from
        /// index 32, giving 41 characters that are left-padded with zeros to 44. Any other length
        /// below 47 makes Substring throw.
        /// </summary>
        private string FormatarLinhaDigitavel(string linhaDigitavel)
        {
            var linha = new StringBuilder();
            var primeiroCampo = linhaDigitavel.Substring(0, 4);
            var terceiroCampoDoBoleto = linhaDigitavel.Substring(4, 5);
            var quartoCampoDoBoleto = linhaDigitavel.Substring(10, 10);
            var quintoCampoDoBoleto = linhaDigitavel.Substring(21, 10);
            var ultimaParte = linhaDigitavel.Length == 44 ? linhaDigitavel.Substring(32, 12) : linhaDigitavel.Substring(32, 15);

            linha.Append(primeiroCampo);
            // The tail taken from index 32 goes right after the first four digits, ahead of the
            // three middle blocks.
            linha.Append(ultimaParte);
            linha.Append(terceiroCampoDoBoleto);
            linha.Append(quartoCampoDoBoleto);
            linha.Append(quintoCampoDoBoleto);
           
            return linha.ToString().PadLeft(44, '0');
        }

        private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
        {
            // Joins each launch to its installments and returns the first matching installment
            // code as a string, or null when nothing matches.
            return (from lancamento in _contexto.TituloPagar
                    from parcela in _contexto.TitulosPagarParcelas
                                       .Where(x => x.CodigoLancamento == lancamento.Codigo)
                    where lancamento.Codigo == codigoLancamento 
                       && parcela.Numero == numeroParcela
                    select parcela.Codigo.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Same digit-only filtering as RemoverCaracteresAlfanumericos. It is used on the short
        /// date text.
        /// </summary>
        protected string RemoverLetras(string texto)
        {
            return string.Join("", Regex.Split(texto, "[^\\d]"));
        }

        /// <summary>
        /// Unlike the split-based helpers, this returns null instead of throwing on null input,
        /// which is why callers add ?? "0".
        /// </summary>
        private string ObterSomenteNumeros(string linha)
        {
            if (linha != null) return Regex.Replace(linha, @"[^0-9]", "");
            return null;
        }

        private TituloPagarParcela ObterParcelas(DadosFinanceiroDdaRemessa remessa)
        {
            // Returns the first installment of the launch regardless of installment number, or
            // null when the launch has none.
            return _contexto.TitulosPagarParcelas.Where(parcelas => parcelas.CodigoLancamento == remessa.CodigoLancamento).FirstOrDefault();
        }

        public StringBuilder GerarDda()
        {
            var arquivo = new StringBuilder();
            // Both headers use the first record only. The header lote's service type, layout
            // version and payment form therefore follow that record's code, even when other
            // records have different codes.
            arquivo.AppendLine(GerarHeaderArquivo(_dadosRemessa.FirstOrDefault()).Gerar());
            arquivo.AppendLine(GerarHeaderLote(_dadosRemessa.FirstOrDefault()).Gerar());
            // Segments must be generated before the trailers, because GerarSegmentos fills the
            // counter and the value total that the trailers read. It also marks installments in
            // the repository as it goes.
            arquivo.Append(GerarSegmentos());
            arquivo.AppendLine(GerarTrailerLote().Gerar());
            arquivo.AppendLine(GerarTrailerArquivo().Gerar());
            return arquivo;
        }
    }
}
