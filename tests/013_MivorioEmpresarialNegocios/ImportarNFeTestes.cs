/*
 * Tests NF-e reading by ImportarNFe and DANFE building by NotaFiscalVendaServico on one authorized
 * note from NfeAutorizada. The reader tests check the key, number, 24-hour issue time, protocol,
 * and an item that has only ISSQN. The DANFE test sets static IoC, repository and provider
 * settings and makes the dbo temporary tables and mapped DANFE tables. It also inserts note 7 with
 * the same key. It then expects GeraDadosDanfeAtravesXml to throw from AtualizarLogoDadosDanfe and
 * checks the header and message rows already written. The Collection attribute makes these tests
 * run one at a time with that collection's tests.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Temporarias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Importacoes.NFe;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;
using Empresa = Mivorio.Empresarial.Dominio.Entidades.Empresa;
using NotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal;
using PagamentoParcelaNotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.PagamentoParcelaNotaFiscal;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// An authorized NF-e (nfeProc with its protNFe) made for the purpose, read by the NF-e reader and
    /// turned into the DANFE's temporary rows on the PostgreSQL stand-in.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class ImportarNFeTestes
    {
        /// <summary>
        /// The same key appears in infNFe's Id after "NFe", in protNFe's chNFe, and in note 7's
        /// NR_CHAVE_NFE.
        /// </summary>
        private const string Chave = "41260312345678000195550010000012341123456780";

        /// <summary>Issued at 14:30 in this machine's own offset, so the reader's local time is 14:30.</summary>
        private static XDocument NfeAutorizada()
        {
            // The offset is taken from the local zone for that day, so the written hour reads as
            // 14 in local time; "zzz" writes it as ±HH:mm.
            var emissao = new DateTimeOffset(2026, 3, 5, 14, 30, 0, TimeZoneInfo.Local.GetUtcOffset(new DateTime(2026, 3, 5)));
            return XDocument.Parse(
                "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + Chave + "\" versao=\"4.00\">" +
                "<ide><cNF>12345678</cNF><natOp>VENDA</natOp><mod>55</mod><serie>1</serie><nNF>1234</nNF>" +
                "<dhEmi>" + emissao.ToString("yyyy-MM-ddTHH:mm:sszzz") + "</dhEmi><tpNF>1</tpNF><finNFe>1</finNFe></ide>" +
                "<emit><CNPJ>12345678000195</CNPJ><xNome>EMITENTE LTDA</xNome><enderEmit><xLgr>RUA A</xLgr><xMun>CURITIBA</xMun><UF>PR</UF></enderEmit></emit>" +
                "<dest><CNPJ>11222333000181</CNPJ><xNome>MERCADO EXEMPLO LTDA</xNome><enderDest><xLgr>RUA B</xLgr><xMun>CURITIBA</xMun><UF>PR</UF></enderDest></dest>" +
                "<total><ICMSTot><vBC>20</vBC><vICMS>3</vICMS><vBCST>0</vBCST><vProd>20</vProd><vFrete>0</vFrete><vSeg>0</vSeg><vDesc>0</vDesc><vIPI>0</vIPI>" +
                "<vPIS>0</vPIS><vCOFINS>0</vCOFINS><vOutro>0</vOutro><vNF>20</vNF></ICMSTot></total>" +
                "<transp><modFrete>9</modFrete></transp><infAdic><infAdFisco>EMITIDA POR ME OU EPP</infAdFisco></infAdic></infNFe></NFe>" +
                "<protNFe versao=\"4.00\"><infProt Id=\"ID141260000012345\"><tpAmb>2</tpAmb><verAplic>PR-v4_8</verAplic><chNFe>" + Chave + "</chNFe>" +
                "<dhRecbto>2026-03-05T14:31:00-03:00</dhRecbto><nProt>141260000012345</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe>" +
                "</nfeProc>");
        }

        [Fact]
        public void LeANotaAutorizadaComSeuProtocoloEAHoraEm24Horas()
        {
            var leitor = new ImportarNFe();
            leitor.LerXml(NfeAutorizada());

            Assert.Equal(Chave, leitor.NFe.nChave);
            Assert.Equal("1234", leitor.NFe.nNF);
            // An hour of 14 tells a 24-hour format apart from a 12-hour "02:30:00".
            Assert.Equal("14:30:00", leitor.NFe.hEmi);
            Assert.Equal(Chave, leitor.ProtNFe.nChave);
            Assert.Equal("141260000012345", leitor.ProtNFe.Informacoes.nProt);
            Assert.Equal("100", leitor.ProtNFe.Informacoes.cStat);
        }

        /// <summary>The same note with a service item taxed by ISSQN only, which has no ICMS group.</summary>
        [Fact]
        public void LeItemSemGrupoDeIcms()
        {
            var xml = NfeAutorizada();
            XNamespace ns = "http://www.portalfiscal.inf.br/nfe";
            // Inserted after dest, where the NF-e layout places det, before total.
            xml.Descendants(ns + "dest").Single().AddAfterSelf(XElement.Parse(
                "<det xmlns=\"http://www.portalfiscal.inf.br/nfe\" nItem=\"1\"><prod><cProd>10</cProd><xProd>INSTALACAO</xProd><NCM>00</NCM><CFOP>5933</CFOP>" +
                "<uCom>UN</uCom><qCom>1.0000</qCom><vUnCom>20.00</vUnCom><vProd>20.00</vProd></prod>" +
                "<imposto><ISSQN><vBC>20.00</vBC><vAliq>5.00</vAliq><vISSQN>1.00</vISSQN><cMunFG>4106902</cMunFG><cListServ>14.01</cListServ></ISSQN></imposto></det>"));

            var leitor = new ImportarNFe();
            leitor.LerXml(xml);

            var produto = Assert.Single(leitor.Produtos);
            Assert.Equal("INSTALACAO", produto.xProd);
            // The missing ICMS group leaves orig null instead of failing.
            Assert.Null(produto.Icms.orig);
        }

        /// <summary>
        /// The temporary tables are cleared through the DBO schema and the logo is set by a T-SQL batch
        /// (DECLARE @logo), which PostgreSQL does not run: the rows written before it are checked.
        /// </summary>
        [Fact]
        public void DanfeDoXmlGravaCabecalhoEMensagens()
        {
            IoC.IniciarInstanciasPadroes();
            RepositorioBaseEmpresarial.InjetarInstancia(RepositoriosDapperTestes.NovoRepositorioBase());
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                db.Execute("CREATE SCHEMA IF NOT EXISTS dbo");
                // Each table gets only a CD_USUARIO column.
                foreach (var tabela in new[] { "TMP_NFE_DANFE", "TMP_NFE_DANFE_PRODUTOS_SERVICOS", "TMP_NFE_DANFE_PARCELAS", "TMP_NFE_DANFE_DEPENDENTES", "TMP_NFE_DANFE_MENSAGENS_PADRAO" })
                    db.Execute($"DROP TABLE IF EXISTS dbo.{tabela}; CREATE TABLE dbo.{tabela} (CD_USUARIO integer)");
            }
            BancoTeste.RecriarTabela(new Entidade { Nome = "MERCADO EXEMPLO LTDA", NumeroCPFCNPJ = "11.222.333/0001-81" });
            BancoTeste.RecriarTabela(new Empresa { cdEmpresa = 1, nrCodigoProdutoNfe = 2 });
            BancoTeste.RecriarTabela<NfeDanfe>();
            BancoTeste.RecriarTabela<NfeDanfeMensagensPadrao>();
            RepositoriosDapperTestes.CriarTabela<Imposto>("TBL_IMPOSTOS");
            RepositoriosDapperTestes.CriarTabela<PagamentoParcelaNotaFiscal>("TBL_NOTAS_FATURAMENTO_PARCELAS");
            // Note 7 of company 1 carries the XML's key; 7 is the launch code passed to the
            // service.
            RepositoriosDapperTestes.CriarTabela<NotaFiscal>("TBL_NOTAS_FATURAMENTO",
                "INSERT INTO TBL_NOTAS_FATURAMENTO (CD_LANCAMENTO, CD_EMPRESA, NR_CHAVE_NFE) VALUES (7, 1, '" + Chave + "')");

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var servico = new NotaFiscalVendaServico(RepositorioBaseEmpresarial.ObterInstancia, contexto);
                // If no exception is thrown, erro is null and the next line fails the test.
                var erro = Record.Exception(() => servico.GeraDadosDanfeAtravesXml(NfeAutorizada(), 7, 3));
                // The exception must come from the logo step, which shows that the steps before it
                // ran.
                Assert.Contains("AtualizarLogoDadosDanfe", erro.StackTrace);

                // 1234 comes from nNF and 14:30:00 from dhEmi in 24-hour form.
                var cabecalho = contexto.BuscarTodosRegistros<NfeDanfe>().Single();
                Assert.Equal(1234, cabecalho.NumeroDocumento);
                Assert.Equal("14:30:00", cabecalho.HoraSaida);
                Assert.Equal(Chave, cabecalho.ChaveNfe);
                var mensagem = contexto.BuscarTodosRegistros<NfeDanfeMensagensPadrao>().Single();
                // 3 is the user argument given to GeraDadosDanfeAtravesXml, and the text comes
                // from infAdFisco.
                Assert.Equal(3, mensagem.CodigoUsuario);
                Assert.Equal("EMITIDA POR ME OU EPP", mensagem.DescricaoMensagem);
            }
        }
    }
}
