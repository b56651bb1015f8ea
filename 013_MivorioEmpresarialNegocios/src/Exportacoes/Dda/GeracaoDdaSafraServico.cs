/*
 * Turns the DDA remittance records picked in the constructor into one Safra remittance text made
 * of a file header, a single batch header, detail segments, a batch trailer and a file trailer.
 * GerarDda drives that order. GerarSegmentos walks the records, picks a segment pair from each
 * record's payment form code, and bumps the shared _contadorSegmentos. That counter numbers the
 * segments and later sizes both trailers, while _remessasEscritas collects the records actually
 * written so the batch total covers them. Both headers read only the first record, and after
 * assembly the batch header's layout version is rewritten from the first detail line's segment
 * letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Arquivo;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Lote;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos;
using Mivorio.GeradorArquivoTexto;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaSafraServico
    {
        #region Atributos e Construtor
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Records matched by code in the constructor; GerarDda reads header data from the first of
        /// them and GerarSegmentos iterates all of them in query order.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        /// <summary>
        /// Running count of detail segments; each Gerar* method increments it before populating, so
        /// it is also the 1-based sequence number of the segment being built. It is never reset, so
        /// a second GerarDda on the same instance would continue from the earlier totals.
        /// </summary>
        private int _contadorSegmentos;
        /// <summary>
        /// Holds only records that produced segments, so a record whose payment form matches no
        /// branch is left out of the batch trailer's sum.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _remessasEscritas = new List<DadosFinanceiroDdaRemessa>();

        private bool _pagamentoViaPix;

        public GeracaoDdaSafraServico(IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
        {
            // The context is assigned first because BuscarRemessas, called next, queries through
            // it.
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
        }
        #endregion
        #region Métodos Privados
        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
        {
            // Duplicate codes in parametros do not duplicate records, and codes with no match are
            // simply absent; no ordering is applied.
            return _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.Codigo)).ToList();
        }
        private Entities.Exportacoes.Dda.Safra.Arquivo.HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa _dadosDda)
        {
            var header = new Entities.Exportacoes.Dda.Safra.Arquivo.HeaderArquivo();
            header.NumeroRegistro = 0;
            // Inscription type is fixed to "2" here, while the batch header derives it from the
            // digit count.
            header.TipoInscricaoEmpresa = "2";
            header.NumeroInscricaoEmpresa = string.Concat(_dadosDda.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
            header.CodigoConvenioBanco = _dadosDda.NumeroConvenioDda ?? new string(' ', 1);
            // Agency left-padded with zeros to five characters, so "123" becomes "00123" and a
            // null agency "00000".
            header.CodigoAgenciaMantenedoraConta = (_dadosDda.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString();
            header.NumeroDigitoVerificadorAgencia = _dadosDda.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            header.NumeroContaCorrente = _dadosDda.NumeroContaCorrenteEmpresa ?? "0";
            header.NumeroDigitoVerificadorConta = _dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            header.NomeEmpresa = (_dadosDda.NomeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            header.NomeBanco = "SAFRA";
            // Date and time come from two separate clock reads, formatted ddMMyyyy and HHmmss.
            header.DataGeracao = DateTime.Now.ToString("ddMMyyyy");
            header.HoraGeracao = DateTime.Now.ToString("HHmmss");
            header.Sequencial = "1";
            header.Densidade = "01600";

            return header;
        }
        private Entities.Exportacoes.Dda.Safra.Arquivo.TrailerArquivo GerarTrailerArquivo()
        {
            // Adds the four control records (file header, batch header, batch trailer, file
            // trailer) to the detail count; two payables written as A/B pairs give 4 + 4 = 8.
            var trailer = new Entities.Exportacoes.Dda.Safra.Arquivo.TrailerArquivo()
            {
                QuantidadeLotes = 1,
                QuantidadeRegistroArquivo = _contadorSegmentos + 4,
                QuantidadeContas = 0,
            };

            return trailer;
        }
        private Entities.Exportacoes.Dda.Safra.Lote.HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            var header = new Entities.Exportacoes.Dda.Safra.Lote.HeaderLote();
            header.LoteServico = 1;
            header.TipoServico = ObterTipoServico(remessa);
            // int.Parse needs a numeric form code: "01" gives 1, blank gives 0, and non-digit text
            // throws.
            header.FormaLancamento = !string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ? int.Parse(remessa.DescricaoFormaPagamentoDda) : 0;
            // ObterTipoIncricao returns "1" for up to 11 digits and "2" beyond.
            header.TipoInscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
            header.NumeroInscricaoEmpresa = string.Concat(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
            header.CodigoConvenioBanco = remessa.NumeroConvenioDda ?? "0";
            header.NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0";
            header.DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            header.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            header.DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            header.NomeEmpresa = (remessa.NomeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            header.Mensagem = " ";
            header.Logradouro = (remessa.EnderecoEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            header.Numero = remessa.NumeroEmpresa ?? "0";
            header.Complemento = (remessa.ComplementoEmpresa ?? new string(' ', 1)).RemoverAcentos();
            header.Cidade = (remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            // CEP keeps every digit, and the next line slices three digits from index 5, so at
            // least eight digits are needed; "12345-678" yields "12345678" and "678".
            header.CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa);
            header.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5, 3);
            header.Estado = remessa.UfEmpresa ?? new string(' ', 1);
            return header;
        }
        private Entities.Exportacoes.Dda.Safra.Lote.TrailerLote GerarTrailerLote(DadosFinanceiroDdaRemessa remessa)
        {
            // Batch record count is the detail segments plus batch header and trailer, so four
            // segments give 6. The sum covers only _remessasEscritas, so GerarSegmentos must run
            // first; its text keeps only digits, so 150.50 plus 49.50 gives 200.00 and "20000",
            // the digit count following the decimals' scale.
            var trailler = new Entities.Exportacoes.Dda.Safra.Lote.TrailerLote()
            {
                LoteServico = 1,
                QuantidadeRegitrosLote = _contadorSegmentos + 2,
                SomatoriaValores = ObterSomenteNumeros(ObterSomatoriaValorParcelas(_remessasEscritas).ToString()) ?? "0",
                SomatoriaQuantidadeMoedas = 0,
                NumeroAvisoDebito = 0,
            };

            return trailler;
        }
        private string GerarSegmentos()
        {
            var segmento = new StringBuilder();
            foreach (var remesssa in _dadosRemessa)
            {
                // Snapshot of the counter so the check after the branches can tell whether this
                // record wrote anything.
                var segmentosAntes = _contadorSegmentos;
                // Exact string equality, so "1" does not match "01"; forms 01, 03, 10, 41, 45 and
                // 47 get A+B, 30 and 31 get J+J52, and any other code writes nothing.
                if (new List<string> { "01", "03", "10", "41", "45", "47" }.Any(x => x == remesssa.DescricaoFormaPagamentoDda))
                {
                    segmento.Append(GerarSegmentoAB(remesssa));
                }
                if (new List<string> { "30", "31" }.Any(x => x == remesssa.DescricaoFormaPagamentoDda))
                {
                    segmento.Append(GerarSegmentoJJ52(remesssa));
                }
                // Only a payable written here counts in the batch trailer's total.
                if (_contadorSegmentos != segmentosAntes)
                    _remessasEscritas.Add(remesssa);
            }

            return segmento.ToString();
        }
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmento = new StringBuilder();
            // Each increment precedes its Popular call, so A takes the next sequence number and B
            // the one after: 1 and 2 for the first pair, 3 and 4 for a second. Each segment ends
            // with its own newline, which SubstituirVersaoLayout relies on when splitting.
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoA(financeiroDdaRemessa).Gerar());
            segmento.AppendLine();
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoB(financeiroDdaRemessa).Gerar());
            segmento.AppendLine();
            return segmento.ToString();
        }
        private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmento = new StringBuilder();
            // Same numbering as the A/B pair: J takes the next sequence number and J52 the
            // following one.
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            segmento.AppendLine();
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoJ52(financeiroDdaRemessa).Gerar());
            segmento.AppendLine();
            return segmento.ToString();
        }
        private string GerarSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmento = new StringBuilder();
            // N and its tax complement (N1 for form 17, N2 for 16, N3 for 18) go on the same line
            // and share one sequence number; other codes get N alone.
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoN(financeiroDdaRemessa).Gerar());
            switch (financeiroDdaRemessa.DescricaoFormaPagamentoDda)
            {
                case "17":
                    segmento.Append(PopularSegmentoN1(financeiroDdaRemessa).Gerar());
                    break;
                case "16":
                    segmento.Append(PopularSegmentoN2(financeiroDdaRemessa).Gerar());
                    break;
                case "18":
                    segmento.Append(PopularSegmentoN3(financeiroDdaRemessa).Gerar());
                    break;
            }
            segmento.AppendLine();
            return segmento.ToString();
        }
        private string GerarSegmentoO(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmento = new StringBuilder();
            // One line and one sequence number per payable.
            _contadorSegmentos++;
            segmento.Append(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            segmento.AppendLine();
            return segmento.ToString();
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            // Convert.ToInt32 needs a numeric form code; ValidaCodigoCamaraCentralizadora maps it
            // to the chamber.
            var segmentoA = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoA
            {
                NumeroRegistro = _contadorSegmentos,
                TipoMovimento = "0",
                CodigoInstrucaoMovimento = remessa.CodigoMovimento.ToString(),
                CodigoCamaraCentralizadora = ValidaCodigoCamaraCentralizadora(Convert.ToInt32(remessa.DescricaoFormaPagamentoDda)),
            };
            // Favoured bank number looked up by launch code, with "0" when the repository returns
            // null.
            segmentoA.CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0";
            segmentoA.CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0";
            segmentoA.CodigoDigitoAgencia = remessa.DigitoVerificadorAgencia ?? "0";
            segmentoA.NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0";
            segmentoA.NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0";
            segmentoA.NumeroDigitoContaAgenciaConta = new string(' ', 1);
            segmentoA.NomeFavorecido = remessa.NomeFornecedor.ToUpper() ?? new string(' ', 1);
            segmentoA.SeuNumero = remessa.Codigo.ToString();
            // An unset DataPagamento (default DateTime) falls back to the due date; both are the
            // culture's short date with non-digits stripped, giving ddMMyyyy digits under pt-BR.
            segmentoA.DataPagamento = remessa.DataPagamento != default(DateTime) ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()); ;
            segmentoA.QuantidadeMoeda = "0";
            // Decimal text with non-digits removed, so 1234.5 becomes "12345" and 1234.50 becomes
            // "123450"; the implied decimals follow the stored scale.
            segmentoA.ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0";
            segmentoA.NossoNumero = new string(' ', 1);
            segmentoA.Informacoes2 = new string(' ', 1);
            segmentoA.ComplementoTpoServico = new string(' ', 1);
            // Contains, not equality: of the A/B forms only "01" contains "01", so it gets empty
            // TED purpose fields and every other form gets "00005" and "CC".
            segmentoA.CodigoFinalidadeTed = remessa.DescricaoFormaPagamentoDda.Contains("01") ? "" : "00005";
            segmentoA.CodigoFinalidadeComplementar = remessa.DescricaoFormaPagamentoDda.Contains("01") ? "" : "CC";
            segmentoA.Aviso = "0";

            return segmentoA;
        }
        private int ValidaCodigoCamaraCentralizadora(int codigoFormaPagamento)
        {
            // Forms 3, 41, 43 and 45 map to chamber 18; anything else, such as 1 or 10, maps to 0.
            var listaParaCamaraFE = new List<int> { 3, 41, 43, 45 };

            if (listaParaCamaraFE.Contains(codigoFormaPagamento))
            {
                return 18;
            }
            else
            {
                return 0;
            }
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            // TipoInscricao parses the "1"/"2" from ObterTipoIncricao. Numero strips non-digits
            // before parsing, so "S/N" falls back to 0 and "12A" gives 12. Cep takes the first
            // five digits and ComplementoCep the last three, so "12345-678" gives "12345" and
            // "678"; fewer than five digits makes Substring throw.
            var segmentoB = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoB
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                NumeroInscricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                Logradouro = remessa.EnderecoFornecedor.ToUpper(),
                Numero = int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroFornecedor), out var numeroFornecedor) ? numeroFornecedor : 0,
                Complemento = remessa.ComplementoFornecedor ?? new string(' ', 1),
                Bairro = (remessa.DescricaoBairroFornecedor?.ToUpper() ?? new string(' ', 1)).RemoverAcentos(),
                Cidade = (remessa.CidadeFornecedor.ToUpper() ?? new string(' ', 1)).RemoverAcentos(),
                Cep = RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(0, 5),
                ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Length - 3),
                Estado = remessa.UfFornecedor.ToUpper(),
                Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                CodigoDocumento = remessa.NumeroDocumento.ToString(),
            };
            return segmentoB;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            // Barcode precedence: a trimmed CodigoBarras wins; otherwise the digitable line's
            // digits are rebuilt into barcode order; with neither, "0" passes through unchanged
            // because it is shorter than 44. NumeroDocumentoEmpresa is null when no parcel
            // matches.
            var segmentoJ = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoJ
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel?.Trim() ?? "0")),
                CodigoInstrucaoMovimento = remessa.CodigoMovimento,
                NomeBeneficiario = remessa.NomeFornecedor.ToUpper(),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorTitulo = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                DataPagamento = remessa.DataPagamento != default(DateTime) ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela)
            };
            return segmentoJ;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            // The paying company fills the first pagador group and the supplier the beneficiary;
            // the second pagador group repeats the company data, and the movement code is fixed at
            // "01".
            var segmentoJ = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoJ52
            {
                NumeroSequencialRegistroLote = _contadorSegmentos,
                PagadorInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                PagadorInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                PagadorNome = remessa.NomeEmpresa.ToUpper(),
                BeneficiarioInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                BeneficiarioInscricaoNumero = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                BeneficiarioNome = remessa.NomeFornecedor.ToUpper(),
                CodigoMovimentoRemessa = "01",
                PagadorrInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                PagadorrInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                PagadorrNome = remessa.NomeEmpresa.ToUpper()
            };

            return segmentoJ;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoN = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN()
            {
                SequencialRegistroLote = _contadorSegmentos,
                NomeEmpresa = remessa.NomeEmpresa ?? " ",
                DataPagamento = (remessa.DataPagamento != default(DateTime)) ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto =  ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                CodigoMovimento = remessa.CodigoMovimento.ToString().PadLeft(2, '0'),
                SeuNumero = remessa.Codigo.ToString()
            };

            return segmentoN;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN1 PopularSegmentoN1(DadosFinanceiroDdaRemessa remessa)
        {
            // Here more than 11 digits maps to 1 and up to 11 to 2, the reverse of
            // ObterTipoIncricao. INSS value is ValorInss when positive, otherwise the whole
            // installment if ValorOutrasEntidades is zero, otherwise "0"; with both zero and an
            // installment of 300.00 the field is "30000".
            var segmentoN1 = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN1()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2,
                IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf() ?? "0",
                CodigoIdentificacaoTributo = "17",
                MesAnoCompetencia = remessa.DataEmissao.ToString("MMyyyy"),
                ValorPrevistoPagamentoInss = remessa.ValorInss > 0 ? ObterSomenteNumeros(remessa.ValorInss.ToString()) : remessa.ValorOutrasEntidades == 0 ? ObterSomenteNumeros(remessa.ValorParcela.ToString()) : "0",
                ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString()),
                AtualizacaoMonetaria = "0",
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = "",
            };

            return segmentoN1;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN2 PopularSegmentoN2(DadosFinanceiroDdaRemessa remessa)
        {
            // Both lookups fetch the same payable title by launch code, one for the revenue code
            // and one for the reference number, each defaulting to "0" when null.
            var segmentoN2 = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN2()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2,
                IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoIdentificacaoTributo = "16",
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                NumeroReferencia = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).CodigoReferencia ?? "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToString("ddMMyyyy")),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = "",
            };

            return segmentoN2;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN3 PopularSegmentoN3(DadosFinanceiroDdaRemessa remessa)
        {
            // Gross revenue and accumulated percentage are fixed at "0"; only installment, fine
            // and interest vary by record.
            var segmentoN3 = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoN3()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 1 : 2,
                NumeroCpfCnpjEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf() ?? "0",
                CodigoIdentificacaoDarfSimples = "18",
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                ValorReceitaBruta = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorParcela = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = "",
            };

            return segmentoN3;
        }
        private Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoO = new Entities.Exportacoes.Dda.Safra.Segmentos.SegmentoO()
            {
                NumeroSequencial = _contadorSegmentos,
                TipoMovimento = 0,
                CodigoInstrucaoMovimento = 0,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? new string(' ', 1),
                NomeConcessionaria = remessa.NomeFornecedor?.Trim() ?? new string(' ', 1),
                DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                DataPagamento = ObterDataPagamento(remessa),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1),
            };

            return segmentoO;
        }
        #endregion
        #region Métodos Públicos
        public StringBuilder GerarDda()
        {
            var arquivo = new StringBuilder();
            // Header and batch data come from the first record, so the list must hold at least
            // one. Segments are generated before both trailers so the counter and written list are
            // complete when the trailers read them.
            var remessa = _dadosRemessa.FirstOrDefault();

            arquivo.AppendLine(GerarHeaderArquivo(remessa).Gerar());
            arquivo.AppendLine(GerarHeaderLote(remessa).Gerar());
            arquivo.Append(GerarSegmentos());
            arquivo.AppendLine(GerarTrailerLote(remessa).Gerar());
            arquivo.AppendLine(GerarTrailerArquivo().Gerar());

            // Runs on the finished text because the version depends on the first detail line.
            SubstituirVersaoLayout(ref arquivo);

            return arquivo;
        }

        private void SubstituirVersaoLayout(ref StringBuilder texto)
        {
            // Splitting on Environment.NewLine matches the AppendLine calls that built the text:
            // index 0 is the file header, 1 the batch header, 2 the first detail segment. The
            // trailing newline leaves an empty last element that Join restores.
            var listarTexto = texto.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // More than three pieces means at least one detail line exists.
            if (listarTexto.Length > 3)
            {
                var header = listarTexto[1];
                // The 14th character (index 13) of the first detail line is read as its segment
                // letter.
                var codigoServico = listarTexto[2].Length > 14 ? listarTexto[2].Substring(13, 1) : string.Empty;
                if (header.Length > 16 && !string.IsNullOrEmpty(codigoServico))
                {
                    string versaoLayout;
                    // A, B and C give "46", J gives "40", O, N and W give "12", anything else
                    // "45"; a first detail of type A writes "46" into the batch header.
                    if (new List<string> { "A", "B", "C" }.Contains(codigoServico))
                    {
                        versaoLayout = "46";
                    }
                    else if (new List<string> { "J" }.Contains(codigoServico))
                    {
                        versaoLayout = "40";
                    }
                    else if (new List<string> { "O", "N", "W" }.Contains(codigoServico))
                    {
                        versaoLayout = "12";
                    }
                    else
                    {
                        versaoLayout = "45";
                    }
                    // Replaces exactly the two characters at indexes 14 and 15 and keeps the rest
                    // of the header.
                    listarTexto[1] = header.Substring(0, 14) + versaoLayout + header.Substring(16);
                    texto.Clear();
                    texto.Append(String.Join(Environment.NewLine, listarTexto));
                }
            }
        }

        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            // Service type comes from the Carteira entity fetched by the record's CodigoCarteira.
            return _repositorioFinanceiro.ObterEntidade<Carteira>(remessa.CodigoCarteira).TipoServico;
        }
        private string ObterSomenteNumeros(string linha)
        {
            // Null input returns null so callers' ?? fallbacks apply; otherwise every non-digit is
            // removed.
            return linha != null ? System.Text.RegularExpressions.Regex.Replace(linha, "[^0-9]", "") : null;
        }

        private string PreencherComZerosDireita(int tamanho, string texto)
        {
            // Tamanho 5 and "12" give "12000"; longer text is not truncated.
            return texto.PadRight(tamanho, '0').ToString();
        }

        private string RemoverCaracteresAlfanumericos(string texto)
        {
            // Splits on each non-digit and joins the pieces, so only digits remain: "12.345-678"
            // becomes "12345678". Null input throws, unlike ObterSomenteNumeros.
            return String.Join("", System.Text.RegularExpressions.Regex.Split(texto, @"[^\d]"));
        }

        private string ObterTipoIncricao(string texto)
        {
            // Up to 11 digits gives "1" and more gives "2"; an empty string also gives "1".
            return texto.Length <= 11 ? "1" : "2";
        }
        private decimal ObterSomatoriaValorParcelas(List<DadosFinanceiroDdaRemessa> remessas)
        {
            // An empty list sums to 0.
            decimal decimalQueSeraSomado = 0;
            foreach (var remessa in remessas)
            {
                decimalQueSeraSomado += remessa.ValorParcela;
            }

            return decimalQueSeraSomado;
        }
        private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
        {
            // The two from clauses with the where act as a join of titles and their parcels; the
            // first match's parcel code is returned as text, or null if none.
            var parcela = (from lancamento in _contexto.TituloPagar
                           from x in _contexto.TitulosPagarParcelas
                           where x.CodigoLancamento == lancamento.Codigo
                           select new { lancamento, parcela = x })
                .Where(h => h.lancamento.Codigo == codigoLancamento && h.parcela.Numero == numeroParcela)
                .Select(h => h.parcela.Codigo.ToString())
                .FirstOrDefault();

            return parcela;
        }

        private string RemoverLetras(string texto)
        {
            // Same digit-only filtering as RemoverCaracteresAlfanumericos, applied to short-date
            // text.
            return String.Join("", System.Text.RegularExpressions.Regex.Split(texto, @"[^\d]"));
        }

        private string FormatarLinhaDigitavel(string linhaDigitavel)
        {
            int tamanhoMinimo = 44;
            // Inputs under 44 digits are returned unchanged.
            if (linhaDigitavel.Length < tamanhoMinimo) return linhaDigitavel;
            var tamanhoDoCampoLivre = linhaDigitavel.Length == 44 ? 12 : 15;
            var codificarLinha = new StringBuilder();
            // For a 47-digit boleto line: bank and currency (index 0, 4 digits), then the general
            // check digit with due-date factor and value (index 32, 15 digits), then the
            // free-field blocks at 4, 10 and 21 without their check digits, giving 4+15+5+10+10 =
            // 44. A 44-digit input takes 12 digits at 32, totals 41, and gets three leading zeros.
            codificarLinha.Append(linhaDigitavel.Substring(0, 4));
            codificarLinha.Append(linhaDigitavel.Substring(32, tamanhoDoCampoLivre));
            codificarLinha.Append(linhaDigitavel.Substring(4, 5));
            codificarLinha.Append(linhaDigitavel.Substring(10, 10));
            codificarLinha.Append(linhaDigitavel.Substring(21, 10));
            return codificarLinha.ToString().PadLeft(44, '0');
        }
        private string ObterDataPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            // The cutoff comparison decides here: an unset default DateTime falls before it, so
            // the due date is used; otherwise the payment date is formatted ddMMyyyy.
            return String.IsNullOrEmpty(remessa.DataPagamento.ToString()) || remessa.DataPagamento <= Convert.ToDateTime("01/01/1900") ? remessa.DataVencimento.ToString("ddMMyyyy") : remessa.DataPagamento.ToString("ddMMyyyy");
        }
        #endregion
    }
}
