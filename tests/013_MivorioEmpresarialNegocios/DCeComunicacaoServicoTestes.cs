/*
 * Stores an XML with accented characters through DCeComunicacaoServico.GravarXmlDatabase and reads
 * the bytea column back, expecting UTF-8 bytes. The test first builds dbo.TBL_DCE with one row
 * keyed 7 and writes the XML to a temporary file. It then runs Executor.Guardar in a separate
 * AppDomain made by BancoTeste.DominioEmpresarial, which has its own config file. Afterwards it
 * unloads that domain, deletes both files and decodes the stored bytes. The Collection attribute
 * makes xUnit run these tests one at a time with the other tests of that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Faturamento.DCe;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The DCe's XML stored on its document (PostgreSQL stand-in; the command names DBO.TBL_DCE,
    /// so the table is made in a dbo schema).
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class DCeComunicacaoServicoTestes
    {
        /// <summary>
        /// The byte comparison at the end can only match this string if the service writes its
        /// accented characters as UTF-8.
        /// </summary>
        private const string Xml = "<DCe><xObs>Não incidência do ICMS</xObs></DCe>";

        /// <summary>Runs where the config file gives the program's "Empresarial" connection, which the service's constructor reads.</summary>
        public class Executor : MarshalByRefObject
        {
            /// <summary>
            /// A new AppDomain has its own static state, so the IoC instances, the provider and the
            /// repository are set again here before the service is built.
            /// </summary>
            public void Guardar(string arquivo)
            {
                IoC.IniciarInstanciasPadroes();
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                RepositorioBaseEmpresarial.InjetarInstancia(RepositoriosDapperTestes.NovoRepositorioBase());

                // 7 is the CD_LANCAMENTO of the row the test inserts.
                new DCeComunicacaoServico(1, 2, 3).GravarXmlDatabase(7, arquivo);
            }
        }

        [Fact]
        public void GuardaOXmlComAcentosEmUtf8()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.Recriar<ConfiguracoesPadraoSistema>();
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                db.Execute("CREATE SCHEMA IF NOT EXISTS dbo");
                db.Execute("DROP TABLE IF EXISTS dbo.TBL_DCE; CREATE TABLE dbo.TBL_DCE (CD_LANCAMENTO integer, IM_XML bytea, IM_XML_CANCELAMENTO bytea)");
                // Only the key is inserted, so IM_XML is null until the service writes it.
                db.Execute("INSERT INTO dbo.TBL_DCE (CD_LANCAMENTO) VALUES (7)");
            }

            var arquivo = Path.GetTempFileName();
            // Encoding.UTF8 writes a byte-order mark before the text, and GetString at the end
            // keeps any such mark, so the final assertion requires the stored bytes to start at
            // the XML itself.
            File.WriteAllText(arquivo, Xml, Encoding.UTF8);
            var dominio = BancoTeste.DominioEmpresarial(nameof(DCeComunicacaoServicoTestes), out var configuracao);
            try
            {
                ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Guardar(arquivo);
            }
            finally
            {
                // These run even when Guardar throws, and the exception still fails the test
                // afterwards.
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
                File.Delete(configuracao);
            }

            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                // Single also requires that exactly one row has key 7.
                Assert.Equal(Xml, Encoding.UTF8.GetString(db.Query<byte[]>("SELECT IM_XML FROM dbo.TBL_DCE WHERE CD_LANCAMENTO = 7").Single()));
            }
        }
    }
}
