/*
 * Tests NFComunicacaoServico in two ways. One test runs ConverteByteAtualizaXmlBanco inside a
 * separate AppDomain and then reads the PostgreSQL tables back. The other tests call private XML
 * builders by reflection on an instance whose constructor never ran, with only the nameSpace field
 * set. DataConnection.DefaultDataProvider is static, and the class shares the
 * TomadorTecnoSpeedTestes collection, so xUnit runs it one test at a time alongside those tests.
 */
using System;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Faturamento.NFCom;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The NFCom's XML stored on its note (PostgreSQL stand-in, tables made from their mappings; the
    /// cancellation column, which the 008 mappings leave out, is added).
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class NFComunicacaoServicoTestes
    {
        /// <summary>
        /// The final assert compares the stored cancellation text with this exact string, so the
        /// service must write the event element without reformatting it.
        /// </summary>
        private const string Evento = "<eventoNFCom xmlns=\"http://www.portalfiscal.inf.br/nfcom\" />";

        /// <summary>Runs where the config file gives the program's "Empresarial" connection, which the service's constructor reads.</summary>
        public class Executor : MarshalByRefObject
        {
            /// <summary>
            /// Static state is per AppDomain, so IoC, the default provider and the repository are
            /// set up again here, and this happens before the service is constructed.
            /// </summary>
            public void Guardar(string arquivo)
            {
                IoC.IniciarInstanciasPadroes();
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                RepositorioBaseEmpresarial.InjetarInstancia(RepositoriosDapperTestes.NovoRepositorioBase());
                var evento = new XmlDocument();
                evento.LoadXml(Evento);

                var servico = new NFComunicacaoServico(1, 2);
                // Note 7 gets the XML read from the file, under the "Envio" kind.
                servico.ConverteByteAtualizaXmlBanco(7, arquivo, "Envio", "");
                // No file this time: the event element is stored for row 1 of the other notes, and
                // the asserts expect it in the added cancellation column.
                servico.ConverteByteAtualizaXmlBanco(1, null, "Cancelamento", "OutrasNotas", evento.DocumentElement);
            }
        }

        [Fact]
        public void GuardaONFComNaNotaEOCancelamentoAParte()
        {
            // This domain's DataConnection also needs PostgreSQL to seed the tables and read them
            // back.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.Recriar<ConfiguracoesPadraoSistema>();
            BancoTeste.Recriar<NotaFiscal>();
            BancoTeste.Recriar<OutrasNotasEmitidas>();
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                db.Insert(new NotaFiscal { Codigo = 7 });
                // Note 8 is asserted to stay null, which shows only the note with the given code
                // is updated.
                db.Insert(new NotaFiscal { Codigo = 8 });
                // This row's existing XML must survive, since the cancellation goes to a separate
                // column.
                db.Insert(new OutrasNotasEmitidas { Xml = Encoding.UTF8.GetBytes("<NFCom/>") });
                db.Execute("UPDATE \"TBL_NOTAS_EMITIDAS\" SET \"CD_NOTA\" = 1"); // the code is the database's identity
                db.Execute("ALTER TABLE \"TBL_NOTAS_EMITIDAS\" ADD COLUMN \"IM_XML_CANCELAMENTO\" bytea");
            }

            // The file is deleted in the finally block together with the config file that
            // DominioEmpresarial wrote, even if Guardar throws.
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "<NFCom xmlns=\"http://www.portalfiscal.inf.br/nfcom\"/>");
            var dominio = BancoTeste.DominioEmpresarial(nameof(NFComunicacaoServicoTestes), out var configuracao);
            try
            {
                ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Guardar(arquivo);
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
                File.Delete(configuracao);
            }

            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                // Ordering by code makes notas[0] note 7 and notas[1] note 8.
                var notas = db.GetTable<NotaFiscal>().OrderBy(n => n.Codigo).ToList();
                Assert.Equal("<NFCom xmlns=\"http://www.portalfiscal.inf.br/nfcom\"/>", Encoding.UTF8.GetString(notas[0].Xml));
                Assert.Null(notas[1].Xml);
                Assert.Equal("<NFCom/>", Encoding.UTF8.GetString(db.GetTable<OutrasNotasEmitidas>().Single().Xml));
                // The cancellation column has no mapping, so it is read by raw SQL, with
                // convert_from turning the bytea into UTF-8 text.
                Assert.Equal(Evento,
                    db.Query<string>("SELECT convert_from(\"IM_XML_CANCELAMENTO\", 'UTF8') FROM \"TBL_NOTAS_EMITIDAS\"").Single());
            }
        }

        [Theory]
        [InlineData("PreecherDadosGDifIbsMunicipal")]
        [InlineData("PreecherDadosGDifCbs")]
        public void DiferimentoDeOutrasNotasTrazPDifEVDifLadoALadoNoGDif(string metodo)
        {
            // GetUninitializedObject skips the constructor and its connection reading, so the
            // builders under test can rely only on the nameSpace field set next.
            var servico = (NFComunicacaoServico)FormatterServices.GetUninitializedObject(typeof(NFComunicacaoServico));
            typeof(NFComunicacaoServico).GetField("nameSpace", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servico, (XNamespace)"http://www.portalfiscal.inf.br/nfcom");
            // The builders take the data as object, so an ExpandoObject supplies only the members
            // they read.
            dynamic dados = new ExpandoObject();
            dados.AliquotaDiferimento = (decimal?)10m;
            dados.ValorDiferimento = (decimal?)5m;

            // The exact parameter types pick the (OutrasNotasItens, object) overload.
            var gDif = (XElement)typeof(NFComunicacaoServico).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(OutrasNotasItens), typeof(object) }, null)
                .Invoke(servico, new object[] { new OutrasNotasItens(), dados });

            Assert.Equal("gDif", gDif.Name.LocalName);
            // The order matters: pDif must come before vDif.
            Assert.Equal(new[] { "pDif", "vDif" }, gDif.Elements().Select(e => e.Name.LocalName));
        }

        [Fact]
        public void ReducaoIbsMunicipalDeOutrasNotasEscreveAliquotaComPontoEmCulturaDePonto()
        {
            var servico = (NFComunicacaoServico)FormatterServices.GetUninitializedObject(typeof(NFComunicacaoServico));
            typeof(NFComunicacaoServico).GetField("nameSpace", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(servico, (XNamespace)"http://www.portalfiscal.inf.br/nfcom");
            dynamic dados = new ExpandoObject();
            dados.AliquotaReducao = (decimal?)5m;
            dados.AliquotaEfetiva = (decimal?)0.6m;
            var cultura = Thread.CurrentThread.CurrentCulture;
            // The thread culture changes the decimal separator, so it is forced here and put back
            // in finally so later tests on this thread are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                var gRed = (XElement)typeof(NFComunicacaoServico).GetMethod("PreencheDadosGRedIbsMunicipal", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(OutrasNotasItens), typeof(object) }, null)
                    .Invoke(servico, new object[] { new OutrasNotasItens { CodigoCstIbsCbs = "200" }, dados });

                // Both rates come out with two decimals: 0.6 becomes "0.60".
                Assert.Equal(new[] { "5.00", "0.60" }, gRed.Elements().Select(e => e.Value));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }
    }
}
