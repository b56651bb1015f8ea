/*
 * Tests the D-block generator for CT-e OS documents. BlocoD runs its queries through the
 * repository, which ConsultasTeste replaces with a function that returns a DataTable for each SQL
 * text. The D100 query is recognised by its NOLOCK hint, and a document's D195 query by the number
 * that ends its SQL. The class sets the pt-BR culture, which gives the comma decimal separator.
 * Dispose removes the injected repository and restores the culture after each test.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.SpedFiscal.Geracao;
using Xunit;

namespace Mivorio.Empresarial.Tests.SpedFiscal
{
    /// <summary>
    /// O bloco D do SPED Fiscal (D100 do CT-e OS com os seus D190 e D195) escrito a partir dos
    /// registros que as consultas do bloco devolvem. As consultas são T-SQL (WITH (NOLOCK)); aqui o
    /// repositório do sistema recebe uma conexão que devolve as linhas de cada consulta.
    /// </summary>
    public class BlocoDTestes : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the culture, so Dispose can put the original
        /// back.
        /// </summary>
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public BlocoDTestes()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            // Removes the fake query source so that later tests do not read these tables.
            RepositorioBaseEmpresarial.InjetarInstancia(null);
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
        }

        [Fact]
        public void CteOsAutorizadoECanceladoSaemNaOrdemDoLayout()
        {
            var d100 = ConsultasTeste.Tabela(("IND_OPER", typeof(int)), ("IND_EMIT", typeof(int)), ("CD_DESTINATARIO", typeof(int)), ("CD_STATUS", typeof(int)),
                ("CD_SINTEGRA", typeof(int)), ("NR_SERIE_DANFE", typeof(string)), ("NR_CONHECIMENTO", typeof(int)), ("NR_CHAVE_CTE", typeof(string)),
                ("DT_EMISSAO", typeof(DateTime)), ("TP_CTE", typeof(string)), ("CHV_CTE_REF", typeof(string)), ("VL_TOTAL", typeof(double)),
                ("VL_DESCONTO", typeof(double)), ("VL_BASE_ICMS", typeof(double)), ("VL_ICMS", typeof(double)), ("CD_IBGE_INICIAL", typeof(int)),
                ("CD_IBGE_FINAL", typeof(int)), ("DS_CFOP", typeof(string)), ("AL_ICMS", typeof(double)), ("PR_REDUCAO", typeof(double)), ("CST", typeof(string)));
            // The first document has a 10% reduction, so its D190 carries 150,00 on 1500,00. CFOP
            // 5.353 is written without its dot.
            d100.Rows.Add(1, 0, 15, 2, 67, "0012", 123, "42240312345678000190670010000001231000001234", new DateTime(2024, 3, 15), "0", "", 1500.0, 0.0, 1500.0, 180.0, 4205407, 4314902, "5.353", 12.0, 10.0, "000");
            // Status 4 gives situation 02 and blanks most of the D100 value fields, but a D190
            // still follows. With no reduction, the reduction field is 0.
            d100.Rows.Add(1, 0, 16, 4, 67, "1", 124, "42240312345678000190670010000001241000001240", new DateTime(2024, 3, 16), "0", "", 900.0, 0.0, 900.0, 108.0, 4205407, 4205407, "5.353", 12.0, 0.0, "00");

            var d195 = ConsultasTeste.Tabela(("CD_MENSAGEM", typeof(int)), ("DS_OBS_GERAIS", typeof(string)));
            d195.Rows.Add(7, "TRANSPORTE DE PASSAGEIROS");

            // Only the query ending in = 123 gets the message table. Any other D195 query gets an
            // empty clone with the same columns, so document 124 has no D195.
            ConsultasTeste.UsarConsultas(sql => sql.Contains("WITH (NOLOCK)") ? d100 : sql.EndsWith("= 123" + Environment.NewLine) ? d195 : d195.Clone());

            // false leaves the D190 without the integration complement that the next test turns
            // on.
            var bloco = new BlocoD("CD_EMPRESA = 1", false);
            var linhas = bloco.GerarBlocoDCteOs().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[]
            {
                "|D100|1|0|15|67|00|001||123|42240312345678000190670010000001231000001234|15032024|15032024|0||1500,00|0,00|1|1500,00|1500,00|180,00|||0|4205407|4314902|",
                "|D190|00|5353|12,00|1500,00|1500,00|180,00|150,00||",
                "|D195|7|TRANSPORTE DE PASSAGEIROS|",
                "|D100|1|0||67|02|1||124|42240312345678000190670010000001241000001240|||||||1|||||||4205407|4205407|",
                "|D190|00|5353|12,00|900,00|900,00|108,00|0||",
            }, linhas);
            // 25 campos no D100, 9 no D190 e 3 no D195, cada um entre separadores.
            Assert.Equal(new[] { 27, 11, 5, 27, 11 }, linhas.Select(x => x.Split('|').Length).ToArray());
            // One D190 per document and one D195 for the only document with a message.
            Assert.Equal(2, bloco.QuantidadeDeRegistroD190);
            Assert.Equal(1, bloco.QuantidadeDeRegistroD195);
        }

        [Fact]
        public void CteOsComDoisResumosSaiUmaVezComOsDoisD190NaIntegracao()
        {
            var d100 = ConsultasTeste.Tabela(("IND_OPER", typeof(int)), ("IND_EMIT", typeof(int)), ("CD_STATUS", typeof(int)), ("CD_SINTEGRA", typeof(int)),
                ("NR_SERIE_DANFE", typeof(string)), ("NR_CONHECIMENTO", typeof(int)), ("NR_CHAVE_CTE", typeof(string)), ("VL_TOTAL", typeof(double)),
                ("VL_BASE_ICMS", typeof(double)), ("VL_ICMS", typeof(double)), ("CD_IBGE_INICIAL", typeof(int)), ("CD_IBGE_FINAL", typeof(int)),
                ("DS_CFOP", typeof(string)), ("AL_ICMS", typeof(double)), ("PR_REDUCAO", typeof(double)), ("CST", typeof(string)), ("DS_EXTENSAO_CONTABIL", typeof(string)));
            // Both rows belong to the same document but have different CFOPs, so they produce one
            // D100 and two D190.
            d100.Rows.Add(1, 0, 4, 67, "1", 124, "42240312345678000190670010000001241000001240", 900.0, 900.0, 108.0, 4205407, 4205407, "5.353", 12.0, 0.0, "00", "01");
            d100.Rows.Add(1, 0, 4, 67, "1", 124, "42240312345678000190670010000001241000001240", 100.0, 100.0, 12.0, 4205407, 4205407, "6.353", 12.0, 0.0, "00", "01");
            var d195 = ConsultasTeste.Tabela(("CD_MENSAGEM", typeof(int)), ("DS_OBS_GERAIS", typeof(string)));

            ConsultasTeste.UsarConsultas(sql => sql.Contains("WITH (NOLOCK)") ? d100 : d195);

            // true appends the CFOP digits followed by DS_EXTENSAO_CONTABIL to each D190: 5353 and
            // 01 give 535301.
            var bloco = new BlocoD("CD_EMPRESA = 1", true);
            var linhas = bloco.GerarBlocoDCteOs().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Um D100 por documento; o complemento da integração fecha a própria linha do D190.
            Assert.Equal(new[]
            {
                "|D100|1|0||67|02|1||124|42240312345678000190670010000001241000001240|||||||1|||||||4205407|4205407|",
                "|D190|00|5353|12,00|900,00|900,00|108,00|0||535301|",
                "|D190|00|6353|12,00|100,00|100,00|12,00|0||635301|",
            }, linhas);
            Assert.Equal(1, bloco.QuantidadeDeRegistroD100);
            // One D100 plus two D190 give the total of 3.
            Assert.Equal(3, bloco.QuantidadeTotalDeRegistro);
        }
    }
}
