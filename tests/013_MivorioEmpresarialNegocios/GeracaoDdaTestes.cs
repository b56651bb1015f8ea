/*
 * Generates DDA payment files with several banks' services and checks fixed-position fields in the
 * text. Instalments go into TMP_FINANCEIRO_DDA_REMESSA in one of two ways: as SQL rows through
 * RepositoriosDapperTestes.CriarTabela, or as entities through BancoTeste.RecriarTabela. The
 * parcel, company and portfolio tables the services read are built the same way. Each GerarDda
 * result becomes text, Linhas splits it, and fields are read by zero-based offset. Which parcels
 * were flagged is read back from X_GEROU_DDA. GeracaoDdaSafraServico runs through ExecutorSafra in
 * an application domain built with a configuration file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Exportacoes.Dda;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;
using RemessaItau = Mivorio.Empresarial.BD.Tabelas.Exportacoes.DadosFinanceiroDdaRemessa;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// DDA payment files generated from two bills paid by slip (a J and a J-52 line each): header,
    /// batch header, four detail lines, batch trailer and file trailer make 8 lines, which the
    /// trailers count (the batch its own 6, the file all 8). The bills come from
    /// TMP_FINANCEIRO_DDA_REMESSA on the PostgreSQL stand-in, made from the mapping each service reads.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class GeracaoDdaTestes
    {
        /// <summary>
        /// Runs of spaces used where a layout leaves positions blank, as after the record type in
        /// the trailers.
        /// </summary>
        private static string Brancos(int quantidade) => new string(' ', quantidade);

        /// <summary>
        /// Accepts both CRLF and LF and drops empty entries, so a trailing line break does not add
        /// a line to the counts asserted.
        /// </summary>
        private static string[] Linhas(string texto) => texto.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>A Banrisul installment of bank 341 with the given payment form (an SQL literal) and amount.</summary>
        private static string InsertBanrisul(int codigo, string forma, string valor) =>
            "INSERT INTO TMP_FINANCEIRO_DDA_REMESSA (CD_ID, CD_LANCAMENTO, DS_NOME_EMPRESA, NR_CPFCNPJ_EMPRESA, NR_AGENCIA_EMPRESA, NR_CEP_EMPRESA, " +
            "DS_FORNECEDOR, NR_CPFCNPJ_FORNECEDOR, NR_BANCO_FORNECEDOR, DS_FORMA_PAGAMENTO_DDA, DT_VENCIMENTO, DT_PAGAMENTO, VL_PARCELA) " +
            $"VALUES ({codigo}, {codigo}, 'MIVORIO LTDA', '12.345.678/0001-90', '123', '89201-000', 'FORNECEDOR SA', '98.765.432/0001-10', " +
            $"'341', {forma}, '2026-03-10', '2026-03-10', {valor})";

        /// <summary>
        /// Builds one DadosFinanceiroDdaRemessa row. Portfolio 7 matches the
        /// TBL_FINANCEIRO_CARTEIRA row (7, 20) each caller creates. Form is "30", bank "001", and
        /// the instalment and title amounts are equal.
        /// </summary>
        private static RemessaItau Remessa(int codigo, decimal valor) => new RemessaItau
        {
            Codigo = codigo,
            NomeEmpresa = "MIVORIO LTDA",
            NumeroCpfCnpjEmpresa = "12.345.678/0001-90",
            NumeroAgenciaEmpresa = "123",
            NumeroAgenciaDigitoVerificadorEmpresa = "4",
            NumeroContaCorrenteEmpresa = "98765",
            NumeroContaCorrenteDigitoVerificadorEmpresa = "1",
            EnderecoEmpresa = "RUA A",
            NumeroEmpresa = "100",
            ComplementoEmpresa = "SALA 1",
            CidadeEmpresa = "JOINVILLE",
            CepEmpresa = "89201-000",
            UfEmpresa = "SC",
            NomeFornecedor = "FORNECEDOR SA",
            NumeroCpfCnpjFornecedor = "98.765.432/0001-10",
            NumeroBancoFornecedor = "001",
            CodigoCarteira = 7,
            DescricaoFormaPagamentoDda = "30",
            DataVencimento = new DateTime(2026, 3, 10),
            DataPagamento = new DateTime(2026, 3, 10),
            ValorParcela = valor,
            ValorTitulo = valor
        };

        [Fact]
        public void Ailos_DoisBoletos_TrailersContamAsLinhasJEJ52()
        {
            // Fills only the columns this service needs, with discount and fine at zero.
            string Insert(int codigo, string valor) =>
                "INSERT INTO TMP_FINANCEIRO_DDA_REMESSA (CD_ID, DS_NOME_EMPRESA, NR_CPFCNPJ_EMPRESA, NR_AGENCIA_EMPRESA, NR_CEP_EMPRESA, " +
                "DS_FORNECEDOR, NR_CPFCNPJ_FORNECEDOR, DT_VENCIMENTO, DT_PAGAMENTO, VL_PARCELA, VL_DESCONTO_CALCULADO, VL_MULTA_CALCULADO) " +
                $"VALUES ({codigo}, 'MIVORIO LTDA', '12.345.678/0001-90', '123', '89201-000', 'FORNECEDOR SA', '98.765.432/0001-10', " +
                $"'2026-03-10', '2026-03-10', {valor}, 0, 0)";
            // Two bills, 150.00 and 200.50.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA", Insert(11, "150.00"), Insert(12, "200.50"));
            // Adds the X_GEROU_DDA flag column, which the Banrisul and Sicoob tests read back
            // after generation.
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer");

            // The fixed date and time are passed to the constructor instead of the clock.
            var linhas = Linhas(new GeracaoDdaAilosServico(RepositoriosDapperTestes.NovoRepositorioBase(), new DateTime(2026, 3, 5, 10, 15, 0))
                .GerarDda().ToString());

            // Header, batch header, two J and two J-52 lines, batch trailer and file trailer make
            // 8 lines.
            Assert.Equal(8, linhas.Length);
            // Batch trailer: bank 085, batch 0001, type 5, nine blanks, then a count of 6 (batch
            // header, four details and itself).
            Assert.StartsWith("085" + "0001" + "5" + Brancos(9) + "000006", linhas[6]);
            // File trailer: batch 9999, type 9, nine blanks, 1 batch, 8 lines.
            Assert.StartsWith("085" + "9999" + "9" + Brancos(9) + "000001" + "000008", linhas[7]);
        }

        /// <summary>No instalment pending: Ailos, Banrisul and Sicoob write nothing instead of failing on the header.</summary>
        [Fact]
        public void SemParcelaPendente_ArquivoVazio()
        {
            // The table is created with no rows.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA");
            // Company 1 with tax code 1, the company the Banrisul constructor is given.
            RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Empresa.Empresa>("TBL_EMPRESAS",
                "INSERT INTO TBL_EMPRESAS (CD_EMPRESA, CD_TRIBUTACAO) VALUES (1, 1)");
            var repositorio = RepositoriosDapperTestes.NovoRepositorioBase();

            // Each of the three services must return empty text.
            Assert.Equal("", new GeracaoDdaAilosServico(repositorio, new DateTime(2026, 3, 5)).GerarDda().ToString());
            Assert.Equal("", new GeracaoDdaBanrisulServico(repositorio, new DateTime(2026, 3, 5), 1, "").GerarDda().ToString());
            Assert.Equal("", new GeracaoDdaSicoobServico(new GeracaoDdaParametros { RepositorioBase = repositorio, DataHora = new DateTime(2026, 3, 5), FiltrosLancamentos = "" })
                .GerarDda().ToString());
        }

        /// <summary>
        /// The same slip of 150.00 (bank 341, factor 1000, free field 1 to 25) given once by its bar
        /// code and once by its typed line: both J segments carry the 10-digit amount 0000015000.
        /// </summary>
        [Fact]
        public void Banrisul_BoletoPeloCodigoDeBarrasEPelaLinhaDigitavel_SegmentoJLevaOValor()
        {
            // The column parameter chooses whether the slip is given by bar code or by typed line.
            // Form '20' is a slip, and the amount is 150.00.
            string Insert(int codigo, string coluna, string valor) =>
                "INSERT INTO TMP_FINANCEIRO_DDA_REMESSA (CD_ID, CD_LANCAMENTO, DS_NOME_EMPRESA, NR_CPFCNPJ_EMPRESA, NR_AGENCIA_EMPRESA, NR_CEP_EMPRESA, " +
                $"DS_FORNECEDOR, NR_CPFCNPJ_FORNECEDOR, NR_BANCO_FORNECEDOR, DS_FORMA_PAGAMENTO_DDA, {coluna}, DT_VENCIMENTO, DT_PAGAMENTO, VL_PARCELA) " +
                $"VALUES ({codigo}, {codigo}, 'MIVORIO LTDA', '12.345.678/0001-90', '123', '89201-000', 'FORNECEDOR SA', '98.765.432/0001-10', " +
                $"'341', '20', '{valor}', '2026-03-10', '2026-03-10', 150.00)";
            // Instalment 51 gives the slip by its bar code and 52 by its typed line.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA",
                Insert(51, "DS_CODIGO_BARRA", "34191" + "1000" + "0000015000" + "1234567890123456789012345"),
                Insert(52, "DS_LINHA_DIGITAVEL", "34191.23454 67890.123453 67890.123451 1 10000000015000"));
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer");
            RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Empresa.Empresa>("TBL_EMPRESAS",
                "INSERT INTO TBL_EMPRESAS (CD_EMPRESA, CD_TRIBUTACAO) VALUES (1, 1)");

            // Company 1 and an empty lancamentos filter.
            var linhas = Linhas(new GeracaoDdaBanrisulServico(RepositoriosDapperTestes.NovoRepositorioBase(), new DateTime(2026, 3, 5), 1, "")
                .GerarDda().ToString());

            Assert.Equal("0000015000", linhas[2].Substring(26, 10));
            Assert.Equal("0000015000", linhas[4].Substring(26, 10));
        }

        /// <summary>
        /// A tax payment (form 22) of a company whose tax code is none of 1, 2 and 3 has no N segment
        /// to write: beside a slip (form 20), only the slip is flagged as sent.
        /// </summary>
        [Fact]
        public void Banrisul_TributoSemTipoDeDarf_NaoMarcaAParcelaComoEnviada()
        {
            // Instalment 71 is a slip (form 20) and 72 a tax (form 22), both 150.00.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA", InsertBanrisul(71, "'20'", "150.00"), InsertBanrisul(72, "'22'", "150.00"));
            // Both parcels start unflagged.
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer",
                "INSERT INTO TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS (CD_ID, X_GEROU_DDA) VALUES (71, 0), (72, 0)");
            // Tax code 4 is none of 1, 2 and 3, so the tax payment gets no segment.
            RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Empresa.Empresa>("TBL_EMPRESAS",
                "INSERT INTO TBL_EMPRESAS (CD_EMPRESA, CD_TRIBUTACAO) VALUES (1, 4)");

            new GeracaoDdaBanrisulServico(RepositoriosDapperTestes.NovoRepositorioBase(), new DateTime(2026, 3, 5), 1, "").GerarDda();

            // Ordered by CD_ID: 71 is set to 1, and 72 stays 0.
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                Assert.Equal(new[] { 1, 0 }, db.Query<int>("SELECT X_GEROU_DDA FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ORDER BY CD_ID"));
        }

        /// <summary>
        /// A slip of 150.00 (form 20) and an installment of 200.50 with no payment form, which no
        /// segment carries: the batch trailer totals only the slip.
        /// </summary>
        [Fact]
        public void Banrisul_ParcelaSemSegmento_TrailerDoLoteSomaSoOsValoresEscritos()
        {
            // Instalment 74 has a NULL payment form.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA", InsertBanrisul(73, "'20'", "150.00"), InsertBanrisul(74, "NULL", "200.50"));
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer");
            RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Empresa.Empresa>("TBL_EMPRESAS",
                "INSERT INTO TBL_EMPRESAS (CD_EMPRESA, CD_TRIBUTACAO) VALUES (1, 1)");

            // The program runs in pt-BR (Bootstrapper), and the total is written by the culture.
            var cultura = Thread.CurrentThread.CurrentCulture;
            // Set before generating so that the total is formatted the way the program runs. The
            // previous culture is saved first.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var linhas = Linhas(new GeracaoDdaBanrisulServico(RepositoriosDapperTestes.NovoRepositorioBase(), new DateTime(2026, 3, 5), 1, "")
                    .GerarDda().ToString());

                Assert.Equal("000000000000015000", linhas[4].Substring(23, 18));
            }
            finally
            {
                // Restores the culture in finally, so a failing assert does not leave pt-BR for
                // later tests on this thread.
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void ItauArquivoUnico_DoisBoletos_TrailerDoArquivoContaAsLinhas()
        {
            // linq2db needs the PostgreSQL provider before RecriarTabela and BancoContexto are
            // used.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            // Builds the table from the entity mapping and inserts instalments 21 and 22.
            BancoTeste.RecriarTabela(Remessa(21, 150m), Remessa(22, 200.5m));
            // Portfolio 7 gives DDA service type 20.
            RepositoriosDapperTestes.CriarTabela<Carteira>("TBL_FINANCEIRO_CARTEIRA",
                "INSERT INTO TBL_FINANCEIRO_CARTEIRA (CD_CARTEIRA, NR_TIPO_SERVICO_DDA) VALUES (7, 20)");

            string[] linhas;
            // The instalment codes select which rows are generated, for company 1.
            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                linhas = Linhas(new GeracaoDdaItauArquivoUnicoServico(contexto, RepositoriosDapperTestes.NovoRepositorioBase(), new List<int> { 21, 22 }, 1)
                    .GerarDda().ToString());

            Assert.Equal(8, linhas.Length);
            // Same trailer layout as the Ailos file, with bank 341.
            Assert.StartsWith("341" + "0001" + "5" + Brancos(9) + "000006", linhas[6]);
            Assert.StartsWith("341" + "9999" + "9" + Brancos(9) + "000001" + "000008", linhas[7]);
        }

        /// <summary>
        /// A slip of 150.00 given by a valid typed line: the J segment's face value keeps the cents
        /// of the bar code's amount, 15000.
        /// </summary>
        [Fact]
        public void ItauArquivoUnico_BoletoDeValorRedondo_SegmentoJLevaOValorEmCentavos()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            var remessa = Remessa(81, 150m);
            // The typed line replaces the bar code as the slip's source.
            remessa.LinhaDigitavel = "34191.23454 67890.123457 67890.123457 1 10000000015000";
            BancoTeste.RecriarTabela(remessa);
            RepositoriosDapperTestes.CriarTabela<Carteira>("TBL_FINANCEIRO_CARTEIRA",
                "INSERT INTO TBL_FINANCEIRO_CARTEIRA (CD_CARTEIRA, NR_TIPO_SERVICO_DDA) VALUES (7, 20)");

            string[] linhas;
            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                linhas = Linhas(new GeracaoDdaItauArquivoUnicoServico(contexto, RepositoriosDapperTestes.NovoRepositorioBase(), new List<int> { 81 }, 1)
                    .GerarDda().ToString());

            // The segment letter sits at offset 13.
            Assert.Equal("J", linhas[2].Substring(13, 1));
            // Fifteen digits from offset 99 hold 15000, the amount in cents.
            Assert.Equal("000000000015000", linhas[2].Substring(99, 15));
        }

        /// <summary>A TED (form 41) and a credit in an Itau account (form 01): segment A clears the first by 018, the second by 000.</summary>
        [Fact]
        public void ItauArquivoUnico_TedECreditoEmConta_SegmentoALevaACamara()
        {
            // The TED is form 41 and the credit is form 01. Both get a supplier CEP and state.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            var ted = Remessa(91, 150m);
            var credito = Remessa(92, 150m);
            ted.DescricaoFormaPagamentoDda = "41";
            credito.DescricaoFormaPagamentoDda = "01";
            ted.CepFornecedor = credito.CepFornecedor = "01310-100";
            ted.UfFornecedor = credito.UfFornecedor = "SP";
            BancoTeste.RecriarTabela(ted, credito);
            RepositoriosDapperTestes.CriarTabela<Carteira>("TBL_FINANCEIRO_CARTEIRA",
                "INSERT INTO TBL_FINANCEIRO_CARTEIRA (CD_CARTEIRA, NR_TIPO_SERVICO_DDA) VALUES (7, 20)");

            string[] linhas;
            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                linhas = Linhas(new GeracaoDdaItauArquivoUnicoServico(contexto, RepositoriosDapperTestes.NovoRepositorioBase(), new List<int> { 91, 92 }, 1)
                    .GerarDda().ToString());

            Assert.Equal("018", linhas[2].Substring(17, 3));
            Assert.Equal("000", linhas[4].Substring(17, 3));
        }

        /// <summary>Runs where the config file gives the program's "Empresarial" connection, which the Safra service's constructor reads.</summary>
        public class ExecutorSafra : MarshalByRefObject
        {
            /// <summary>
            /// Runs in the domain BancoTeste.DominioEmpresarial builds, so IoC, the data provider
            /// and the injected repository have to be set up again here.
            /// </summary>
            public string GerarDda(int[] codigos)
            {
                IoC.IniciarInstanciasPadroes();
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                RepositorioBaseEmpresarial.InjetarInstancia(RepositoriosDapperTestes.NovoRepositorioBase());
                // Returns the file as text, since a string can cross back to the calling domain.
                return new GeracaoDdaSafraServico(RepositoriosDapperTestes.NovoRepositorioBase(), new List<int>(codigos), 1).GerarDda().ToString();
            }
        }

        private static string GerarSafra(params RemessaItau[] remessas)
        {
            // Instalments from the given entities, plus portfolio 7.
            BancoTeste.RecriarTabela(remessas);
            RepositoriosDapperTestes.CriarTabela<Carteira>("TBL_FINANCEIRO_CARTEIRA",
                "INSERT INTO TBL_FINANCEIRO_CARTEIRA (CD_CARTEIRA, NR_TIPO_SERVICO_DDA) VALUES (7, 20)");
            // The parcel, credit-analysis account and BACEN account tables are recreated empty.
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS, TBL_ANALISE_CREDITO_CONTAS, TBL_FINANCEIRO_CONTA_CORRENTE_BACEN",
                "CREATE TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS (CD_LANCAMENTO integer, CD_ID_CONTA_ANALISE_CREDITO_DDA integer)",
                "CREATE TABLE TBL_ANALISE_CREDITO_CONTAS (CD_ID integer, CD_BACEN integer)",
                "CREATE TABLE TBL_FINANCEIRO_CONTA_CORRENTE_BACEN (CD_BACEN integer, NR_BANCO text)");

            // Also yields the configuration file path, which is deleted along with the domain
            // afterwards.
            var dominio = BancoTeste.DominioEmpresarial(nameof(GeracaoDdaTestes), out var configuracao);
            try
            {
                // The instalment codes are taken from the entities passed in.
                return ((ExecutorSafra)dominio.CreateInstanceAndUnwrap(typeof(ExecutorSafra).Assembly.FullName, typeof(ExecutorSafra).FullName))
                    .GerarDda(Array.ConvertAll(remessas, remessa => remessa.Codigo));
            }
            finally
            {
                // Unloads the domain before deleting its file, even when generation throws.
                AppDomain.Unload(dominio);
                File.Delete(configuracao);
            }
        }

        /// <summary>A transfer (form 01) of 150.25 and a tax (form 16) of 200.50, which no segment carries: the batch trailer totals only the transfer.</summary>
        [Fact]
        public void Safra_FormaSemSegmento_TrailerDoLoteSomaSoOsValoresEscritos()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            var transferencia = Remessa(62, 150.25m);
            var tributo = Remessa(63, 200.5m);
            transferencia.DescricaoFormaPagamentoDda = "01";
            tributo.DescricaoFormaPagamentoDda = "16";
            // Fills the supplier address fields that the B segment writes. CEP and document number
            // follow.
            transferencia.EnderecoFornecedor = transferencia.NumeroFornecedor = transferencia.CidadeFornecedor = transferencia.UfFornecedor = "X";
            transferencia.CepFornecedor = "01310-100";
            transferencia.NumeroDocumento = "123";

            var trailerLote = Linhas(GerarSafra(transferencia, tributo))[4];

            // The record type sits at offset 7.
            Assert.Equal("5", trailerLote.Substring(7, 1));
            // The 18-digit total holds 15025, the transfer alone.
            Assert.Equal("000000000000015025", trailerLote.Substring(23, 18));
        }

        /// <summary>
        /// A transfer (form 01) writes an A and a B segment: the B segment carries the supplier's
        /// complement, district, city, CEP and state, not the paying company's.
        /// </summary>
        [Fact]
        public void Safra_Transferencia_SegmentoBLevaOEnderecoDoFornecedor()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            var remessa = Remessa(61, 150m);
            remessa.DescricaoFormaPagamentoDda = "01";
            // A company district is set so that the asserts show the supplier's district is used
            // instead.
            remessa.BairroEmpresa = "CENTRO";
            remessa.EnderecoFornecedor = "AV PAULISTA";
            remessa.NumeroFornecedor = "900";
            remessa.ComplementoFornecedor = "CONJ 12";
            remessa.DescricaoBairroFornecedor = "BELA VISTA";
            remessa.CidadeFornecedor = "SAO PAULO";
            remessa.CepFornecedor = "01310-100";
            remessa.UfFornecedor = "SP";
            remessa.NumeroDocumento = "123";

            var segmentoB = Linhas(GerarSafra(remessa))[3];
            Assert.Equal("B", segmentoB.Substring(13, 1));
            // Complement is 15 characters from 67, district 15 from 82, and city 20 from 97.
            Assert.Equal("CONJ 12", segmentoB.Substring(67, 15).Trim());
            Assert.Equal("BELA VISTA", segmentoB.Substring(82, 15).Trim());
            Assert.Equal("SAO PAULO", segmentoB.Substring(97, 20).Trim());
            // The CEP loses its hyphen and is followed by the state.
            Assert.Equal("01310100SP", segmentoB.Substring(117, 10));
        }

        /// <summary>
        /// A utility bill (form 11, an O segment) and an instalment whose form no list handles:
        /// only the first is written, so only the first is flagged as sent.
        /// </summary>
        [Fact]
        public void Sicoob_FormaSemSegmento_NaoMarcaAParcelaComoEnviada()
        {
            // Instalment 31 is form 11 and 32 form 99.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            string Insert(int codigo, string forma) =>
                "INSERT INTO TMP_FINANCEIRO_DDA_REMESSA (CD_ID, CD_LANCAMENTO, DS_NOME_EMPRESA, NR_CPFCNPJ_EMPRESA, NR_AGENCIA_EMPRESA, NR_CEP_EMPRESA, " +
                "DS_FORNECEDOR, NR_CPFCNPJ_FORNECEDOR, DS_FORMA_PAGAMENTO_DDA, DT_VENCIMENTO, DT_PAGAMENTO, VL_PARCELA, VL_DESCONTO_CALCULADO, VL_MULTA_CALCULADO) " +
                $"VALUES ({codigo}, {codigo}, 'MIVORIO LTDA', '12.345.678/0001-90', '123', '89201-000', 'FORNECEDOR SA', '98.765.432/0001-10', " +
                $"'{forma}', '2026-03-10', '2026-03-10', 150.00, 0, 0)";
            // Both parcels start unflagged.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA", Insert(31, "11"), Insert(32, "99"));
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer",
                "INSERT INTO TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS (CD_ID, X_GEROU_DDA) VALUES (31, 0), (32, 0)");

            new GeracaoDdaSicoobServico(new GeracaoDdaParametros { RepositorioBase = RepositoriosDapperTestes.NovoRepositorioBase(), DataHora = new DateTime(2026, 3, 5), FiltrosLancamentos = "" })
                .GerarDda();

            // Ordered by CD_ID: 31 is set to 1, and 32 stays 0.
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                Assert.Equal(new[] { 1, 0 }, db.Query<int>("SELECT X_GEROU_DDA FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ORDER BY CD_ID"));
        }

        /// <summary>
        /// A utility bill given by its 48-digit line and no bar code: the J segment carries the four
        /// 11-digit blocks without their check digits, the 44-digit bar code.
        /// </summary>
        [Fact]
        public void Sicoob_ContaDeConsumoPelaLinhaDigitavel_SegmentoJLevaOCodigoDeBarras()
        {
            // The line is four blocks of eleven digits, each followed by a hyphen and one check
            // digit. The bar code column stays empty.
            RepositoriosDapperTestes.CriarTabela<DadosFinanceiroDdaRemessa>("TMP_FINANCEIRO_DDA_REMESSA",
                "INSERT INTO TMP_FINANCEIRO_DDA_REMESSA (CD_ID, CD_LANCAMENTO, DS_NOME_EMPRESA, NR_CPFCNPJ_EMPRESA, NR_AGENCIA_EMPRESA, NR_CEP_EMPRESA, " +
                "DS_FORNECEDOR, NR_CPFCNPJ_FORNECEDOR, DS_FORMA_PAGAMENTO_DDA, DS_LINHA_DIGITAVEL, DT_VENCIMENTO, DT_PAGAMENTO, VL_PARCELA, VL_DESCONTO_CALCULADO, VL_MULTA_CALCULADO) " +
                "VALUES (41, 41, 'MIVORIO LTDA', '12.345.678/0001-90', '123', '89201-000', 'COMPANHIA DE ENERGIA', '98.765.432/0001-10', " +
                "'30', '81700000000-1 01093659970-2 41131079703-9 00143370831-8', '2026-03-10', '2026-03-10', 150.00, 0, 0)");
            RepositoriosDapperTestes.CriarTabela<TituloPagarParcela>("TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS",
                "ALTER TABLE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ADD X_GEROU_DDA integer");

            var linhas = Linhas(new GeracaoDdaSicoobServico(new GeracaoDdaParametros { RepositorioBase = RepositoriosDapperTestes.NovoRepositorioBase(), DataHora = new DateTime(2026, 3, 5), FiltrosLancamentos = "" })
                .GerarDda().ToString());

            // The 44 characters from offset 17 are the four blocks joined, with every check digit
            // dropped.
            Assert.Equal("81700000000" + "01093659970" + "41131079703" + "00143370831", linhas[2].Substring(17, 44));
        }
    }
}
