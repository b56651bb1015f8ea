/*
 * Builds one pesticide sale in freshly recreated tables, then checks what the movement and
 * prescription export queries return for Enviar and for Cancelar. The constructor creates every
 * table the queries join: the wide ones from raw SQL with only the columns read, the rest from
 * their mappings. It then inserts the sale, its item, the material data and a prescription. Each
 * test first finds one row to send and none to cancel. It then inserts a transmitted record and
 * finds the row moved from the send result to the cancel result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Utilitarios.Enums;
using Xunit;

namespace Mivorio.Empresarial.Tests.Repositorio
{
    /// <summary>
    /// The CIDASC exports' queries (pesticide movements and prescriptions) on the PostgreSQL stand-in:
    /// one sale of a pesticide with its prescription, before and after it is transmitted.
    /// </summary>
    [Collection("Tabelas linq2db da parte 014")]
    public class AgrotoxicosIntegracaoTestes : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own context and its own
        /// rebuilt data.
        /// </summary>
        private readonly BancoContexto _contexto;

        public AgrotoxicosIntegracaoTestes()
        {
            // The default provider is set before the context and raw connections are created, so
            // all of them speak the PostgreSQL dialect.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
            CriarVendaComReceituario();
        }

        /// <summary>
        /// xUnit calls Dispose after each test, which closes the context opened in the constructor.
        /// </summary>
        public void Dispose() => _contexto.Dispose();

        /// <summary>
        /// The wide tables (companies, entities, materials, notes) are made with only the columns the
        /// queries read, since their mappings carry members no column type can be given for.
        /// </summary>
        private static void CriarTabela(string tabela, string colunas, params string[] linhas)
        {
            // A separate connection is used and closed as soon as the table is built and filled.
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                db.Execute($"DROP TABLE IF EXISTS \"{tabela}\"");
                // Each comma-separated entry is split on a space into name and type, so a type
                // must be one word. For example, "CD_EMPRESA int, NR_CNPJCPF text" becomes
                // ("CD_EMPRESA" int, "NR_CNPJCPF" text), with quoting keeping the upper-case names
                // in PostgreSQL.
                db.Execute($"CREATE TABLE \"{tabela}\" ({string.Join(", ", colunas.Split(',').Select(c => c.Trim().Split(' ')).Select(c => $"\"{c[0]}\" {c[1]}"))})");
                // Each row is a raw VALUES list in column order, so text values carry their own
                // quotes and NULL is written literally.
                foreach (var linha in linhas)
                    db.Execute($"INSERT INTO \"{tabela}\" VALUES ({linha})");
            }
        }

        private void CriarVendaComReceituario()
        {
            // Company 1's document is the one the movement test expects as DocumentoEmitente.
            CriarTabela("TBL_EMPRESAS", "CD_EMPRESA int, NR_CNPJCPF text", "1, '11.111.111/0001-11'");
            // Branch 1 of company 1 carries registry number 123, which comes back as
            // NumeroRegistroCidasc.
            CriarTabela("TBL_EMPRESAS_FILIAIS", "CD_FILIAL int, CD_EMPRESA int, CD_ENTIDADE int, NR_REGISTRO_CIDASC int", "1, 1, 10, 123");
            // City 5 holds the code 4205407 that both tests expect as CodigoMunicipioIbge.
            CriarTabela("TBL_ENDERECO_CIDADES", "CD_CIDADE int, CD_RAIS int", "5, 4205407");
            // Entity 20 is the invoice's customer and supplies the recipient and producer
            // document. Entity 30 is the technician, with the CREA number and name the
            // prescription test expects. Both live in city 5.
            CriarTabela("TBL_ENTIDADES", "CD_ENTIDADE int, CD_CIDADE int, DS_ENTIDADE text, NR_CPFCNPJ text, NR_CPFCNPJ_SEM_FORMATO text, NR_CREA text, DS_EMAIL text, " +
                "NR_DDD_CELULAR text, NR_CELULAR text, NR_CEP text, DS_ENDERECO text, NR_NUMERO int, DS_COMPLEMENTO text, DS_BAIRRO text, NR_LATITUDE numeric, " +
                "NR_LONGITUDE numeric, NR_ALTITUDE numeric, CD_CODIGO_LEITURA_GPS int",
                "20, 5, 'Produtor', '222.222.222-22', '22222222222', NULL, 'p@x', '48', '999', '88000000', 'Rua A', 7, NULL, 'Centro', NULL, NULL, NULL, NULL",
                "30, 5, 'Agronomo', '333.333.333-33', '33333333333', 'SC-1', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL");
            CriarTabela("TBL_MATERIAIS", "CD_MATERIAL int, DS_MATERIAL text, X_AGROTOXICO boolean, CD_UNIDADE int", "40, 'Herbicida', TRUE, 2");
            // Invoice 100 belongs to company 1, branch 1, with customer 20 and no series.
            CriarTabela("TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO int, CD_EMPRESA int, CD_FILIAL int, CD_STATUS int, CD_CLIENTE int, CD_SERIE_NF int, NR_DOCUMENTO text, " +
                "DT_EMISSAO timestamp, DS_OBS text, NR_CHAVE_NFE text", "100, 1, 1, 2, 20, NULL, '555', '2026-03-10', NULL, NULL");
            // One item of material 40 with quantity 4, which comes back as QuantidadeMovimentada.
            CriarTabela("TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO int, CD_ITEM int, CD_MATERIAL int, CD_LOTE int, NR_QUANTIDADE numeric", "100, 1, 40, NULL, 4");
            // The emitted-notes and document-type tables are created empty: the queries read them,
            // but this sale has no rows there.
            CriarTabela("TBL_NOTAS_EMITIDAS", "CD_NOTA int, CD_EMPRESA int, CD_FILIAL int, CD_STATUS int, CD_ENTIDADE int, CD_SERIE_NF int, NR_DOCUMENTO text, " +
                "DT_EMISSAO timestamp, DS_OBS text, NR_CHAVE_NFE text, CD_TIPODOCUMENTO int");
            CriarTabela("TBL_TIPO_DOCUMENTOS", "CD_TIPODOCUMENTO int, CD_OPERACAO int, X_NOTA_USO_CONSUMO boolean");
            BancoTeste.RecriarTabela<OutrasNotasItens>();
            BancoTeste.RecriarTabela<MaterialUnidade>();
            BancoTeste.RecriarTabela<MaterialAgrotoxico>();
            BancoTeste.RecriarTabela<SerieNota>();
            BancoTeste.RecriarTabela<ReceituarioGerado>();
            BancoTeste.RecriarTabela<ReceitaCrea>();
            BancoTeste.RecriarTabela<ReceituarioTransmitido>();
            BancoTeste.RecriarTabela<MovimentacaoAgrotoxicoTransmitido>();

            // Unit 2, the material's CD_UNIDADE, maps to pesticide unit 3, which the movement test
            // expects.
            _contexto.Inserir(new MaterialUnidade { Codigo = 2, CodigoUnidadeMedidaAgrotoxico = 3 });
            // Material 40 supplies pesticide code 77 and the registry "MAPA-1".
            _contexto.Inserir(new MaterialAgrotoxico { Codigo = 40, CodigoAgrotoxicoCidasc = 77, RegistroMinisterioAgricultura = "MAPA-1" });
            // This prescription for invoice 100 carries ART-9 and number 9, and the movement row
            // reports ART-9 from here. The prescription query instead returns ART-1 from the
            // ReceitaCrea row below.
            _contexto.Inserir(new ReceituarioGerado { Codigo = 1, CodigoLancamento = 100, CodigoEmpresa = 1, CodigoFilial = 1, CodigoMaterial = 40, CodigoResponsavelTecnico = 30, NumeroArt = "ART-9", NumeroReceita = 9, Cultura = "Soja" });
            _contexto.Inserir(new ReceitaCrea { CodigoFilial = 1, CodigoResponsavel = 30, NumeroArt = "ART-1", ArtTrt = 1 });
        }

        /// <summary>
        /// The filter holds company 1, branch 1 and user 99, which comes back as
        /// CodigoUsuarioProcessamento. The list of operation types holds only "VE".
        /// </summary>
        private List<ObterMovimentacaoAgrotoxicoIntegracao> Movimentacoes(CidascTipoExportacao tipo) =>
            new MovimentacaoAgrotoxicoRepositorio(_contexto).ObterMovimentacoesIntegracao(
                new ObterMovimentacoesAgrotoxicoIntegracaoFiltro(1, 1, 99, tipo, new List<int>(), new List<string> { "VE" }));

        private List<ObterReceituarioIntegracao> Receituarios(CidascTipoExportacao tipo) =>
            new ReceituarioGeradoRepositorio(_contexto).ObterReceituariosIntegracao(new ObterReceituariosIntegracaoFiltro(1, 1, 99, tipo));

        [Fact]
        public void MovimentacaoDeVendaSaiComOsDocumentosEOReceituarioEDeixaOEnvioDepoisDeTransmitida()
        {
            // One invoice item yields exactly one movement row.
            var venda = Assert.Single(Movimentacoes(CidascTipoExportacao.Enviar));

            Assert.Equal(("VE", "S", 100, 1), (venda.TipoOperacao, venda.FluxoOperacao, venda.CodigoLancamento, venda.CodigoItem));
            Assert.Equal(("11.111.111/0001-11", "222.222.222-22"), (venda.DocumentoEmitente, venda.DocumentoDestinatario));
            Assert.Equal((4205407, 77, 3, 123), (venda.CodigoMunicipioIbge, venda.CodigoAgrotoxicoCidasc, venda.CodigoUnidadeAgrotoxico, venda.NumeroRegistroCidasc));
            Assert.Equal(("ART-9", 9L, 4m, 99), (venda.NumeroArt, venda.NumeroReceituario, venda.QuantidadeMovimentada, venda.CodigoUsuarioProcessamento));
            // Nothing can be cancelled before a transmission exists.
            Assert.Empty(Movimentacoes(CidascTipoExportacao.Cancelar));

            // The transmitted record matches the sale on invoice, item, operation type, flow,
            // company and branch.
            _contexto.Inserir(new MovimentacaoAgrotoxicoTransmitido { CodigoLancamento = 100, CodigoItem = 1, TipoOperacao = "VE", Fluxo = "S", CodigoEmpresa = 1, CodigoFilial = 1, DataTransmissao = DateTime.Now });

            // Once transmitted, the row leaves the send result and appears in the cancel result.
            Assert.Empty(Movimentacoes(CidascTipoExportacao.Enviar));
            Assert.Single(Movimentacoes(CidascTipoExportacao.Cancelar));
        }

        [Fact]
        public void ReceituarioSaiComProdutorETecnicoEOCancelamentoSoDepoisDeTransmitido()
        {
            // The single prescription joins the invoice, material, producer and technician data.
            var receituario = Assert.Single(Receituarios(CidascTipoExportacao.Enviar));

            Assert.Equal((100, 9L, "Herbicida", "Soja"), (receituario.CodigoLancamento, receituario.NumeroReceituario, receituario.DescricaoMaterial, receituario.DescricaoCultura));
            Assert.Equal(("222.222.222-22", 4205407), (receituario.DocumentoProdutor, receituario.CodigoMunicipioIbge));
            // The ART number and ArtTrt come from ReceitaCrea for branch 1 and technician 30.
            Assert.Equal(("SC-1", "Agronomo", "ART-1", 1), (receituario.CreaResponsavelTecnico, receituario.NomeResponsavelTecnico, receituario.NumeroArt, receituario.ArtTrt));
            Assert.Equal(("MAPA-1", 77), (receituario.NumeroRegistroMapaIbama, receituario.CodigoAgrotoxicoCidasc));
            Assert.Empty(Receituarios(CidascTipoExportacao.Cancelar));

            // The transmitted record is keyed by invoice 100 and prescription number 9, which
            // moves the prescription from send to cancel.
            _contexto.Inserir(new ReceituarioTransmitido { CodigoLancamento = 100, CodigoReceituario = 9, CodigoEmpresa = 1, CodigoFilial = 1, DataTransmissao = DateTime.Now, StatusTransmissao = EStatusReceituarioTransmissao.Integrado });

            Assert.Empty(Receituarios(CidascTipoExportacao.Enviar));
            Assert.Single(Receituarios(CidascTipoExportacao.Cancelar));
        }
    }
}
