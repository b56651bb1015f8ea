/*
 * Builds a Santander payment remittance file as one text block from a set of stored remittance
 * rows. The constructor loads the rows whose codes are given. GerarDda then tags each row with a
 * segment letter and groups the rows into one batch per wallet (carteira). It writes a file
 * header, then for each batch a batch header, the detail records chosen by each row's payment-form
 * code and a batch trailer, and finally a file trailer. The Popular* methods fill record objects
 * whose Gerar() output is appended, while the Gerar* methods append and count records through
 * three shared counter fields, so each sequence number depends on records being built in exactly
 * the order GerarDda calls them.
 */
using LinqKit;
using Ninject;
using nMivorio.Tools;
using nMivorio.Utils;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Arquivo;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Lote;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Cadastros;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;
using Carteira = Mivorio.Empresarial.Entities.Financeiro.Carteira;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaSantanderArquivoUnicoServico
    {
        /// <summary>
        /// Context taken from the container in the constructor; used to load the rows and to look
        /// up parcels, and handed to the entity search service.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Rows loaded once at construction; GerarDda reads them and ConfigurarSegmentos writes
        /// TipoSegmento onto them.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;

        /// <summary>
        /// Number of batches already opened. It is incremented right after each batch header is
        /// written, so the header uses this value plus one while the detail records and the trailer
        /// of the same batch use the incremented value.
        /// </summary>
        private int _contadorLotes = 0;
        /// <summary>
        /// Detail records of finished batches, accumulated after each batch trailer and read only
        /// for the file trailer total.
        /// </summary>
        private int _contadorSegmentosTotal = 0;
        /// <summary>
        /// Detail records written in the current batch, reset at the start of every batch. Each
        /// detail record takes this value plus one as its sequence number, and the Gerar* method
        /// increments it afterwards.
        /// </summary>
        private int _contadorSegmentosPorLote = 0;

        /// <summary>
        /// _contexto must be assigned before BuscarRemessas runs, because the query reads it. The
        /// context comes from the container; the repository passed in only backs the financial
        /// repository.
        /// </summary>
        public GeracaoDdaSantanderArquivoUnicoServico(IRepositorioBase repositorio,List<int> parametros, int codigoEmpresa)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
        }

        /// <summary>
        /// Fills the file header from the company data of one row; GerarDda passes the first loaded
        /// row, so all batches share these values. The inscription type is fixed to "2" here,
        /// whereas the batch header derives it from the document length. The agency is left-padded
        /// to five digits, e.g. "123" becomes "00123", and missing agency or account parts default
        /// to "0". Date and time are read from the clock at the moment of the call.
        /// </summary>
        private HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa _dadosDda)
        {
            HeaderArquivo headerArquivo = new HeaderArquivo();
            headerArquivo.NumeroRegistro = 0;
            headerArquivo.TipoInscricaoEmpresa = "2";
            headerArquivo.NumeroInscricaoEmpresa = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(_dadosDda.NumeroCpfCnpjEmpresa));
            headerArquivo.CodigoConvenioBanco = ObterCodigoConvenioBanco(_dadosDda);
            headerArquivo.CodigoAgenciaMantenedoraConta = (_dadosDda.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString();
            headerArquivo.NumeroDigitoVerificadorAgencia = _dadosDda.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            headerArquivo.NumeroContaCorrente = _dadosDda.NumeroContaCorrenteEmpresa ?? "0";
            headerArquivo.NumeroDigitoVerificadorConta = _dadosDda.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            headerArquivo.NomeEmpresa = UtilitarioTexto.RemoverAcentos(_dadosDda.NomeEmpresa.ToUpper() ?? " ");
            headerArquivo.NomeBanco = "Banco Santander";
            headerArquivo.DataGeracao = DateTime.Now.ToString("ddMMyyyy");
            headerArquivo.HoraGeracao = DateTime.Now.ToString("HHmmss");
            headerArquivo.Sequencial = "11";

            return headerArquivo;
        }

        /// <summary>
        /// Counts every record in the file: the detail records of all batches, a header and a
        /// trailer per batch, plus the file header and this trailer. For example, two batches
        /// holding 4 and 2 detail records give 6 + 2×2 + 2 = 12. This relies on
        /// _contadorSegmentosTotal having been updated after the last batch.
        /// </summary>
        private TrailerArquivo GerarTrailerArquivo()
        {
            int contadorTrailerArquivo = 2;
            int contadorHeaderTrailerLote = _contadorLotes * 2;

            return new TrailerArquivo
            {
                QuantidadeLotes = _contadorLotes,
                QuantidadeRegistroArquivo = _contadorSegmentosTotal + contadorHeaderTrailerLote + contadorTrailerArquivo
            };
        }

        /// <summary>
        /// Builds the header of the batch about to open from the first row of its wallet. Because
        /// _contadorLotes is incremented only after this call, the first batch is numbered 1.
        /// Service type, layout version and launch form come from that single row, so every row in
        /// the wallet is declared under them.
        /// </summary>
        private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            HeaderLote headerLote = new HeaderLote();
            headerLote.LoteServico = _contadorLotes + 1;
            headerLote.TipoServico = ObterTipoServico(remessa);
            headerLote.VersaoLayout = ValidarVersaoLayout(remessa);
            headerLote.FormaLancamento = ValidarFormaLancamento(remessa);
            headerLote.TipoInscricaoEmpresa = ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            headerLote.NumeroInscricaoEmpresa = string.Join("", UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa));
            headerLote.CodigoConvenioBanco = ObterCodigoConvenioBanco(remessa);
            headerLote.NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0";
            headerLote.DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            headerLote.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            headerLote.DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            headerLote.NomeEmpresa = UtilitarioTexto.RemoverAcentos(remessa.NomeEmpresa.ToUpper() ?? new string(' ', 1));
            headerLote.Mensagem = " ";
            headerLote.Logradouro = UtilitarioTexto.RemoverAcentos(remessa.EnderecoEmpresa?.ToUpper() ?? new string(' ', 1));
            headerLote.Numero = remessa.NumeroEmpresa ?? "0";
            headerLote.Complemento = UtilitarioTexto.RemoverAcentos(remessa.ComplementoEmpresa ?? new string(' ', 1));
            headerLote.Cidade = UtilitarioTexto.RemoverAcentos(remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1));
            // The CEP is reduced to digits, e.g. "12345-678" becomes "12345678", and the
            // complement takes the three digits at offset 5, here "678". A CEP with fewer than
            // eight digits makes Substring throw.
            headerLote.CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa);
            headerLote.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5, 3);
            headerLote.Estado = remessa.UfEmpresa ?? new string(' ', 1);

            return headerLote;
        }

        /// <summary>
        /// Closes the current batch. Its record count is the detail records plus the batch header
        /// and this trailer, so 4 detail records give 6. The amount total is the sum of the batch's
        /// parcel values with non-digits stripped from its text: 150.50 and 49.50 sum to 200.00 and
        /// are written as "20000". The batch number is the already incremented _contadorLotes,
        /// which matches the header's value.
        /// </summary>
        private TrailerLote GerarTrailerLote(List<DadosFinanceiroDdaRemessa> remessas)
        {
            return new TrailerLote
            {
                LoteServico = _contadorLotes,
                QuantidadeRegitrosLote = _contadorSegmentosPorLote + 2,
                SomatoriaValores = ObterSomenteNumeros(ObterSomatoriaValorParcelas(remessas).ToString()) ?? "0",
                SomatoriaQuantidadeMoedas = 0,
                NumeroAvisoDebito = 0
            };
        }

        /// <summary>
        /// Chooses the detail records by the row's payment-form code, using the same code groups as
        /// ConfigurarSegmentos: A plus B, J plus J52, N with its tax complement, or O. Codes
        /// outside every group fall through to J plus J52, although ConfigurarSegmentos assigns
        /// them no letter.
        /// </summary>
        private string GerarSegmento(DadosFinanceiroDdaRemessa remessa)
        {
            StringBuilder conteudo = new StringBuilder();

            switch (remessa.DescricaoFormaPagamentoDda)
            {
                case "01":
                case "03":
                case "10":
                case "41":
                case "45":
                case "47":
                    conteudo.Append(GerarSegmentoAB(remessa));
                    break;
                case "30":
                case "31":
                    conteudo.Append(GerarSegmentoJJ52(remessa));
                    break;
                case "16":
                case "17":
                case "18":
                    // GerarSegmentoN appends its records without line breaks, so the line ending
                    // for that group is added here; the other Gerar* methods end each record with
                    // their own line break.
                    conteudo.AppendLine(GerarSegmentoN(remessa));
                    break;
                case "11":
                    conteudo.Append(GerarSegmentoO(remessa));
                    break;
                default:
                    conteudo.Append(GerarSegmentoJJ52(remessa));
                    break;
            }

            return conteudo.ToString();
        }

        /// <summary>
        /// Writes the A record and then the B record. The increment after each Gerar() call numbers
        /// B one past A.
        /// </summary>
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            StringBuilder conteudo = new StringBuilder();

            conteudo.AppendLine(PopularSegmentoA(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;

            conteudo.AppendLine(PopularSegmentoB(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;

            return conteudo.ToString();
        }

        /// <summary>
        /// Fills the A record. The sequence number is the current per-batch count plus one, because
        /// the count is raised only after the record is rendered. The payment date falls back to
        /// the due date when DataPagamento holds the default DateTime value, and either is reduced
        /// to the digits of its short date string, so a dd/MM/yyyy culture yields ddMMyyyy. The
        /// amount is the digits of the decimal's text, e.g. 1234.56 becomes "123456".
        /// </summary>
        private SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoATed = new SegmentoA
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                TipoMovimento = "0",
                CodigoInstrucaoMovimento = remessa.CodigoMovimento.ToString(),
                CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                CodigoCamaraCentralizadora = ValidarCodigoCamaraCentralizadora(remessa.DescricaoFormaPagamentoDda),
                CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0",
                CodigoDigitoAgencia = " ",
                NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0",
                NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0",
                NumeroDigitoContaAgenciaConta = new string(' ', 1),
                NomeFavorecido = remessa.NomeFornecedor.ToUpper() ?? new string(' ', 1),
                SeuNumero = remessa.Codigo.ToString(),
                DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                QuantidadeMoeda = " ",
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NossoNumero = new string(' ', 1),
                Informacoes2 = new string(' ', 1),
                CodigoFinalidadeTed = "01",
                Aviso = " "
            };

            return segmentoATed;
        }

        /// <summary>
        /// Maps the payment-form code to the clearing-house code: "45" gives 9, "03" gives 18, "01"
        /// gives 0 and any other code gives 700. C# has no octal literals, so the leading zeros are
        /// ignored and the values are plain decimal integers.
        /// </summary>
        private int ValidarCodigoCamaraCentralizadora(string descricaoFormaPagamentoDda)
        {
            if (descricaoFormaPagamentoDda == "45") return 009;
            if (descricaoFormaPagamentoDda == "03") return 018;
            if (descricaoFormaPagamentoDda == "01") return 000;
            return 700;
        }

        /// <summary>
        /// Picks the B record variant. When the row names a favored entity with a positive code,
        /// that entity's registration data is loaded and used; otherwise the supplier fields on the
        /// row are used. In both paths code "45" produces the Pix variant instead, and the entity
        /// is passed to it only in the first path.
        /// </summary>
        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoEntidadeFavorecido != null && remessa.CodigoEntidadeFavorecido > 0)
            {
                var entidade = _buscaEntidadeServico.BuscarEntidade(Convert.ToInt32(remessa.CodigoEntidadeFavorecido));

                if (remessa.DescricaoFormaPagamentoDda == "45")
                {
                    return PopularSegmentoBPix(remessa, entidade);
                }
                else
                {
                    // The CEP is split into its first five digits and its last three, e.g.
                    // "12345678" gives "12345" and "678". A CEP with fewer than five digits makes
                    // Substring throw.
                    var segmentoBTedDocComplemento = new SegmentoBComum
                    {
                        NumeroLote = _contadorLotes,
                        NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                        TipoInscricao = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidade.NumeroCPFCNPJ))),
                        NumeroInscricao = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidade.NumeroCPFCNPJ),
                        Logradouro = " ",
                        Numero = entidade.NumeroEndereco.GetValueOrDefault(),
                        Complemento = entidade.DescricaoComplemento ?? new string(' ', 1),
                        Bairro = UtilitarioTexto.RemoverAcentos(entidade.Bairro?.ToUpper() ?? new string(' ', 1)),
                        Cidade = UtilitarioTexto.RemoverAcentos(entidade.Cidades.Nome.ToUpper() ?? new string(' ', 1)),
                        Cep = RemoverCaracteresAlfanumericos(entidade.CEP).Substring(0, 5),
                        ComplementoCep = RemoverCaracteresAlfanumericos(entidade.CEP).Substring(RemoverCaracteresAlfanumericos(entidade.CEP).Length - 3),
                        Estado = entidade.Cidades.Uf.ToUpper(),
                        Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                        ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString())
                    };

                    return segmentoBTedDocComplemento;
                }
            }
            else
            {
                if (remessa.DescricaoFormaPagamentoDda == "45")
                {
                    return PopularSegmentoBPix(remessa);
                }

                var model = new SegmentoBComum
                {
                    NumeroLote = _contadorLotes,
                    NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                    TipoInscricao = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor))),
                    NumeroInscricao = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor),
                    Logradouro = " ",
                    Numero = int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroFornecedor ?? ""), out var numeroFornecedor) ? numeroFornecedor : 0,
                    Complemento = " ",
                    Bairro = " ",
                    Cidade = " ",
                    Cep = (RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(0, 5)),
                    ComplementoCep = (RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Length - 3)),
                    Estado = remessa.UfFornecedor.ToUpper(),
                    Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                    ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString())
                };

                return model;
            }
        }

        /// <summary>
        /// Fills the Pix B record. The key is the one flagged as default for the entity of the
        /// payable title found by CodigoLancamento, and this lookup does not use the entity
        /// argument. The inscription uses the passed entity's document when there is one, otherwise
        /// the supplier's document on the row. The same document is handed to ObterChavePix for
        /// CPF/CNPJ keys, and the initiation form is the numeric value of the key type.
        /// </summary>
        private SegmentoB PopularSegmentoBPix(DadosFinanceiroDdaRemessa remessa, Entidade entidade = null)
        {
            var dadosPix = _repositorioFinanceiro.ObterEntidade<EntidadeChavePix>($"CD_ENTIDADE = {_repositorioFinanceiro.ObterTituloAPagar(remessa.CodigoLancamento).CodigoEntidade} AND X_CHAVE_PADRAO = 1");

            var segmentoBPix = new SegmentoBPix
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                TipoInscricao = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidade?.NumeroCPFCNPJ ?? remessa.NumeroCpfCnpjFornecedor))),
                NumeroInscricao = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidade?.NumeroCPFCNPJ ?? remessa.NumeroCpfCnpjFornecedor),
                FormaIniciacao = (int)dadosPix.CodigoTipoChave,
                ChavePix = ObterChavePix(dadosPix, UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidade?.NumeroCPFCNPJ ?? remessa.NumeroCpfCnpjFornecedor)),
            };
            return segmentoBPix;
        }

        /// <summary>
        /// Turns the stored key into the text sent to the bank according to its type. CPF/CNPJ keys
        /// are replaced by the unformatted document passed in rather than the stored key text, and
        /// any other type is returned exactly as stored.
        /// </summary>
        private string ObterChavePix(EntidadeChavePix dadosPix, string cpfCnpj)
        {
            switch (dadosPix.CodigoTipoChave)
            {
                // Phone keys get a leading "+" and the country prefix 55 unless they are longer
                // than a national number (11 digits) and already start with "55". For example,
                // "(11) 98765-4321" becomes "+5511987654321".
                case TipoChavePix.Telefone:
                    var chavePixTelefone = dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra();
                    return $"+{(chavePixTelefone.Length > 11 && chavePixTelefone.StartsWith("55") ? "" : "55")}{dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra()}";
                case TipoChavePix.CpfCnpj:
                    return cpfCnpj;
                default:
                    return dadosPix.DescricaoChave;
            }
        }

        /// <summary>
        /// Writes the J record and then J52, incrementing the per-batch count after each so that
        /// J52 is numbered one past J.
        /// </summary>
        private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            StringBuilder conteudo = new StringBuilder();
            conteudo.AppendLine(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;
            conteudo.AppendLine(PopularSegmentoJ52(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;

            return conteudo.ToString();
        }

        /// <summary>
        /// The barcode is used trimmed when present; otherwise FormatarLinhaDigitavel rearranges
        /// the digits of the typed line. With neither, "0" is passed on and comes back unchanged
        /// because it is shorter than 44 characters. The company document number is the parcel code
        /// from BuscarCodigoParcela, which is null when no parcel matches.
        /// </summary>
        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJModel = new SegmentoJ
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel?.Trim() ?? "0")),
                CodigoInstrucaoMovimento = remessa.CodigoMovimento,
                NomeBeneficiario = remessa.NomeFornecedor.ToUpper(),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorTitulo = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela)
            };
            return segmentoJModel;
        }

        /// <summary>
        /// Fills the J52 complement with the company as payer and the supplier as beneficiary; the
        /// Pagadorr fields carry the company's data a second time. Inscription types follow
        /// ObterTipoIncricao, so an 11-digit CPF gives 1 and a 14-digit CNPJ gives 2.
        /// </summary>
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJModel = new SegmentoJ52
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                PagadorInscricaoTipo = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa))),
                PagadorInscricaoNumero = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                PagadorNome = remessa.NomeEmpresa.ToUpper(),
                BeneficiarioInscricaoTipo = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor))),
                BeneficiarioInscricaoNumero = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjFornecedor),
                BeneficiarioNome = remessa.NomeFornecedor.ToUpper(),
                CodigoMovimentoRemessa = " ",
                PagadorrInscricaoTipo = int.Parse(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa))),
                PagadorrInscricaoNumero = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                PagadorrNome = remessa.NomeEmpresa.ToUpper()
            };

            return segmentoJModel;
        }

        /// <summary>
        /// Writes the N record and then, by payment-form code, one tax complement: N1 for "17", N2
        /// for "16" and N3 for "18". Other codes add nothing after the N record.
        /// </summary>
        private string GerarSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            StringBuilder conteudo = new StringBuilder();

            conteudo.Append(PopularSegmentoN(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;

            switch (financeiroDdaRemessa.DescricaoFormaPagamentoDda)
            {
                case "17":
                    conteudo.Append(PopularSegmentoN1(financeiroDdaRemessa).Gerar());
                    break;
                case "16":
                    conteudo.Append(PopularSegmentoN2(financeiroDdaRemessa).Gerar());
                    break;
                case "18":
                    conteudo.Append(PopularSegmentoN3(financeiroDdaRemessa).Gerar());
                    break;
                default:
                    break;
            }

            return conteudo.ToString();
        }

        /// <summary>
        /// The movement code is left-padded to two characters, so 5 becomes "05". The payment date
        /// uses the same fallback to the due date as the A and J records.
        /// </summary>
        private SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentON = new SegmentoN
            {
                LoteServico = _contadorLotes,
                SequencialRegistroLote = _contadorSegmentosPorLote + 1,
                NomeEmpresa = remessa.NomeFornecedor ?? " ",
                DataPagamento = remessa.DataPagamento != default ? RemoverLetras(remessa.DataPagamento.ToShortDateString()) : RemoverLetras(remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                CodigoMovimento = remessa.CodigoMovimento.ToString().PadLeft(2, '0'),
                SeuNumero = remessa.Codigo.ToString()
            };

            return segmentON;
        }

        /// <summary>
        /// Fills the N1 complement. The INSS amount is ValorInss when it is positive. Otherwise it
        /// is the whole parcel value when ValorOutrasEntidades is zero, and "0" in any other case.
        /// For example, ValorInss 0, ValorOutrasEntidades 0 and a parcel of 300.00 give "30000".
        /// The competence period is the issue date written as MMyyyy.
        /// </summary>
        private SegmentoN1 PopularSegmentoN1(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoN1
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString() ?? " ",
                TipoIdentificacaoEmpresa = Convert.ToInt16(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa))),
                IdentificacaoContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa.ToString()) ?? "0",
                CodigoIdentificacaoTributo = "17",
                DataEmissao = remessa.DataEmissao.ToString("MMyyyy"),
                ValorPrevistoPagamentoInss = remessa.ValorInss > 0 ? ObterSomenteNumeros(remessa.ValorInss.ToString()) : remessa.ValorOutrasEntidades == 0 ? ObterSomenteNumeros(remessa.ValorParcela.ToString()) : "0",
                ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString()),
                AtualizacaoMonetaria = "0",
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = ""
            };
        }

        /// <summary>
        /// Fills the N2 complement. Here a document longer than 11 digits gives type 1 and any
        /// other gives 2, the reverse of the values ObterTipoIncricao returns. Revenue code and
        /// reference come from the title parcel for CodigoLancamento, fetched separately for each
        /// field, with "0" when missing. The period is the issue date as ddMMyyyy.
        /// </summary>
        private SegmentoN2 PopularSegmentoN2(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoN2
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoEmpresa = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa).Length > 11 ? 1 : 2,
                IdentificacaoContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa),
                CodigoIdentificacaoTributo = "16",
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                NumeroReferencia = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).CodigoReferencia ?? "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToString("ddMMyyyy")),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = ""
            };
        }

        /// <summary>
        /// Fills the N3 complement. Gross revenue and its accumulated percentage are always sent as
        /// "0". Parcel value, fine and interest are the digits of their decimal text, and the
        /// period is the issue date as ddMMyyyy.
        /// </summary>
        private SegmentoN3 PopularSegmentoN3(DadosFinanceiroDdaRemessa remessa)
        {
            return new SegmentoN3
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoIdentificacaoEmpresa = Convert.ToInt16(ObterTipoIncricao(UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa))),
                NumeroCpfCnpjEmpresa = UtilitarioTexto.RemoverFormatacaoCnpjCpf(remessa.NumeroCpfCnpjEmpresa.ToString()) ?? "0",
                CodigoIdentificacaoDarfSimples = "18",
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                ValorReceitaBruta = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorParcela = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = ""
            };
        }

        /// <summary>
        /// Writes the single O record and counts it in the current batch.
        /// </summary>
        private string GerarSegmentoO(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            StringBuilder conteudo = new StringBuilder();

            conteudo.AppendLine(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            _contadorSegmentosPorLote++;

            return conteudo.ToString();
        }

        /// <summary>
        /// The payment date comes from ObterDataPagamento and the barcode from
        /// ValidarCodigoDeBarras. The supplier name is trimmed and falls back to a single space
        /// when null.
        /// </summary>
        private SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoO = new SegmentoO
            {
                NumeroLote = _contadorLotes,
                NumeroSequencial = _contadorSegmentosPorLote + 1,
                TipoMovimento = 0,
                CodigoInstrucaoMovimento = remessa.CodigoMovimento,
                CodigoBarras = ValidarCodigoDeBarras(remessa),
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
        /// Prefers the stored barcode, stripped of punctuation. Otherwise the stripped typed line
        /// is read as four 12-character blocks: the first 11 characters of each block are kept and
        /// the 12th is dropped, giving 44 characters from a 48-character line. A stripped line
        /// shorter than 47 characters makes Substring throw. With neither value, a single space is
        /// returned.
        /// </summary>
        private string ValidarCodigoDeBarras(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                return remessa.CodigoBarras.Trim().RemoverPontosTracosParentesesBarra();
            }
            else if (remessa.LinhaDigitavel != null)
            {
                var codigoBarras = remessa.LinhaDigitavel.Trim().RemoverPontosTracosParentesesBarra();
                return codigoBarras.Substring(0, 11) + codigoBarras.Substring(12, 11) + codigoBarras.Substring(24, 11) + codigoBarras.Substring(36, 11);
            }
            else
            {
                return new string(' ', 1);
            }
        }

        /// <summary>
        /// The first loaded row supplies the file header, so an empty selection leaves dadosDda
        /// null for GerarHeaderArquivo to dereference. ConfigurarSegmentos must run before the
        /// ordering because it sets TipoSegmento. Only the per-batch counter is reset here, so a
        /// second call on the same instance continues batch and record numbering from the first
        /// call.
        /// </summary>
        public StringBuilder GerarDda()
        {
            var conteudo = new StringBuilder();
            var dadosDda = _dadosRemessa.FirstOrDefault();

            ConfigurarSegmentos(_dadosRemessa);
            // Sorting by segment letter before grouping fixes the batch order. Enumerable.GroupBy
            // keeps keys in the order they first appear, so each wallet's batch is placed by the
            // lowest letter among its rows, and rows without a letter sort first. Rows within a
            // batch keep their loaded order, since they are re-selected from the unsorted list.
            var carteiras = _dadosRemessa.OrderBy(x => x.TipoSegmento).GroupBy(item => item.CodigoCarteira).Select(g => g.Key).ToList();

           conteudo.AppendLine(GerarHeaderArquivo(dadosDda).Gerar());

            foreach (var carteira in carteiras)
            {
                var lista = _dadosRemessa.Where(item => item.CodigoCarteira == carteira).ToList();
                var remessa = lista.First();
                // Reset before the header so that the batch's detail records start at sequence 1.
                // _contadorLotes rises only after the header, so the header is numbered one ahead
                // and the records and trailer share the new value.
                _contadorSegmentosPorLote = 0;
                conteudo.AppendLine(GerarHeaderLote(remessa).Gerar());
                _contadorLotes++;

                foreach (var dda in lista)
                {
                    conteudo.Append(GerarSegmento(dda));
                }

                conteudo.AppendLine(GerarTrailerLote(lista).Gerar());
                // Added after the trailer so that GerarTrailerArquivo sees the detail records of
                // every batch.
                _contadorSegmentosTotal += _contadorSegmentosPorLote;
            }
            conteudo.AppendLine(GerarTrailerArquivo().Gerar());

            return conteudo;
        }

        /// <summary>
        /// Stamps each row's TipoSegmento with A, J, N or O from the same code groups GerarSegmento
        /// switches on. A code outside every group leaves the field as loaded. The groups are
        /// disjoint, so at most one assignment applies to a row.
        /// </summary>
        private void ConfigurarSegmentos(List<DadosFinanceiroDdaRemessa> dadosRemessa)
        {
            List<string> cTed_C1 = new List<string>()
                {
                    "01",
                    "03",
                    "10",
                    "41",
                    "45",
                    "47"
                };
            List<string> cTax = new List<string>()
                {
                    "30",
                    "31"
                };
            List<string> cTributo = new List<string>()
                {
                    "16",
                    "17",
                    "18"
                };
            List<string> cOutro = new List<string>()
                {
                    "11"
                };

            foreach (var remessa in dadosRemessa)
            {
                if(cTed_C1.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "A";
                }

                if (cTax.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "J";
                }

                if (cTributo.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "N";
                }

                if (cOutro.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "O";
                }
            }
        }

        /// <summary>
        /// Concatenates the bank, agency and agreement numbers, left-padded with zeros to at least
        /// 4, 4 and 12 digits. If the conversions yield 33, 1234 and 98765, the result is "0033" +
        /// "1234" + "000000098765", 20 characters.
        /// </summary>
        private string ObterCodigoConvenioBanco(DadosFinanceiroDdaRemessa dadosDda)
        {
            var numeroDoBanco = dadosDda.NumeroBancoEmpresa.ToInt().ToString().PadLeft(4, '0');
            var numeroDaAgencia = dadosDda.NumeroAgenciaEmpresa.ToInt().ToString().PadLeft(4, '0');
            var numeroConvenio = dadosDda.NumeroConvenioDda.ToLongNew().ToString().PadLeft(12, '0');
            return numeroDoBanco + numeroDaAgencia + numeroConvenio;
        }

        /// <summary>
        /// Chooses the launch form for a batch header. A row with a barcode gives 30 when the
        /// barcode starts with "033" and 31 otherwise; a barcode shorter than three characters
        /// makes Substring throw. Without a barcode, the payment-form code is parsed as an integer,
        /// so "03" gives 3. A blank code gives 0, and a non-numeric one throws FormatException.
        /// </summary>
        private int ValidarFormaLancamento(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                if (remessa.CodigoBarras.Substring(0, 3) == "033")
                {
                    return 30;
                }
                else if (remessa.CodigoBarras.Substring(0, 3) != "033")
                {
                    return 31;
                };
            }
            if (string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda))
            {
                return 0;
            }
            return int.Parse(remessa.DescricaoFormaPagamentoDda);
        }

        /// <summary>
        /// Returns 31 for the A/B codes, 10 for the tax codes and 30 for everything else, including
        /// the J and O codes. As elsewhere, the leading zeros in the literals have no effect.
        /// </summary>
        private int ValidarVersaoLayout(DadosFinanceiroDdaRemessa remessa)
        {
            var cTed_C1 = new List<string>();
            cTed_C1.Add("01");
            cTed_C1.Add("03");
            cTed_C1.Add("10");
            cTed_C1.Add("41");
            cTed_C1.Add("45");
            cTed_C1.Add("47");

            var cTributo = new List<string>()
                {
                    "16",
                    "17",
                    "18"
                };

            if (cTed_C1.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                return 031;
            }
            else if (cTributo.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                return 010;
            }
            return 030;
        }

        /// <summary>
        /// Loads every row whose Codigo is among the given codes. Repeated codes in the list do not
        /// repeat rows, and an empty list yields no rows.
        /// </summary>
        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros)
        {
           return _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.Codigo)).ToList();
        }

        /// <summary>
        /// Reads the service type from the wallet record referenced by the row.
        /// </summary>
        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            return _repositorioFinanceiro.ObterEntidade<Carteira>(remessa.CodigoCarteira).TipoServico;
        }

        /// <summary>
        /// Strips everything but digits, e.g. "1.234,56" becomes "123456". Null passes through as
        /// null, so a caller's ?? "0" fallback applies only when the input itself was null.
        /// </summary>
        private string ObterSomenteNumeros(string linha)
        {
            return linha != null ? Regex.Replace(linha, @"[^0-9]", "") : null;
        }

        /// <summary>
        /// Splits on every non-digit and joins the pieces, keeping only the digits, e.g.
        /// "12.345-678" gives "12345678". Regex.Split throws on null, so CEP inputs must be
        /// present.
        /// </summary>
        private string RemoverCaracteresAlfanumericos(string texto)
        {
            return string.Join("", Regex.Split(texto, @"[^\d]"));
        }

        /// <summary>
        /// Classifies a digit-only document by length: up to 11 characters gives "1" and longer
        /// gives "2", so a 14-digit CNPJ yields "2". Callers parse the result for the numeric
        /// record fields. A null input throws on Length.
        /// </summary>
        private string ObterTipoIncricao(string texto)
        {
            if (texto.Length <= 11)
            {
                return "1";
            }
            return "2";
        }

        /// <summary>
        /// Plain sum of the parcel values; an empty list gives 0.
        /// </summary>
        private decimal ObterSomatoriaValorParcelas(List<DadosFinanceiroDdaRemessa> remessas)
        {
            decimal somatoria = 0;
            foreach (var remessa in remessas)
            {
                somatoria += remessa.ValorParcela;
            }
            return somatoria;
        }

        /// <summary>
        /// Finds the parcel with the given number under the given payable title and returns its
        /// code as text. It returns null when there is none and takes the first match if several
        /// exist.
        /// </summary>
        private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
        {
            var parcela = (from lancamento in _contexto.TituloPagar
                           from parcelas in _contexto.TitulosPagarParcelas.Where(x => x.CodigoLancamento == lancamento.Codigo)
                           where lancamento.Codigo == codigoLancamento && parcelas.Numero == numeroParcela
                           select parcelas.Codigo.ToString()).FirstOrDefault();

            return parcela;
        }

        /// <summary>
        /// Same digit filter as RemoverCaracteresAlfanumericos. It is used on short date strings,
        /// so the digit order follows the current culture's date pattern.
        /// </summary>
        private string RemoverLetras(string texto)
        {
            return string.Join("", Regex.Split(texto, @"[^\d]"));
        }

        /// <summary>
        /// Rebuilds a 44-digit barcode from a typed boleto line; input shorter than 44 is returned
        /// unchanged. For the standard 47-digit line it takes the first 4 digits, 15 digits from
        /// offset 32, then the free-field digits at 4–8, 10–19 and 21–30, dropping the check digits
        /// at 9, 20 and 31: 4 + 15 + 5 + 10 + 10 = 44. An input of exactly 44 digits takes 12
        /// digits from offset 32, yields 41 and is left-padded with zeros to 44. Lengths 45 and 46
        /// make Substring throw.
        /// </summary>
        private string FormatarLinhaDigitavel(string linhaDigitavel)
        {
            int tamanhoBoleto = 44;
            if(linhaDigitavel.Length < tamanhoBoleto)
            {
                return linhaDigitavel;
            }
            var codigoBarras = new StringBuilder();

            codigoBarras.Append(linhaDigitavel.Substring(0, 4));
            codigoBarras.Append((linhaDigitavel.Length == 44) ? linhaDigitavel.Substring(32, 12) : linhaDigitavel.Substring(32, 15));
            codigoBarras.Append(linhaDigitavel.Substring(4, 5));
            codigoBarras.Append(linhaDigitavel.Substring(10, 10));
            codigoBarras.Append(linhaDigitavel.Substring(21, 10));
            var caracteres = codigoBarras.ToString();

            return caracteres.PadLeft(tamanhoBoleto, '0');
        }

        /// <summary>
        /// Writes the payment date as ddMMyyyy when it is later than the threshold parsed from the
        /// literal, and the due date otherwise. The threshold is parsed with the current culture.
        /// </summary>
        private string ObterDataPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            return !string.IsNullOrEmpty(remessa.DataPagamento.ToString()) && remessa.DataPagamento > Convert.ToDateTime("01/01/1900") ? remessa.DataPagamento.ToString("ddMMyyyy") : remessa.DataVencimento.ToString("ddMMyyyy");
        }
    }
}
