/*
 * Builds a fixed-width bank remittance text for payable installments and marks each installment it
 * writes as sent. The constructor loads the installments selected by the filter and the company's
 * tax code once. GerarDda then writes a file header and a batch header from the first installment,
 * one or two detail records per installment chosen by its payment code, and then the batch and
 * file trailers. The detail writers share a running record counter, a running value total and the
 * current title installment, and the trailers read the counter and total, so each instance
 * supports one GerarDda call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;


namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    /// <summary>
    /// One instance holds one remittance; the builder, counter and total are never reset, so a
    /// second GerarDda call would append a second copy after the first with counts carried over.
    /// </summary>
    public class GeracaoDdaBanrisulServico
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        /// <summary>
        /// Supplies the creation date and time written in the file header.
        /// </summary>
        private readonly DateTime _dataHora;
        private readonly StringBuilder _textoRemessa;
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        /// <summary>
        /// Company tax code, read once in the constructor; it picks the tax-slip layout in
        /// GerarTextoSegmentoN and the launch form in BuscarFormaLancamento.
        /// </summary>
        private readonly int _tipoDarf;
        private TituloPagarParcela _dadosTituloPagarRemessa;
        /// <summary>
        /// Number of detail records written so far. Each writer increments it before populating, so
        /// it doubles as the record's sequence number in the batch, starting at 1.
        /// </summary>
        private int _contadorSegmento;
        /// <summary>
        /// Sum of ValorParcela over the installments that produced at least one detail record; it
        /// feeds the batch trailer.
        /// </summary>
        private decimal _somatorioValoresEscritos;

        /// <summary>
        /// The repository queries run here, so the installment list and tax code are fixed before
        /// any text is built.
        /// </summary>
        public GeracaoDdaBanrisulServico(IRepositorioBase repositorioBase, DateTime dataHora, int codigoEmpresa,
            string filtroLancamentos)
        {
            _dataHora = dataHora;
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _dadosRemessa = _repositorioFinanceiro.BuscarRemessas(filtroLancamentos);
            _textoRemessa = new StringBuilder();
            _tipoDarf = new EmpresaRepositorio(repositorioBase).BuscarCodigoTributacao(codigoEmpresa);
        }

        /// <summary>
        /// Fills the file header from the first installment; TipoInscricaoEmpresa is the constant
        /// "2" here, while the batch header derives it from the document length.
        /// </summary>
        private HeaderBancoBanrisul PopularHeader(DadosFinanceiroDdaRemessa remessa) =>
            new HeaderBancoBanrisul
            {
                TipoInscricaoEmpresa = "2",
                Cnpj = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)),
                ConvenioBanco = remessa.NumeroConvenioDda,
                AgenciaEmpresa = remessa.NumeroAgenciaEmpresa.PadLeft(5, '0').ToString(),
                ContaCorrenteEmpresa = remessa.NumeroContaCorrenteEmpresa,
                NomeEmpresa = remessa.NomeEmpresa,
                NomeBanco = "Banrisul",
                DataAtual = _dataHora.ToString("ddMMyyyy"),
                HoraAtual = _dataHora.ToString("HHmmss"),
                Sequencial = "1"
            };

        /// <summary>
        /// Only the first installment's payment code reaches the batch header, so the batch's
        /// service type and launch form follow that one installment even when later ones differ.
        /// </summary>
        private HeaderLoteBancoBanrisul PopularHeaderLote(DadosFinanceiroDdaRemessa remessa) =>
            new HeaderLoteBancoBanrisul
            {
                TipoInscricaoEmpresa =
                    ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)),
                CodigoConvenio = remessa.NumeroConvenioDda,
                TipoServico = remessa.DescricaoFormaPagamentoDda ?? "20",
                LoteServico = 1,
                Cpnj = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                AgenciaMantedoraConta = remessa.NumeroAgenciaEmpresa,
                NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa,
                NomeEmpresa = remessa.NomeEmpresa,
                Endereco = remessa.EnderecoEmpresa,
                NumeroLocal = remessa.NumeroEmpresa,
                NomeCidade = remessa.CidadeEmpresa,
                Cep = remessa.CepEmpresa.Replace("-", ""),
                SiglaEstado = remessa.UfEmpresa,
                Complemento = remessa.ComplementoEmpresa,
                FormaLancamento = BuscarFormaLancamento(remessa)
            };

        /// <summary>
        /// File trailer: the record count adds four lines to the detail records, namely the file
        /// header, batch header, batch trailer and this trailer. Three installments of two segments
        /// each give a counter of 6 and a count of "10".
        /// </summary>
        private TrailerArquivo PopularTrailerArquivo() =>
            new TrailerArquivo
            {
                QuantidadeLotes = "1",
                QuantidadeRegistros = (_contadorSegmento + 4).ToString()
            };

        /// <summary>
        /// The batch count adds two to the detail records, namely the batch header and the batch
        /// trailer, so a counter of 6 gives "8".
        /// </summary>
        private TrailerLote PopularTrailerLote() =>
            new TrailerLote
            {
                QuantidadeLotes = (_contadorSegmento + 2).ToString(),
                SomatorioValores = _somatorioValoresEscritos.ToString().Replace(",", "")
            };

        /// <summary>
        /// Walks the installments in list order and picks each one's segment writers by an exact
        /// match on its payment code.
        /// </summary>
        private void GerarTextoSegmentos()
        {
            foreach (var financeiroDdaRemessa in _dadosRemessa)
            {
                _dadosTituloPagarRemessa = _repositorioFinanceiro.ObterTituloPagarParcela(financeiroDdaRemessa.CodigoLancamento);
                // Snapshot of the counter; comparing it after the writers tells whether this
                // installment produced any record.
                var segmentosAntes = _contadorSegmento;

                // The payment codes are tested one after another, not with else. Only an exact
                // string match writes anything, and a null or unlisted code writes no segment. Such
                // an installment is not marked as sent below.
                if (new List<string> { "12", "13" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    GerarTextoSegmentoAB(financeiroDdaRemessa);
                }

                if (new List<string> { "", " ", "20" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    GerarTextoSegmentoJJ52(financeiroDdaRemessa);
                }

                if (new List<string> { "91", "92", "93", "94", "95", "96" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    GerarTextoSegmentoD(financeiroDdaRemessa);
                }

                if (new List<string> { "22" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    GerarTextoSegmentoN(financeiroDdaRemessa);
                }

                if (new List<string> { "90" }.Any(x => x == financeiroDdaRemessa.DescricaoFormaPagamentoDda))
                {
                    GerarTextoSegmentoI(financeiroDdaRemessa);
                }

                // This runs per installment while the file is still being built, so a later
                // exception leaves earlier installments marked even though no text is returned.
                // Only an installment written here counts in the batch trailer's total.
                if (_contadorSegmento != segmentosAntes)
                {
                    _repositorioFinanceiro.AtualizarParcelaGerouDda(financeiroDdaRemessa.Codigo);
                    _somatorioValoresEscritos += financeiroDdaRemessa.ValorParcela;
                }
            }
        }

        private void GerarTextoSegmentoI(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            _contadorSegmento++;
            ConteudoLinha linhaSegmentoI = PopularSegmentoI(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoI.Gerar());
            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Writes one N segment for payment code "22", in the layout chosen by the company tax
        /// code.
        /// </summary>
        private void GerarTextoSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            // The code 3 selects the simplified tax slip, and 1 or 2 select the normal one. Any
            // other value writes and counts nothing, so the installment is not marked as sent.
            if (_tipoDarf < 1 || _tipoDarf > 3)
                return;

            _contadorSegmento++;

            if (_tipoDarf == 3)
            {
                ConteudoLinha linhaSegmentoNDarfSimples = PopularSegmentoNDarfSimples(financeiroDdaRemessa);
                _textoRemessa.Append(linhaSegmentoNDarfSimples.Gerar());
            }
            else if (_tipoDarf == 2 || _tipoDarf == 1)
            {
                ConteudoLinha linhaSegmentoNDarfNormal = PopularSegmentoNDarfNormal(financeiroDdaRemessa);
                _textoRemessa.Append(linhaSegmentoNDarfNormal.Gerar());
            }

            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Writes one D segment for payment codes "91" to "96".
        /// </summary>
        private void GerarTextoSegmentoD(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            _contadorSegmento++;
            ConteudoLinha linhaSegmentoD = PopularSegmentoD(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoD.Gerar());
            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Writes a J segment followed by a J52 segment for payment codes "", " " and "20". The
        /// counter rises before each, so the pair takes consecutive sequence numbers such as 3 and
        /// 4.
        /// </summary>
        private void GerarTextoSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            _contadorSegmento++;
            ConteudoLinha linhaSegmentoJ = PopularSegmentoJ(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoJ.Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento++;
            ConteudoLinha linhaSegmentoJ52 = PopularSegmentoJ52(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoJ52.Gerar());
            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Writes an A segment followed by a B segment for payment codes "12" and "13", with
        /// consecutive sequence numbers like the J pair.
        /// </summary>
        private void GerarTextoSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            _contadorSegmento++;
            ConteudoLinha linhaSegmentoA = PopularSegmentoA(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoA.Gerar());
            _textoRemessa.AppendLine();

            _contadorSegmento++;
            ConteudoLinha linhaSegmentoB = PopularSegmentoB(financeiroDdaRemessa);
            _textoRemessa.Append(linhaSegmentoB.Gerar());
            _textoRemessa.AppendLine();
        }


        /// <summary>
        /// Builds the A segment. Null supplier fields fall back to "0" or a blank so the
        /// fixed-width line still has a value.
        /// </summary>
        private SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoA()
            {
                CodigoBancoFornecedor = remessa.NumeroBancoFornecedor ?? _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                AgenciaBancoFornecedor = remessa.NumeroAgenciaFornecedor ?? "0",
                NumeroContaCorrente = (remessa.NumeroContaCorrenteFornecedor ?? "0") + (remessa.DigitoVerificadorFornecedor ?? "0"),
                NomeFornecedor = remessa.NomeFornecedor ?? " ",
                SeuNumero = remessa.Codigo,
                DataCredito = RemoverLetras((remessa.DataPagamento != new DateTime()) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorACreditar = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                TipoInscricao = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor)) ?? "0",
                NumeroCpfCnpjFornecedor = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor) ?? "0",
                SequencialRegistroLote = _contadorSegmento,
                CodigoCameraCompensacao = "018"
            };

        /// <summary>
        /// Builds the B segment with the supplier's address and document details.
        /// </summary>
        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoB
            {
                TipoInscricao = ObterTipoIncricao(RemoverLetras(remessa.NumeroCpfCnpjFornecedor)) ?? "0",
                NumeroCpfCnpjFornecedor = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor) ?? "0",
                EnderecoFornecedor = remessa.EnderecoFornecedor ?? " ",
                NumeroEnderecoFornecedor = remessa.NumeroFornecedor ?? "0",
                ComplementoFornecedor = remessa.ComplementoFornecedor ?? " ",
                BairroFornecedor = remessa.DescricaoBairroFornecedor ?? " ",
                CepFornecedor = ObterSomenteNumeros(remessa.CepFornecedor).Substring(0, 5) ?? "0",
                CepComplementoFornecedor = ObterSomenteNumeros(remessa.CepFornecedor).Substring(5, 3) ?? "0",
                UfFornecedor = remessa.UfFornecedor ?? " ",
                DataVencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString()) ?? "0",
                ValorNominal = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                CpfCnpjFornecedor2 = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor) ?? "0",
                CidadeFornecedor = remessa.CidadeFornecedor ?? " ",
                SequencialRegistroLote = _contadorSegmento
            };

        /// <summary>
        /// Builds the J segment. Bar-code fields come from the 44-digit bar code when present;
        /// otherwise from the 47-digit digitable line; otherwise "0".
        /// </summary>
        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoJ
            {
                SequencialRegistroLote = _contadorSegmento.ToString(),
                DataPagamento = RemoverLetras(remessa.DataPagamento != new DateTime() ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                DataVencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = remessa.ValorParcela.ToString().Replace(",", ""),
                ValorTitulo = remessa.ValorParcela.ToString().Replace(",", ""),
                NomeFornecedor = remessa.NomeFornecedor,
                CodigoBancoDestino = ObterNumeroBancoDestino(remessa),
                FatorVencimento = ObterSomenteNumeros(remessa.CodigoBarras)?.Substring(5, 4) ?? ObterSomenteNumeros(remessa.LinhaDigitavel)?.Substring(33, 4) ?? "0",
                DigitoVerificadorCodigoBarra = ObterSomenteNumeros(remessa.CodigoBarras)?.Substring(4, 1) ?? ObterSomenteNumeros(remessa.LinhaDigitavel)?.Substring(32, 1) ?? "0",
                ValorCodigoBarra = ObterSomenteNumeros(remessa.CodigoBarras)?.Substring(9, 10) ?? ObterSomenteNumeros(remessa.LinhaDigitavel)?.Substring(37, 10) ?? "0",
                CampoLivreCodigoBarra = ObetrCampoLivreCodigoBarra(remessa),
                IdentificacaoBeneficiario = ObterSomenteNumeros(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor)) + remessa.NumeroCpfCnpjFornecedor),
                IdentificacaoPagador = ObterSomenteNumeros(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)) + remessa.NumeroCpfCnpjEmpresa),
                DigitoVerificadorLinhaDigitavel = ObterDigitoVerificadorLinhasDigitavel(remessa.LinhaDigitavel)
            };

        /// <summary>
        /// Builds the J52 segment, using the company as both payer and drawer.
        /// </summary>
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoJ52
            {
                SequencialRegistroLote = _contadorSegmento.ToString(),
                NomeBeneficiario = remessa.NomeFornecedor,
                NumeroIncricaoBeneficiario = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor),
                TipoIncricaoBeneficiario =
                    Convert.ToInt32(
                        ObterTipoIncricao(
                            UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor))),
                NomePagador = remessa.NomeEmpresa,
                NumeroIncricaoPagador = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                TipoIncricaoPagador =
                    Convert.ToInt32(
                        ObterTipoIncricao(
                            UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa))),
                NomeSacador = remessa.NomeEmpresa,
                NumeroIncricaoSacador = UtilitarioTexto.RemoverFormatacaoCnpjCpf(
                    remessa.NumeroCpfCnpjEmpresa),
                TipoIncricaoSacador =
                    Convert.ToInt32(
                        ObterTipoIncricao(
                            UtilitarioTexto.RemoverFormatacaoCnpjCpf(
                                remessa.NumeroCpfCnpjEmpresa)))
            };

        /// <summary>
        /// Builds the D segment.
        /// </summary>
        private SegmentoD PopularSegmentoD(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoD
            {
                SequencialRegistroLote = _contadorSegmento,
                CodigoBarra = ObterSomenteNumeros(remessa.LinhaDigitavel) ?? ObterSomenteNumeros(remessa.CodigoBarras).Substring(0, remessa.CodigoBarras.Length - 4) ?? " ",
                DataPagamento = RemoverLetras(remessa.DataPagamento != new DateTime() ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0"
            };

        /// <summary>
        /// Normal tax-slip N segment for tax codes 1 and 2; receita and reference come from the
        /// title installment loaded in GerarTextoSegmentos, with "0" when missing.
        /// </summary>
        private SegmentoN PopularSegmentoNDarfNormal(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoNDarfNormal
            {
                SequencialRegistroLote = _contadorSegmento,
                NomeEmpresa = remessa.NomeEmpresa ?? " ",
                DataPagamento = RemoverLetras(remessa.DataPagamento != new DateTime() ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                SeuNumero = remessa.Codigo.ToString(),
                CodigoReceitaTributo = _dadosTituloPagarRemessa.DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoEmpresa = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)),
                NumeroCpfCnpjEmpresa = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "16",
                PeriodoApuracao = ObterSomenteNumeros(remessa.DataEmissao.ToShortDateString()),
                NumeroReferenciaTributo = _dadosTituloPagarRemessa.CodigoReferencia ?? "0",
                ValorNominalTitulo = ObterSomenteNumeros(remessa.ValorTitulo.ToString()) ?? "0",
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString())
            };

        /// <summary>
        /// Simplified tax-slip N segment for tax code 3; the receita, identification and
        /// gross-revenue fields are fixed constants and the principal equals the installment value.
        /// </summary>
        private SegmentoN PopularSegmentoNDarfSimples(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoNDarfSimples
            {
                SequencialRegistroLote = _contadorSegmento,
                NomeEmpresa = remessa.NomeEmpresa ?? " ",
                DataPagamento = RemoverLetras(remessa.DataPagamento != new DateTime() ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                SeuNumero = remessa.Codigo.ToString(),
                CodigoReceitaTributo = "6106",
                TipoIdentificacaoEmpresa = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa)),
                NumeroCpfCnpjEmpresa = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "18",
                PeriodoApuracao = ObterSomenteNumeros(remessa.DataEmissao.ToShortDateString()),
                ValorReceitaBruta = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? ""
            };

        private SegmentoI PopularSegmentoI(DadosFinanceiroDdaRemessa remessa) =>
            new SegmentoI
            {
                SequencialRegistroLote = _contadorSegmento,
                CodigoPagamentoInss = _dadosTituloPagarRemessa.DescricaoCodigoReceita ?? "0",
                IdendtificadorPagamento = _dadosTituloPagarRemessa.CodigoReferencia ?? "0",
                DataCompetenciaPagamento =  ObterSomenteNumeros((remessa.DataPagamento != new DateTime()) ? remessa.DataPagamento.ToShortDateString().Substring(2) : remessa.DataVencimento.ToShortDateString().Substring(2)),
                DataVencimento = ObterSomenteNumeros((remessa.DataPagamento != new DateTime()) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorInss = ObterSomenteNumeros(remessa.ValorInss.ToString()),
                ValorEntidade = ObterSomenteNumeros(Math.Round(remessa.ValorOutrasEntidades, 2).ToString()),
                TotalArrecadado = ObterSomenteNumeros((remessa.ValorInss + Math.Round(remessa.ValorOutrasEntidades, 2)).ToString())
            };

        /// <summary>
        /// GerarDda returns early on an empty list, so FirstOrDefault always yields an installment
        /// here.
        /// </summary>
        private void GerarHeaderArquivo()
        {
            ConteudoLinha linhaHeader = PopularHeader(_dadosRemessa.FirstOrDefault());
            _textoRemessa.Append(linhaHeader.Gerar());
            _textoRemessa.AppendLine();
        }

        private void GerarHeaderLote()
        {
            ConteudoLinha linhaHeaderLote = PopularHeaderLote(_dadosRemessa.FirstOrDefault());
            _textoRemessa.Append(linhaHeaderLote.Gerar());
            _textoRemessa.AppendLine();
        }

        private void GerarTrailerArquivo()
        {
            ConteudoLinha linhatrailerArquivo = PopularTrailerArquivo();
            // No line break follows, so the finished text ends without a trailing newline.
            _textoRemessa.Append(linhatrailerArquivo.Gerar());
        }

        private void GerarTrailerLote()
        {
            ConteudoLinha linhatrailerLote = PopularTrailerLote();
            _textoRemessa.Append(linhatrailerLote.Gerar());
            _textoRemessa.AppendLine();
        }

        /// <summary>
        /// Assembles the 25-digit free field of the payment slip: the bar code wins over the
        /// digitable line, and "0" is used when both are null.
        /// </summary>
        private string ObetrCampoLivreCodigoBarra(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                // A 44-digit bar code keeps digits 19 to 43, which is 25 digits.
                return ObterSomenteNumeros(remessa.CodigoBarras).Substring(19);
            }
            else if (remessa.LinhaDigitavel != null)
            {
                var linhaDigitavel = ObterSomenteNumeros(remessa.LinhaDigitavel);
                // Takes digits 4 to 8, 10 to 19 and 21 to 30 of the 47-digit line, skipping
                // positions 9, 20 and 31, which ObterDigitoVerificadorLinhasDigitavel reads
                // instead.
                return linhaDigitavel.Substring(4, 5) + linhaDigitavel.Substring(10, 10) + linhaDigitavel.Substring(21, 10);
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Returns the three field check digits of the digitable line as one three-character
        /// string, or "0" when there is no line.
        /// </summary>
        private string ObterDigitoVerificadorLinhasDigitavel(string linhaDigitavel)
        {
            if (linhaDigitavel == null) return "0";

            linhaDigitavel = ObterSomenteNumeros(linhaDigitavel);
            return linhaDigitavel.Substring(9, 1) + linhaDigitavel.Substring(20, 1) + linhaDigitavel.Substring(31, 1);
        }

        /// <summary>
        /// Maps the payment code to the batch launch form in the same code groups used by
        /// GerarTextoSegmentos; code "22" gives 18 for tax code 3 and 16 for tax codes 1 or 2.
        /// </summary>
        private int BuscarFormaLancamento(DadosFinanceiroDdaRemessa remessa)
        {
            if (new List<string>() { "12", "13" }.Any(x => x == remessa.DescricaoFormaPagamentoDda)) return 1;
            if (new List<string>() { "", " ", "20" }.Any(x => x == remessa.DescricaoFormaPagamentoDda)) return 31;
            if (new List<string>() { "91", "92", "93", "94", "95", "96" }.Any(x => x == remessa.DescricaoFormaPagamentoDda)) return 33;
            if (new List<string>() { "22" }.Any(x => x == remessa.DescricaoFormaPagamentoDda) && _tipoDarf == 3) return 18;
            if (new List<string>() { "22" }.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                if (_tipoDarf == 2 || _tipoDarf == 1) return 16;
            }
            if (new List<string>() { "90" }.Any(x => x == remessa.DescricaoFormaPagamentoDda)) return 32;

            // Null, unlisted codes, and "22" with any other tax code all fall through to 31.
            return 31;
        }

        /// <summary>
        /// Tries the supplier bank, then the first three characters of the digitable line, then of
        /// the bar code, then the repository, then "0".
        /// </summary>
        private string ObterNumeroBancoDestino(DadosFinanceiroDdaRemessa remessa) =>
            remessa.NumeroBancoFornecedor
            ?? ObterSomenteNumeros(remessa.LinhaDigitavel?.Substring(0, 3))
            ?? ObterSomenteNumeros(remessa.CodigoBarras?.Substring(0, 3))
            ?? _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento)?.ToString()
            ?? "0";

        /// <summary>
        /// Documents of at most 11 characters count as CPF and yield "2"; longer ones, such as a
        /// 14-digit CNPJ, yield "1". An empty string also yields "2".
        /// </summary>
        private string ObterTipoIncricao(string texto)
        {
            if (texto.Length <= 11)
            {
                return "2";
            }

            return "1";
        }

        /// <summary>
        /// Null stays null so the caller's ?? fallbacks can apply; any other text keeps only ASCII
        /// digits, so "1.234,56" becomes "123456" and text without digits becomes an empty string.
        /// </summary>
        private string ObterSomenteNumeros(string linha)
        {
            if (linha == null) return null;
            return Regex.Replace(linha, "[^0-9]", "");
        }

        /// <summary>
        /// For non-null text this gives the same digits as ObterSomenteNumeros, by splitting at
        /// each non-digit and joining the pieces.
        /// </summary>
        private string RemoverLetras(string texto) => string.Join("", Regex.Split(texto, @"[^\d]"));

        public StringBuilder GerarDda()
        {
            // Order matters: the trailers read _contadorSegmento, which only holds the final count
            // after GerarTextoSegmentos has run. The headers use the first remessa, so an empty
            // list writes nothing.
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
