/*
 * Builds the text of a Banco do Brasil payment remittance file from the DDA remittance rows whose
 * codes are passed to the constructor. GerarDda drives the whole process. It tags each row with a
 * segment letter and writes a file header from the first row. It then writes one lot per wallet
 * (CodigoCarteira), each made of a lot header, the detail records chosen by each row's payment
 * form code, and a lot trailer, and ends with a file trailer. Each record object is filled here
 * and turned into its line by its own Gerar call. Three counter fields are shared state: builders
 * read them for lot and sequence numbers and raise them as records are written, so records must be
 * produced in GerarDda's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ninject;
using nMivorio.Utils;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.GeradorArquivoTexto;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Arquivo;
using Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Lote;
using Mivorio.Empresarial.Negocios.Cadastros;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaBancoDoBrasilServico
    {
        /// <summary>
        /// Database context resolved from the IoC kernel. It is used to load the remittance rows
        /// and, through BuscaEntidadeServico and BuscarCodigoParcela, for lookups while records are
        /// built.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Rows loaded once in the constructor. GerarDda reads them, and ConfigurarSegmentos writes
        /// TipoSegmento on them.
        /// </summary>
        private readonly List<DadosFinanceiroDdaRemessa> _dadosRemessa;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;

        /// <summary>
        /// Lots opened so far. It is raised right after each lot header, so while a lot's segments
        /// and trailer are built it equals that lot's number. None of the counters is reset at the
        /// start of GerarDda, so a second call on the same instance continues from the first call's
        /// counts.
        /// </summary>
        private int _contadorLotes;
        /// <summary>
        /// Detail records of all finished lots, added as each lot closes. Lot headers, lot trailers
        /// and the file header and trailer are not included.
        /// </summary>
        private int _contadorSegmentosTotal;
        /// <summary>
        /// Detail records written in the current lot, zeroed at each new lot. Builders use it plus
        /// one as the record's sequence number before it is raised.
        /// </summary>
        private int _contadorSegmentosPorLote;

        /// <summary>
        /// The context must be assigned first, because BuscarRemessas queries it. The remittance
        /// rows are read here, not in GerarDda.
        /// </summary>
        public GeracaoDdaBancoDoBrasilServico(IRepositorioBase repositorio, List<int> parametros, int codigoEmpresa)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _dadosRemessa = BuscarRemessas(parametros);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
        }

        #region [ Header Arquivo ]
        /// <summary>
        /// Fills the file header from one row's company data; GerarDda passes the first loaded row.
        /// The company registration type is fixed to 2 whatever the document's length, while the
        /// lot header derives it from the digit count.
        /// </summary>
        private HeaderArquivo GerarHeaderArquivo(DadosFinanceiroDdaRemessa remessa)
        {
            var header = new HeaderArquivo();

            header.NumeroRegistro = 00;
            header.TipoInscricaoEmpresa = "2"; //0 – Isento/Não Informado
                                               //1 – CPF
                                               //2 – CNPJ
                                               //3 – PIS/PASEP
            header.NumeroInscricaoEmpresa = $"{remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()}";
            header.CodigoConvenioBanco = ObterConvenioBancoDoBrasil(remessa);
            // The agency is left-padded with zeros to five characters, so "1234" becomes "01234"
            // and a null agency becomes "00000". The other account fields fall back to "0" when
            // null.
            header.CodigoAgenciaMantenedoraConta = (remessa.NumeroAgenciaEmpresa ?? string.Empty).PadLeft(5, '0').ToString();
            header.NumeroDigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            header.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            header.NumeroDigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            header.NomeEmpresa = (remessa.NomeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            header.NomeBanco = "Banco do Brasil";
            header.DataGeracao = DateTime.Now.ToString("ddMMyyyy");
            header.HoraGeracao = DateTime.Now.ToString("HHmmss");
            header.Sequencial = "1";

            return header;
        }
        #endregion

        #region [ Trailer Arquivo ]
        /// <summary>
        /// The file's record count adds every detail record, two records per lot (its header and
        /// trailer), and two for the file header and trailer. Example: two lots with 6 and 4 detail
        /// records give 10 + 4 + 2 = 16.
        /// </summary>
        private TrailerArquivo GerarTrailerArquivo()
        {
            var romaneios = 2;
            var lotes = _contadorLotes * 2;

            return new TrailerArquivo
            {
                QuantidadeLotes = _contadorLotes,
                QuantidadeRegistroArquivo = _contadorSegmentosTotal + lotes + romaneios
            };
        }
        #endregion

        #region [ Header Lote ]
        /// <summary>
        /// Builds a lot header from the first row of a wallet's group. Service type, layout version
        /// and launch form therefore all come from that one row, even when other rows of the wallet
        /// use other payment forms.
        /// </summary>
        private HeaderLote GerarHeaderLote(DadosFinanceiroDdaRemessa remessa)
        {
            var loteHeader = new HeaderLote();

            // GerarDda raises the lot counter only after this header is built. Adding one here
            // gives the same number the lot's segments and trailer read later, for example 1 for
            // the first lot.
            loteHeader.LoteServico = _contadorLotes + 1;
            loteHeader.TipoServico = ObterTipoServico(remessa);
            loteHeader.VersaoLayout = ValidarVersaoLayout(remessa);
            loteHeader.FormaLancamento = ValidarFormaLancamento(remessa);
            loteHeader.TipoInscricaoEmpresa = ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf());
            loteHeader.NumeroInscricaoEmpresa = $"{remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()}";
            loteHeader.CodigoConvenioBanco = ObterConvenioBancoDoBrasil(remessa);
            loteHeader.NumeroAgenciaMantenedoraConta = remessa.NumeroAgenciaEmpresa ?? "0";
            loteHeader.DigitoVerificadorAgencia = remessa.NumeroAgenciaDigitoVerificadorEmpresa ?? "0";
            loteHeader.NumeroContaCorrente = remessa.NumeroContaCorrenteEmpresa ?? "0";
            loteHeader.DigitoVerificadorConta = remessa.NumeroContaCorrenteDigitoVerificadorEmpresa ?? "0";
            loteHeader.NomeEmpresa = (remessa.NomeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            loteHeader.Mensagem = " ";
            loteHeader.Logradouro = (remessa.EnderecoEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            loteHeader.Numero = remessa.NumeroEmpresa ?? "0";
            loteHeader.Complemento = (remessa.ComplementoEmpresa ?? new string(' ', 1)).RemoverAcentos();
            loteHeader.Cidade = (remessa.CidadeEmpresa.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
            // CEP keeps every digit of the company ZIP code, and the complement takes the three
            // digits at positions 5 to 7. For example, "12345-678" becomes "12345678" with
            // complement "678". The digit string must be at least eight long, or Substring throws.
            loteHeader.CEP = RemoverCaracteresAlfanumericos(remessa.CepEmpresa);
            loteHeader.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Substring(5, 3);
            loteHeader.Estado = remessa.UfEmpresa ?? new string(' ', 1);

            return loteHeader;
        }

        #endregion

        #region [ Trailer Lote ]
        /// <summary>
        /// Example: three rows written as A and B pairs leave _contadorSegmentosPorLote at 6, so
        /// the lot reports 8 records.
        /// </summary>
        private TrailerLote GerarTrailerLote(List<DadosFinanceiroDdaRemessa> remessas)
        {
            var trailerLote = new TrailerLote();

            trailerLote.LoteServico = _contadorLotes;
            trailerLote.QuantidadeRegitrosLote = _contadorSegmentosPorLote + 2; //Apenas 2 que são o Header e o Trailer do lote. Não faz parte da conta dos segmentos
            // The total is the plain sum of ValorParcela with the separator stripped, so 150.50 +
            // 20.00 = 170.50 becomes "17050". The number of digits follows the decimals stored in
            // the values: 100 + 50 would give "150".
            trailerLote.SomatoriaValores = ObterSomenteNumeros(ObterSomatoriaValorParcelas(remessas).ToString()) ?? "0";
            trailerLote.SomatoriaQuantidadeMoedas = 0;
            trailerLote.NumeroAvisoDebito = 0;

            return trailerLote;
        }

        #endregion

        #region [ Gerar Segmento ]
        /// <summary>
        /// Chooses the detail records for one row from its payment form code alone; the
        /// TipoSegmento set by ConfigurarSegmentos plays no part here. The first group of codes
        /// gets A and B pairs, codes 30 and 31 get J and J-52 pairs, and code 11 gets a single O
        /// record.
        /// </summary>
        private string GerarSegmento(DadosFinanceiroDdaRemessa remessa)
        {
            var segmento = new StringBuilder();
            switch (remessa.DescricaoFormaPagamentoDda)
            {
                case "01":
                case "03":
                case "05":
                case "06":
                case "10":
                case "41":
                case "43":
                case "44":
                case "45":
                case "47":
                    segmento.Append(GerarSegmentoAB(remessa));
                    break;
                case "30":
                case "31":
                    segmento.Append(GerarSegmentoJJ52(remessa));
                    break;
                case "11":
                    segmento.Append(GerarSegmentoO(remessa));
                    break;
                // Any other code, null included, is written as a J and J-52 pair.
                default:
                    segmento.Append(GerarSegmentoJJ52(remessa));
                    break;
            }

            return segmento.ToString();
        }
        #endregion

        #region [ Gerar Segmento A e B ]
        /// <summary>
        /// Each record takes its sequence number from the counter before the counter is raised.
        /// With the counter at 0, the A record gets 1, the B record 2, and the next row's A record
        /// 3. Both lines end with a line break.
        /// </summary>
        private string GerarSegmentoAB(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentoAB = new StringBuilder();

            segmentoAB.AppendLine(PopularSegmentoA(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;
            segmentoAB.AppendLine(PopularSegmentoB(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;

            return segmentoAB.ToString();
        }

        /// <summary>
        /// Fills the account-credit detail record. The payment date is DataPagamento unless it
        /// equals default(DateTime), in which case the due date is used. The short date string
        /// follows the current culture and only its digits are kept, so dd/MM/yyyy yields ddMMyyyy.
        /// The amount keeps only the digits of ValorParcela (1234.56 gives "123456"), and SeuNumero
        /// carries the row's own code.
        /// </summary>
        private SegmentoA PopularSegmentoA(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoA = new SegmentoA
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                TipoMovimento = "0", //Padrão
                CodigoInstrucaoMovimento = remessa.CodigoMovimento.ToString(),
                CodigoBancoFavorecido = _repositorioFinanceiro.ObterNumeroBancoDestino(remessa.CodigoLancamento) ?? "0",
                CodigoCamaraCentralizadora = ValidarCodigoCamaraCentralizadora(remessa.DescricaoFormaPagamentoDda), //018 – DOC; 700 – C/C; 000 – TED.
                CodigoAgencia = remessa.NumeroAgenciaFornecedor ?? "0",
                CodigoDigitoAgencia = remessa.DigitoVerificadorAgencia ?? " ",
                NumeroContaCorrente = remessa.NumeroContaCorrenteFornecedor ?? "0",
                NumeroDigitoContaCorrente = remessa.DigitoVerificadorFornecedor ?? "0",
                NumeroDigitoContaAgenciaConta = new string(' ', 1),
                NomeFavorecido = remessa.NomeFornecedor.ToUpper() ?? new string(' ', 1),
                DataPagamento = RemoverLetras(!remessa.DataPagamento.Equals(default(DateTime)) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                QuantidadeMoeda = "0",
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NossoNumero = new string(' ', 1),
                SeuNumero = remessa.Codigo.ToString(),
                Informacoes2 = new string(' ', 1),
                CodigoFinalidadeTed = "01",
                Aviso = "0"
            };

            return segmentoA;
        }

        /// <summary>
        /// C# has no octal literals, so 009 and 018 are the integers 9 and 18. Codes 45, 03 and 01
        /// get 9, 18 and 0; every other code gets 700.
        /// </summary>
        private int ValidarCodigoCamaraCentralizadora(string descricaoFormaPagamentoDda)
        {
            if (descricaoFormaPagamentoDda == "45")
            {
                return 009;
            }
            if (descricaoFormaPagamentoDda == "03")
            {
                return 018;
            }
            if (descricaoFormaPagamentoDda == "01")
            {
                return 0;
            }

            return 700;
        }

        /// <summary>
        /// There are two paths. When the row names a favoured entity with a code above zero, the
        /// document, address and city come from that entity's record and its city. Otherwise they
        /// come from the row's supplier columns, with street, complement, district and city left as
        /// spaces. On both paths, code 45 produces the Pix variant instead of the common record.
        /// </summary>
        private SegmentoB PopularSegmentoB(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoEntidadeFavorecido != null)
            {
                if (remessa.CodigoEntidadeFavorecido > 0)
                {
                    var entidade = _buscaEntidadeServico.BuscarEntidade(Convert.ToInt32(remessa.CodigoEntidadeFavorecido));
                    // The city is looked up before the Pix check, so it is read even for Pix rows,
                    // which do not use it.
                    var cidade = _buscaEntidadeServico.BuscarCidadeEntidade(entidade.CodigoCidade);

                    if (remessa.DescricaoFormaPagamentoDda == "45")
                    {
                        return PopularSegmentoBPix(remessa, entidade);
                    }
                    else
                    {
                        var segmentoB = new SegmentoBComum();

                        segmentoB.NumeroLote = _contadorLotes;
                        segmentoB.NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1;
                        segmentoB.TipoInscricao = int.Parse(ObterTipoIncricao(entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf()));
                        segmentoB.NumeroInscricao = entidade.NumeroCPFCNPJ.RemoverFormatacaoCnpjCpf();
                        segmentoB.Logradouro = " ";
                        segmentoB.Numero = entidade.NumeroEndereco ?? 0;
                        segmentoB.Complemento = entidade.DescricaoComplemento ?? new string(' ', 1);
                        segmentoB.Bairro = (entidade.Bairro?.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
                        segmentoB.Cidade = (cidade.Nome.ToUpper() ?? new string(' ', 1)).RemoverAcentos();
                        // The ZIP code is reduced to digits and split into its first five and last
                        // three, so "12345-678" gives "12345" and "678". Fewer than five digits
                        // makes Substring throw.
                        segmentoB.Cep = RemoverCaracteresAlfanumericos(entidade.CEP).Substring(0, 5);
                        segmentoB.ComplementoCep = RemoverCaracteresAlfanumericos(entidade.CEP).Substring(RemoverCaracteresAlfanumericos(entidade.CEP).Length - 3);
                        segmentoB.Estado = cidade.Uf.ToUpper() ?? new string(' ', 1);
                        segmentoB.Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString());
                        segmentoB.ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString());

                        return segmentoB;
                    }
                }
            }

            // Reached when CodigoEntidadeFavorecido is null or not above zero.
            if (remessa.DescricaoFormaPagamentoDda == "45")
            {
                return PopularSegmentoBPix(remessa);
            }
            else
            {
                var segmentoB = new SegmentoBComum();
                segmentoB.NumeroLote = _contadorLotes;
                segmentoB.NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1;
                segmentoB.TipoInscricao = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf()));

                segmentoB.NumeroInscricao = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf();
                segmentoB.Logradouro = " "; //A princípio não necessário para pagamentos na C/C (Bradesco, Itaú, Santander, Caxa, Bgn, Sicoob, etc.).
                // A supplier number without digits is written as 0.
                segmentoB.Numero = int.TryParse(RemoverCaracteresAlfanumericos(remessa.NumeroFornecedor), out var numeroFornecedor) ? numeroFornecedor : 0;
                segmentoB.Complemento = " ";
                segmentoB.Bairro = " ";
                segmentoB.Cidade = " ";
                segmentoB.Cep = RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(0, 5);
                segmentoB.ComplementoCep = RemoverCaracteresAlfanumericos(remessa.CepFornecedor).Substring(RemoverCaracteresAlfanumericos(remessa.CepEmpresa).Length - 3);
                segmentoB.Estado = remessa.UfFornecedor.ToUpper();
                segmentoB.Vencimento = RemoverLetras(remessa.DataVencimento.ToShortDateString());
                segmentoB.ValorDocumento = ObterSomenteNumeros(remessa.ValorParcela.ToString());

                return segmentoB;
            }
        }
        /// <summary>
        /// Builds the Pix variant of segment B. The registration number comes from the passed
        /// entity when there is one, otherwise from the supplier CPF/CNPJ, and its type is 1 or 2
        /// by length.
        /// </summary>
        private SegmentoB PopularSegmentoBPix(DadosFinanceiroDdaRemessa remessa, Entidade entidade = null)
        {
            // The Pix key does not come from the favoured entity. The title to pay for the row's
            // CodigoLancamento supplies an entity code, and that entity's key row with
            // X_CHAVE_PADRAO = 1 is read. FormaIniciacao is the numeric value of that key's type.
            var dadosPix = _repositorioFinanceiro.ObterEntidade<EntidadeChavePix>($"CD_ENTIDADE = {_repositorioFinanceiro.ObterTituloAPagar(remessa.CodigoLancamento).CodigoEntidade} AND X_CHAVE_PADRAO = 1");

            var segmentoB = new SegmentoBPix
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                TipoInscricao = int.Parse(ObterTipoIncricao((entidade != null ? entidade.NumeroCPFCNPJ : remessa.NumeroCpfCnpjFornecedor).RemoverFormatacaoCnpjCpf())),
                NumeroInscricao = (entidade != null ? entidade.NumeroCPFCNPJ : remessa.NumeroCpfCnpjFornecedor).RemoverFormatacaoCnpjCpf(),
                FormaIniciacao = (int)dadosPix.CodigoTipoChave,
                ChavePix = ObterChavePix(dadosPix, (entidade != null ? entidade.NumeroCPFCNPJ : remessa.NumeroCpfCnpjFornecedor).RemoverFormatacaoCnpjCpf())
            };

            return segmentoB;
        }

        /// <summary>
        /// For phone keys, "55" is added unless the number is longer than a national one (11 digits)
        /// and already starts with "55", and a "+" is always prefixed. Example: "(11) 98765-4321" becomes "+5511987654321". A CNPJ key
        /// is replaced by the beneficiary's unformatted document number.
        /// </summary>
        private string ObterChavePix(EntidadeChavePix dadosPix, string cpfCnpj)
        {
            switch (dadosPix.CodigoTipoChave)
            {
                case TipoChavePix.Telefone:
                    var telefone = dadosPix.DescricaoChave.RemoverPontosTracosParentesesBarra();
                    return $"+{(telefone.Length > 11 && telefone.StartsWith("55") ? "" : "55")}{telefone}";
                case TipoChavePix.CpfCnpj:
                    return cpfCnpj;
                // Any other key type is sent exactly as stored.
                default:
                    return dadosPix.DescricaoChave;
            }
        }

        #endregion

        #region [ Gerar Segmento J e J-52 ]
        /// <summary>
        /// Writes a J record and its J-52 companion, each counted and each ending with a line
        /// break. Numbering works as in GerarSegmentoAB.
        /// </summary>
        private string GerarSegmentoJJ52(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentoJJ52 = new StringBuilder();

            segmentoJJ52.AppendLine(PopularSegmentoJ(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;
            segmentoJJ52.AppendLine(PopularSegmentoJ52(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;

            return segmentoJJ52.ToString();
        }

        private SegmentoJ PopularSegmentoJ(DadosFinanceiroDdaRemessa remessa)
        {
            // CodigoBarras takes the trimmed bar code when there is one. Only when it is null are
            // the digits of the typed line (or "0") passed to FormatarLinhaDigitavel.
            // NumeroDocumentoEmpresa is the instalment code found by BuscarCodigoParcela, or null
            // when no instalment matches.
            var segmentoJ = new SegmentoJ
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                CodigoBarras = remessa.CodigoBarras?.Trim() ?? FormatarLinhaDigitavel(ObterSomenteNumeros(remessa.LinhaDigitavel?.Trim() ?? "0")),
                CodigoInstrucaoMovimento = remessa.CodigoMovimento,
                NomeBeneficiario = remessa.NomeFornecedor.ToUpper(),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToShortDateString()),
                ValorTitulo = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                DataPagamento = RemoverLetras(!remessa.DataPagamento.Equals(default(DateTime)) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                NumeroDocumentoEmpresa = BuscarCodigoParcela(remessa.CodigoLancamento, remessa.NumeroParcela)
            };

            return segmentoJ;
        }

        /// <summary>
        /// Fills the J-52 companion. The company appears as payer and again as guarantor, and the
        /// supplier as beneficiary; each gets a type of 1 or 2 from its digit count.
        /// </summary>
        private SegmentoJ52 PopularSegmentoJ52(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoJ52 = new SegmentoJ52
            {
                NumeroLote = _contadorLotes,
                NumeroSequencialRegistroLote = _contadorSegmentosPorLote + 1,
                PagadorInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                PagadorInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                PagadorNome = remessa.NomeEmpresa.ToUpper(),
                BeneficiarioInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf())),
                BeneficiarioInscricaoNumero = remessa.NumeroCpfCnpjFornecedor.RemoverFormatacaoCnpjCpf(),
                BeneficiarioNome = remessa.NomeFornecedor.ToUpper(),
                CodigoMovimentoRemessa = remessa.CodigoMovimento.ToString(),
                AvalistaInscricaoTipo = int.Parse(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                AvalistaInscricaoNumero = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                AvalistaNome = remessa.NomeEmpresa.ToUpper()
            };
            return segmentoJ52;
        }

        #endregion

        #region [ Gerar Segmento N ]
        /// <summary>
        /// Writes an N record and then, for codes 17, 16 and 18, its N1, N2 or N3 complement; other
        /// codes get the N record alone. Only the N record raises the lot counter, and the lines
        /// are joined with Append rather than AppendLine.
        /// </summary>
        private string GerarSegmentoN(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            var segmentoN = new StringBuilder();

            segmentoN.Append(PopularSegmentoN(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;

            switch (financeiroDdaRemessa.DescricaoFormaPagamentoDda)
            {
                case "17":
                    segmentoN.Append(PopularSegmentoN1(financeiroDdaRemessa).Gerar());
                    break;
                case "16":
                    segmentoN.Append(PopularSegmentoN2(financeiroDdaRemessa).Gerar());
                    break;
                case "18":
                    segmentoN.Append(PopularSegmentoN3(financeiroDdaRemessa).Gerar());
                    break;
            }

            return segmentoN.ToString();
        }

        /// <summary>
        /// The name field carries the supplier name, or a space when it is null. The payment date
        /// follows the same rule as segment A, and the movement code is padded to two digits, so 5
        /// becomes "05".
        /// </summary>
        private SegmentoN PopularSegmentoN(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoN = new SegmentoN
            {
                LoteServico = _contadorLotes,
                SequencialRegistroLote = _contadorSegmentosPorLote + 1,
                NomeEmpresa = remessa.NomeFornecedor ?? " ",
                DataPagamento = RemoverLetras(!remessa.DataPagamento.Equals(default(DateTime)) ? remessa.DataPagamento.ToShortDateString() : remessa.DataVencimento.ToShortDateString()),
                ValorPagmaneto = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                CodigoMovimento = remessa.CodigoMovimento.ToString().PadLeft(2, '0'),
                SeuNumero = remessa.Codigo.ToString()
            };
            return segmentoN;
        }

        /// <summary>
        /// Fills the INSS complement. Its tribute identifier is fixed to 17, and DataEmissao
        /// supplies the competence as month and year (MMyyyy).
        /// </summary>
        private SegmentoN1 PopularSegmentoN1(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoN1 = new SegmentoN1();

            var CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela);
            segmentoN1.CodigoReceitaTributo = CodigoReceitaTributo.ToString() ?? " ";
            //0 – Isento/Não Informado
            //1 – CPF
            //2 – CNPJ
            //3 – PIS/PASEP
            segmentoN1.TipoIdentificacaoEmpresa = Convert.ToInt16(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf()));
            segmentoN1.IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.ToString().RemoverFormatacaoCnpjCpf() ?? "0";
            //01 – IPTU
            //02 – IPVA
            //03 – DPVAT
            //04 - Licenciamento
            //05 - ICMS
            //06 - ITR
            //07 – CSLL
            //08 – COFINS
            //09 – PIS/PASEP
            //10 - IR
            //16 - IR
            //17 - INSS
            //18 - SM
            //19 – ISP
            segmentoN1.CodigoIdentificacaoTributo = ("17");
            segmentoN1.DataEmissao = remessa.DataEmissao.ToString("MMyyyy");
            // The expected INSS amount is ValorInss when that is positive. Otherwise the whole
            // ValorParcela is used only if ValorOutrasEntidades is zero, and "0" is sent if it is
            // not. Example: INSS 0, other entities 0 and instalment 300.00 give "30000"; with
            // other entities at 50, the result is "0".
            segmentoN1.ValorPrevistoPagamentoInss = remessa.ValorInss > 0 ? ObterSomenteNumeros(remessa.ValorInss.ToString()) : remessa.ValorOutrasEntidades == 0 ? ObterSomenteNumeros(remessa.ValorParcela.ToString()) : "0";
            segmentoN1.ValorOutrasEntidades = ObterSomenteNumeros(remessa.ValorOutrasEntidades.ToString());
            segmentoN1.AtualizacaoMonetaria = "0";
            segmentoN1.UsoExclusivoFebraban = new string(' ', 1);
            segmentoN1.CodigoOcorrenciasRetorno = "";

            return segmentoN1;
        }

        /// <summary>
        /// Fills the DARF complement with tribute identifier 16. The revenue code and reference
        /// number come from the instalment record of the row's CodigoLancamento, which is read
        /// twice, and fall back to "0". The type is 2 for more than 11 digits and 1 otherwise, the
        /// same rule as ObterTipoIncricao. Calculated fine and interest go in as digits only.
        /// </summary>
        private SegmentoN2 PopularSegmentoN2(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoN2 = new SegmentoN2()
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).DescricaoCodigoReceita ?? "0",
                TipoIdentificacaoEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf().Length > 11 ? 2 : 1,
                IdentificacaoContribuinte = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf(),
                CodigoIdentificacaoTributo = ("16"),
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                NumeroReferencia = _repositorioFinanceiro.ObterTituloPagarParcela(remessa.CodigoLancamento).CodigoReferencia ?? "0",
                ValorPrincipal = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                DataVencimento = ObterSomenteNumeros(remessa.DataVencimento.ToString("ddMMyyyy")),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = ""
            };

            return segmentoN2;
        }

        /// <summary>
        /// Fills the simplified DARF complement with identifier 18. Gross revenue and its
        /// accumulated percentage are always "0", and the period comes from DataEmissao as
        /// ddMMyyyy.
        /// </summary>
        private SegmentoN3 PopularSegmentoN3(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoN3 = new SegmentoN3
            {
                CodigoReceitaTributo = _repositorioFinanceiro.ObterCodigoReceitaTributo(remessa.CodigoLancamento, remessa.NumeroParcela).ToString(),
                TipoIdentificacaoEmpresa = Convert.ToInt16(ObterTipoIncricao(remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf())),
                NumeroCpfCnpjEmpresa = remessa.NumeroCpfCnpjEmpresa.RemoverFormatacaoCnpjCpf() ?? "0",
                CodigoIdentificacaoDarfSimples = ("18"),
                PeriodoApuracao = remessa.DataEmissao.ToString("ddMMyyyy"),
                ValorReceitaBruta = "0",
                PercentualReceitaBrutaAcumulada = "0",
                ValorParcela = ObterSomenteNumeros(remessa.ValorParcela.ToString()) ?? "0",
                ValorMulta = ObterSomenteNumeros(remessa.ValorMultaCalculado.ToString()),
                ValorJuros = ObterSomenteNumeros(remessa.ValorJurosCalculado.ToString()),
                UsoExclusivoFebraban = new string(' ', 1),
                CodigoOcorrenciasRetorno = ""
            };

            return segmentoN3;
        }
        #endregion

        #region [ Gerar Segmento O ]
        //concessionaria
        private string GerarSegmentoO(DadosFinanceiroDdaRemessa financeiroDdaRemessa)
        {
            // Utility payments use a single O record, counted once and ending with a line break.
            var segmentoO = new StringBuilder();

            segmentoO.AppendLine(PopularSegmentoO(financeiroDdaRemessa).Gerar());
            ++_contadorSegmentosPorLote;

            return segmentoO.ToString();
        }

        /// <summary>
        /// Unlike segments A, J and N, the payment date here comes from ObterDataPagamento, which
        /// also falls back to the due date for dates on or before its cut-off. The due date is
        /// formatted directly as ddMMyyyy rather than through the culture's short date.
        /// </summary>
        private SegmentoO PopularSegmentoO(DadosFinanceiroDdaRemessa remessa)
        {
            var segmentoO = new SegmentoO
            {
                NumeroLote = _contadorLotes,
                NumeroSequencial = _contadorSegmentosPorLote + 1,
                TipoMovimento = 0, //Padrão
                CodigoInstrucaoMovimento = remessa.CodigoMovimento,
                CodigoBarras = ValidarCodigoDeBarras(remessa),
                NomeConcessionaria = remessa.NomeFornecedor?.RemoverCaracteresEspeciais() ?? new string(' ', 1),
                DataVencimento = remessa.DataVencimento.ToString("ddMMyyyy"),
                DataPagamento = ObterDataPagamento(remessa),
                ValorPagamento = ObterSomenteNumeros(remessa.ValorParcela.ToString()),
                SeuNumero = remessa.Codigo.ToString(),
                NossoNumero = new string(' ', 1)
            };
            return segmentoO;
        }
        #endregion

        #region [ Métodos Privados ]
        /// <summary>
        /// Loads the rows whose Codigo is in parametros. A code repeated there still yields its row
        /// once, and unknown codes are skipped. No ordering is applied, so the row GerarDda treats
        /// as first is whichever the query returns first.
        /// </summary>
        private List<DadosFinanceiroDdaRemessa> BuscarRemessas(List<int> parametros) => _contexto.DadosFianceiroDdaRemessas.Where(dda => parametros.Contains(dda.Codigo)).ToList();

        //A, J, JJ52, N, O
        private void ConfigurarSegmentos(List<DadosFinanceiroDdaRemessa> dadosRemessa)
        {
            // The four code lists share no code, so at most one letter is set per row, and a row
            // whose code is in none keeps the TipoSegmento it was loaded with. The letter is used
            // only to order the lots in GerarDda.
            var segmentoA = new List<string> { "01", "03", "10", "41", "45", "47" };
            var segmentoJ = new List<string> { "30", "31" };
            var segmentoN = new List<string> { "16", "17", "18" };
            var segmentoO = new List<string> { "11" };

            foreach (var remessa in dadosRemessa)
            {
                if (segmentoA.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "A";
                }

                if (segmentoJ.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "J";
                }

                if (segmentoN.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "N";
                }

                if (segmentoO.Any(x => x == remessa.DescricaoFormaPagamentoDda))
                {
                    remessa.TipoSegmento = "O";
                }
            }
        }

        /// <summary>
        /// The agreement number is zero-padded to nine digits and the fixed suffix "0126" is
        /// appended, so "12345" becomes "0000123450126".
        /// </summary>
        private string ObterConvenioBancoDoBrasil(DadosFinanceiroDdaRemessa remessa) => remessa.NumeroConvenioDda.PadLeft(9, '0') + "0126";
        /// <summary>
        /// With a bar code, its first three characters decide: "033" gives 30 and anything else 31,
        /// and the bar code needs at least three characters for Substring. Without one, the payment
        /// form code is parsed as the number ("41" gives 41), and a blank code gives 0.
        /// </summary>
        private int ValidarFormaLancamento(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                if (remessa.CodigoBarras.Substring(0, 3) == "033")
                {
                    return 30;
                }
                if (remessa.CodigoBarras.Substring(0, 3) != "033")
                {
                    return 31;
                }
            }

            return string.IsNullOrWhiteSpace(remessa.DescricaoFormaPagamentoDda) ? 0 : int.Parse(remessa.DescricaoFormaPagamentoDda);
        }

        /// <summary>
        /// Codes 01, 03, 10, 41, 45 and 47 give 31, codes 16, 17 and 18 give 10, and every other
        /// code, including the J and O types, gives 30.
        /// </summary>
        private int ValidarVersaoLayout(DadosFinanceiroDdaRemessa remessa)
        {
            var layoutLote31 = new List<string>();
            layoutLote31.Add("01");
            layoutLote31.Add("03");
            layoutLote31.Add("10");
            layoutLote31.Add("41");
            layoutLote31.Add("45");
            layoutLote31.Add("47");

            var layoutLote10 = new List<string> { "16", "17", "18" };

            if (layoutLote31.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                return 31;
            }

            if (layoutLote10.Any(x => x == remessa.DescricaoFormaPagamentoDda))
            {
                return 10;
            }

            return 30;
        }

        /// <summary>
        /// Loads the row's wallet by CodigoCarteira and returns its service type, costing one query
        /// per lot header.
        /// </summary>
        private int ObterTipoServico(DadosFinanceiroDdaRemessa remessa)
        {
            var carteira = _repositorioFinanceiro.ObterEntidade<Carteira>(remessa.CodigoCarteira);

            return carteira.TipoServico;
        }

        /// <summary>
        /// Turns a 47-digit typed boleto line into the 44-digit bar code; input of any other length
        /// comes back unchanged. The result is digits 0–3, then 32–46, then 4–8, 10–19 and 21–30,
        /// giving 4 + 15 + 5 + 10 + 10 = 44 characters and leaving out the digits at positions 9,
        /// 20 and 31.
        /// </summary>
        private string FormatarLinhaDigitavel(string linhaDigitavel)
        {
            var tamanhoLinhaDigitavel = 44;
            if (linhaDigitavel.Length < tamanhoLinhaDigitavel)
            {
                return linhaDigitavel;
            }

            var resultadoLinhaDigitavel = new StringBuilder();
            if (string.IsNullOrWhiteSpace(linhaDigitavel) || linhaDigitavel.Length != 47)
            {
                return linhaDigitavel;
            }

            resultadoLinhaDigitavel.Append(linhaDigitavel.Substring(0, 4));
            resultadoLinhaDigitavel.Append(linhaDigitavel.Length == 44 ? linhaDigitavel.Substring(32, 12) : linhaDigitavel.Substring(32, 15));
            resultadoLinhaDigitavel.Append(linhaDigitavel.Substring(4, 5));
            resultadoLinhaDigitavel.Append(linhaDigitavel.Substring(10, 10));
            resultadoLinhaDigitavel.Append(linhaDigitavel.Substring(21, 10));

            return resultadoLinhaDigitavel.ToString().PadLeft(tamanhoLinhaDigitavel, '0');
        }

        /// <summary>
        /// Used for utility (O) records. A stored bar code wins and is trimmed and passed through
        /// RemoverPontosTracosParentesesBarra. Otherwise the typed line is cut into four
        /// 11-character blocks starting at 0, 12, 24 and 36, dropping the characters at 11, 23 and
        /// 35, so a 48-digit line gives 44. The cleaned line needs at least 47 characters.
        /// </summary>
        private string ValidarCodigoDeBarras(DadosFinanceiroDdaRemessa remessa)
        {
            if (remessa.CodigoBarras != null)
            {
                return remessa.CodigoBarras.Trim().RemoverPontosTracosParentesesBarra();
            }

            if (remessa.LinhaDigitavel != null)
            {
                var linhaDigitavel = remessa.LinhaDigitavel.Trim().RemoverPontosTracosParentesesBarra();

                return linhaDigitavel.Substring(0, 11) + linhaDigitavel.Substring(12, 11) + linhaDigitavel.Substring(24, 11) + linhaDigitavel.Substring(36, 11);
            }

            // With neither field present, a single space is sent.
            return new string(' ', 1);
        }

        /// <summary>
        /// Keeps only the digits 0–9. Null stays null, which is the only case where the ?? "0"
        /// fallbacks after its calls take effect.
        /// </summary>
        private string ObterSomenteNumeros(string linha) => linha == null ? null : Regex.Replace(linha, "[^0-9]", "");

        /// <summary>
        /// Keeps only the digits, because splitting on every non-digit and joining the pieces drops
        /// the separators, so "12.345-678" gives "12345678". Regex.Split throws on a null text.
        /// </summary>
        private string RemoverCaracteresAlfanumericos(string texto) => string.Join("", Regex.Split(texto, @"[^\d]"));

        /// <summary>
        /// The digit count decides: an 11-digit CPF gives "1", a 14-digit CNPJ gives "2", and an
        /// empty string also gives "1".
        /// </summary>
        private string ObterTipoIncricao(string texto)
        {
            //1 – CPF / 2 – CNPJ
            return texto.Length <= 11 ? "1" : "2";
        }

        /// <summary>
        /// Sums ValorParcela over the lot's rows; an empty list gives 0.
        /// </summary>
        private decimal ObterSomatoriaValorParcelas(List<DadosFinanceiroDdaRemessa> remessas)
        {
            decimal valor = 0;

            foreach (var remessa in remessas)
            {
                valor += remessa.ValorParcela;
            }

            return valor;
        }

        /// <summary>
        /// Joins titles to their instalments and returns, as text, the code of the instalment with
        /// the given number in the given title, or null when none matches.
        /// </summary>
        private string BuscarCodigoParcela(int codigoLancamento, int numeroParcela)
        {
            return (from lancamento in _contexto.TituloPagar
                    from parcela in _contexto.TitulosPagarParcelas.Where(x => x.CodigoLancamento == lancamento.Codigo)
                    where lancamento.Codigo == codigoLancamento && parcela.Numero == numeroParcela
                    select parcela.Codigo.ToString()).FirstOrDefault();
        }

        /// <summary>
        /// Applies the same digit-only filter as RemoverCaracteresAlfanumericos, here on
        /// culture-formatted dates.
        /// </summary>
        private string RemoverLetras(string texto) => string.Join("", Regex.Split(texto, @"[^\d]"));

        /// <summary>
        /// A DateTime's ToString is never empty, so the comparison with the parsed cut-off date
        /// decides the result. default(DateTime) falls on or before it and gets the due date.
        /// </summary>
        private string ObterDataPagamento(DadosFinanceiroDdaRemessa remessa)
        {
            //Formato Data DDMMAAAA
            if (string.IsNullOrEmpty(remessa.DataPagamento.ToString()) || remessa.DataPagamento <= Convert.ToDateTime("01/01/1900"))
            {
                return remessa.DataVencimento.ToString("ddMMyyyy");
            }
            else
            {
                return remessa.DataPagamento.ToString("ddMMyyyy");
            }
        }
        #endregion

        #region [ Gerar Dda ]
        /// <summary>
        /// Entry point; returns the whole file. Lines are appended in file order and the counters
        /// the builders read are updated between calls, so reordering the steps changes lot and
        /// sequence numbers.
        /// </summary>
        public StringBuilder GerarDda()
        {
            var arquivo = new StringBuilder();

            // The file header takes company data from the first loaded row, so at least one row is
            // required.
            var dadosEmpresa = _dadosRemessa.FirstOrDefault();
            ConfigurarSegmentos(_dadosRemessa);
            // Yields the distinct wallet codes in lot order. The in-memory sort is stable and
            // GroupBy keeps first-appearance order, so each wallet is placed by its lowest segment
            // letter. For example, a wallet with J and A rows comes before one with only O rows.
            var dadosAgrupados = _dadosRemessa.OrderBy(x => x.TipoSegmento).GroupBy(item => item.CodigoCarteira).Select(g => g.Key).ToList();

            arquivo.AppendLine(GerarHeaderArquivo(dadosEmpresa).Gerar());

            foreach (var carteira in dadosAgrupados)
            {
                // Rows within a lot follow the loaded order, not the sort above.
                var remessas = _dadosRemessa.Where(item => item.CodigoCarteira == carteira).ToList();
                var remessa = remessas.First();
                arquivo.AppendLine(GerarHeaderLote(remessa).Gerar());
                // The per-lot counter is zeroed and the lot counter raised only after the header
                // has read the old value, which is what GerarHeaderLote relies on.
                _contadorSegmentosPorLote = 0;
                ++_contadorLotes;

                foreach (var item in remessas)
                {
                    arquivo.Append(GerarSegmento(item));
                }

                arquivo.AppendLine(GerarTrailerLote(remessas).Gerar());
                // The lot trailer has already been built from the per-lot count before it is added
                // to the total here.
                _contadorSegmentosTotal += _contadorSegmentosPorLote;
            }

            // Built last, once the lot and total counters cover every lot.
            arquivo.AppendLine(GerarTrailerArquivo().Gerar());

            return arquivo;
        }
        #endregion
    }
}
