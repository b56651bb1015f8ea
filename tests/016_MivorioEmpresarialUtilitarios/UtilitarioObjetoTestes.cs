/*
 * Exercises object helpers: a DataTable built from a list with chosen columns and rows mapped back
 * to objects, object comparison, ABNT rounding, and zipping files an action writes.
 * PastaTemporaria isolates the zip tests, and the last test also changes the process working
 * directory, restoring it afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Mivorio.Empresarial.Utilitarios;
using Xunit;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioObjetoTestes
    {
        public class TerceiroLgpd
        {
            public int Codigo { get; set; }
            public string Nome { get; set; }
            public decimal? Limite { get; set; }
            public string Email { get; set; }
        }

        [Fact]
        public void GradeMontadaDaListaSoComAsColunasFiltradasVoltaAoObjeto()
        {
            var itens = new List<TerceiroLgpd>
            {
                new TerceiroLgpd { Codigo = 5, Nome = "Cooperativa A", Limite = 1500.5m, Email = "a@coop.test" },
                new TerceiroLgpd { Codigo = 9, Nome = "Produtor B" },
            };

            // Only the listed properties become columns, in list order, so Email is left out.
            var tabela = UtilitarioObjeto.ConstruirDataTable(itens, typeof(TerceiroLgpd), new List<string> { "Codigo", "Nome", "Limite" });

            Assert.Equal(new[] { "Codigo", "Nome", "Limite" }, tabela.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName).ToArray());
            // The decimal? property yields a plain decimal column, since DataTable columns cannot
            // be of a Nullable type.
            Assert.Equal(typeof(decimal), tabela.Columns["Limite"].DataType);

            // Rows are mapped back by column name, so Email, which has no column, stays null.
            var primeiro = UtilitarioObjeto.ParaObjeto<TerceiroLgpd>(tabela.Rows[0]);
            var segundo = UtilitarioObjeto.ParaObjeto<TerceiroLgpd>(tabela.Rows[1]);

            Assert.Equal(5, primeiro.Codigo);
            Assert.Equal("Cooperativa A", primeiro.Nome);
            Assert.Equal(1500.5m, primeiro.Limite);
            Assert.Null(primeiro.Email);
            // The second item's null limit survives the round trip as null.
            Assert.Null(segundo.Limite);
        }

        [Fact]
        public void ObjetosDiferentesNumaPropriedadeAnteriorSaoDivergentesMesmoComAUltimaIgual()
        {
            var antigo = new TerceiroLgpd { Codigo = 5, Nome = "Cooperativa A", Email = "a@coop.test" };
            var novo = new TerceiroLgpd { Codigo = 5, Nome = "Cooperativa B", Email = "a@coop.test" };

            // True means the objects diverge. Only Nome differs, and Email, the last property, is
            // equal, so the result is not taken from the last property compared alone.
            Assert.True(UtilitarioObjeto.CompararValorObjetos(antigo, novo, typeof(TerceiroLgpd), true));
        }

        [Fact]
        public void ArredondamentoAbntNaoMudaInteiroUsaAsCasasPedidasEArredondaCincoSeguidoDeOutrosDigitos()
        {
            // An integer keeps its value.
            Assert.Equal(200m, new RegrasCalculo().ArredondamentoAbnt(200m, 2));
            // Rounding to 3 places drops the digit 1, which is below 5, leaving 1.245.
            Assert.Equal(1.245m, new RegrasCalculo().ArredondamentoAbnt(1.2451m, 3));
            // Rounding to 2 places drops a 5 followed by a non-zero 1, so the result rounds up to
            // 1.25.
            Assert.Equal(1.25m, RegrasCalculo.ArredondamentoAbnt2(1.2451m, 2));
        }

        [Fact]
        public void ArquivosGeradosNaPastaViramZipEAPastaSomeDepois()
        {
            using (var pasta = new PastaTemporaria())
            {
                // The action writes into this folder without creating it, so ZiparArquivos must
                // create it, under the name given, before running the action.
                var pastaDados = pasta.Arquivo("DadosClienteLgpd");

                var zipou = UtilitarioZip.ZiparArquivos(() =>
                {
                    File.WriteAllText(Path.Combine(pastaDados, "cadastro.json"), "{\"Nome\":\"Produtor B\"}");
                    File.WriteAllText(Path.Combine(pastaDados, "historico.pdf"), "%PDF-1.4");
                }, "DadosClienteLgpd", "DadosClienteLgpdCompactado", pasta.Caminho);

                Assert.True(zipou);
                // After zipping, the source folder is deleted.
                Assert.False(Directory.Exists(pastaDados));
                using (var zip = ZipFile.OpenRead(pasta.Arquivo("DadosClienteLgpdCompactado.zip")))
                    Assert.Equal(new[] { "cadastro.json", "historico.pdf" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray());

                // An exception thrown inside the action is turned into false and is not rethrown.
                Assert.False(UtilitarioZip.ZiparArquivos(() => throw new IOException("disco cheio"), "Outra", "OutraCompactada", pasta.Caminho));
            }
        }

        [Fact]
        public void ZipDeMesmoNomeNaPastaDeTrabalhoEhSubstituidoComOCaminhoPadrao()
        {
            // The working directory is process-wide, so it is saved here and restored in finally
            // for other tests.
            var pastaDeTrabalho = Directory.GetCurrentDirectory();
            using (var pasta = new PastaTemporaria())
            {
                Directory.SetCurrentDirectory(pasta.Caminho);
                try
                {
                    // A stale file with the zip's name is put in place; it is not a valid zip.
                    File.WriteAllText("DadosClienteLgpdCompactado.zip", "antigo");

                    // No folder argument is given, so the working directory is used. The empty
                    // action produces an empty zip that replaces the stale file.
                    Assert.True(UtilitarioZip.ZiparArquivos(() => { }, "DadosClienteLgpd", "DadosClienteLgpdCompactado"));
                    using (var zip = ZipFile.OpenRead("DadosClienteLgpdCompactado.zip"))
                        Assert.Empty(zip.Entries);
                }
                finally
                {
                    // This restores the working directory even if an assertion failed.
                    Directory.SetCurrentDirectory(pastaDeTrabalho);
                }
            }
        }
    }
}
