/*
 * Writes a list of ItemPlanilha to an .xlsx with UtilitarioExcel, reads it back into a DataTable
 * and checks headers and cells. It also checks the inputs for which nothing is written and the
 * column-letter helper. PastaTemporaria gives each test its own folder and removes it on dispose.
 */
using System.Collections.Generic;
using System.IO;
using Mivorio.Empresarial.Utilitarios;
using Xunit;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    public class UtilitarioExcelTestes
    {
        public class ItemPlanilha
        {
            public int Codigo { get; set; }
            public string Nome { get; set; }
            public bool Ativo { get; set; }
            public string Observacao { get; set; }
        }

        [Fact]
        public void PlanilhaGeradaELidaDeVoltaTemCabecalhoEmMaiusculasSemAsColunasRemovidas()
        {
            using (var pasta = new PastaTemporaria())
            {
                var itens = new List<ItemPlanilha>
                {
                    new ItemPlanilha { Codigo = 7, Nome = "Adubo NPK", Ativo = true, Observacao = "granel" },
                    new ItemPlanilha { Codigo = 12, Nome = "Semente de soja", Ativo = false },
                };

                // Ativo is passed as a column to leave out, so the file keeps three of the four
                // properties.
                Assert.True(UtilitarioExcel.GerarXlsx(itens, "materiais", pasta.Caminho, new[] { "Ativo" }));

                var tabela = UtilitarioExcel.LerArquivo(pasta.Arquivo("materiais.xlsx"));

                // Headers come back as the property names in upper case, in declaration order.
                Assert.Equal(new[] { "CODIGO", "NOME", "OBSERVACAO" }, new[] { tabela.Columns[0].ColumnName, tabela.Columns[1].ColumnName, tabela.Columns[2].ColumnName });
                Assert.Equal(3, tabela.Columns.Count);
                Assert.Equal(2, tabela.Rows.Count);
                // Cells are read back as text, so the int 7 appears as "7".
                Assert.Equal("7", tabela.Rows[0]["CODIGO"].ToString());
                Assert.Equal("Adubo NPK", tabela.Rows[0]["NOME"].ToString());
                Assert.Equal("granel", tabela.Rows[0]["OBSERVACAO"].ToString());
                Assert.Equal("Semente de soja", tabela.Rows[1]["NOME"].ToString());
                // The null Observacao of the second item reads back as an empty string.
                Assert.Equal("", tabela.Rows[1]["OBSERVACAO"].ToString());
            }
        }

        [Fact]
        public void GerarXlsxNaoGeraNadaSemItensSemNomeOuComPastaInexistente()
        {
            using (var pasta = new PastaTemporaria())
            {
                var itens = new List<ItemPlanilha> { new ItemPlanilha { Codigo = 1 } };

                // An empty list, an empty name and a missing folder each return false. The missing
                // folder is not created.
                Assert.False(UtilitarioExcel.GerarXlsx(new List<ItemPlanilha>(), "vazio", pasta.Caminho));
                Assert.False(UtilitarioExcel.GerarXlsx(itens, "", pasta.Caminho));
                Assert.False(UtilitarioExcel.GerarXlsx(itens, "semPasta", Path.Combine(pasta.Caminho, "naoExiste")));
                // This confirms the empty-list call left no file behind.
                Assert.False(File.Exists(pasta.Arquivo("vazio.xlsx")));
            }
        }

        [Fact]
        public void LetraDaColunaVaiDeAAteZEDepoisEmDuasLetras()
        {
            // Columns count in bijective base 26: 27 = 1×26+1 gives "AA", 52 = 1×26+26 gives "AZ",
            // and 53 = 2×26+1 gives "BA".
            Assert.Equal("A", UtilitarioExcel.BuscarLetraAlfabetica(1));
            Assert.Equal("Z", UtilitarioExcel.BuscarLetraAlfabetica(26));
            Assert.Equal("AA", UtilitarioExcel.BuscarLetraAlfabetica(27));
            Assert.Equal("AB", UtilitarioExcel.BuscarLetraAlfabetica(28));
            Assert.Equal("AZ", UtilitarioExcel.BuscarLetraAlfabetica(52));
            Assert.Equal("BA", UtilitarioExcel.BuscarLetraAlfabetica(53));
        }
    }
}
