/*
 * Tests the K-block generator for production orders, industrialisation by third parties and stock
 * corrections. As in the D-block tests, a fake function answers each query with a DataTable chosen
 * by the table names its SQL contains. Some tests keep the SQL so they can check its filters and
 * aliases. Quantities are written under pt-BR, rounded to three decimals without trailing zeros.
 */
using System;
using System.Globalization;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.SpedFiscal.Geracao;
using Xunit;

namespace Mivorio.Empresarial.Tests.SpedFiscal
{
    /// <summary>
    /// O bloco K do SPED Fiscal escrito a partir dos registros que o serviço do bloco
    /// (Servico.SpedFiscal.BlocoK) busca para a empresa, a filial e o período.
    /// </summary>
    public class BlocoKTestes : IDisposable
    {
        /// <summary>
        /// Captured before the constructor switches to pt-BR, so Dispose can restore it.
        /// </summary>
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public BlocoKTestes()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            // Removes the injected query source so that later tests do not use it.
            RepositorioBaseEmpresarial.InjetarInstancia(null);
            Thread.CurrentThread.CurrentCulture = _culturaAnterior;
        }

        [Fact]
        public void OrdemDeProducaoSaiNoK290SeguidaDosSeusK291EK292()
        {
            var k290 = ConsultasTeste.Tabela(("CodigoEntrada", typeof(int)), ("CodigoPedido", typeof(int)), ("DataEntrada", typeof(DateTime)), ("DataFinalizacao", typeof(DateTime)));
            k290.Rows.Add(10, 1, new DateTime(2024, 3, 4), new DateTime(2024, 3, 20));
            k290.Rows.Add(11, 2, new DateTime(2024, 3, 25), new DateTime(2024, 4, 2));
            var k291 = ConsultasTeste.Tabela(("CodigoEntrada", typeof(int)), ("QuantidadeProduzida", typeof(decimal)), ("CodigoMaterial", typeof(int)), ("CodigoIdentificacao", typeof(string)));
            // 12.3456 rounds to 12,346 and 3 is written as plain 3.
            k291.Rows.Add(10, 12.3456m, 501, "PA-501");
            k291.Rows.Add(11, 3m, 502, "PA-502");
            var k292 = ConsultasTeste.Tabela(("CodigoItem", typeof(int)), ("CodigoEntrada", typeof(int)), ("QuantidadeApontada", typeof(decimal)), ("CodigoIdentificacao", typeof(string)));
            // Only order 10 has consumption, so order 11 gets a K291 but no K292.
            k292.Rows.Add(601, 10, 4.5m, "MP-601");

            string filtroK290 = null;
            ConsultasTeste.UsarConsultas(sql =>
            {
                // Any query that names neither child table is taken as the K290 query and kept for
                // the filter check.
                if (sql.Contains("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO")) return k291;
                if (sql.Contains("TBL_ORDEM_PRODUCAO_CONSUMO")) return k292;
                filtroK290 = sql;
                return k290;
            });

            // Dates come out as ddMMyyyy without separators, followed by the order's
            // CodigoEntrada.
            var bloco = new BlocoK(1, 2, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), null);
            var linhas = bloco.ObterBlocoProducaoConjuntaOrdemProducao(false).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // A data final só sai quando a ordem terminou dentro do período.
            Assert.Equal(new[]
            {
                "|K290|04032024|20032024|10|",
                "|K291|501|12,346|",
                "|K292|601|4,5|",
                "|K290|25032024||11|",
                "|K291|502|3|",
            }, linhas);
            Assert.Contains("TBL_ORDEM_PRODUCAO.CD_EMPRESA = 1 AND TBL_ORDEM_PRODUCAO.CD_FILIAL = 2", filtroK290);
            // Two K290, two K291 and one K292 give 5.
            Assert.Equal(5, bloco.QuantidadeTotalRegistros);
        }

        [Fact]
        public void IndustrializacaoPorTerceirosSaiNoK300ComOsItensProduzidosEConsumidos()
        {
            var k300 = ConsultasTeste.Tabela(("DataEntrada", typeof(DateTime)), ("CodigoEntrada", typeof(int)));
            k300.Rows.Add(new DateTime(2024, 3, 5), 20);
            var k301 = ConsultasTeste.Tabela(("CodigoItem", typeof(int)), ("QuantidadeProduzida", typeof(decimal)));
            k301.Rows.Add(501, 10m);
            var k302 = ConsultasTeste.Tabela(("CodigoItem", typeof(int)), ("CodigoEntrada", typeof(int)), ("QuantidadeApontada", typeof(decimal)));
            k302.Rows.Add(701, 20, 2.5m);

            string consultaK301 = null, consultaK302 = null;
            ConsultasTeste.UsarConsultas(sql =>
            {
                // Each SQL text is kept so the test can check which column is aliased as
                // CodigoItem.
                if (sql.Contains("TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO")) { consultaK301 = sql; return k301; }
                if (sql.Contains("TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO")) { consultaK302 = sql; return k302; }
                return k300;
            });

            var bloco = new BlocoK(1, 2, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), null);
            var linhas = bloco.ProducaoConjuntaIndustrializacaoEfetuadaPorTerceiros().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // K301 e K302 levam o código do item (o material), não o da ordem.
            Assert.Equal(new[] { "|K300|05032024|", "|K301|501|10|", "|K302|701|2,5|" }, linhas);
            Assert.Contains("TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO.CD_MATERIAL AS CodigoItem", consultaK301);
            Assert.Contains("TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO.CD_MATERIAL AS CodigoItem", consultaK302);
        }

        [Fact]
        public void CorrecaoDeApontamentoSaiNoK280ComOProprietarioSoDoEstoqueEmPoderDeTerceiros()
        {
            var k280 = ConsultasTeste.Tabela(("DataEstoque", typeof(DateTime)), ("CodigoMaterial", typeof(int)), ("CodigoIdentificacao", typeof(string)),
                ("QuantidadeCorrecaoPositiva", typeof(decimal)), ("QuantidadeCorrecaoNegativa", typeof(decimal)), ("TipoEstoque", typeof(int)), ("CodigoProprietario", typeof(int)));
            // Type 0 is the company's own stock, so its owner field is blank even though 0 is
            // given. Type 1 prints owner 77, and the negative correction -1.25 is written as 1,25.
            k280.Rows.Add(new DateTime(2023, 12, 31), 501, "PA-501", 2m, 0m, 0, 0);
            k280.Rows.Add(new DateTime(2023, 12, 31), 502, "PA-502", 0m, -1.25m, 1, 77);

            string consulta = null;
            ConsultasTeste.UsarConsultas(sql => { consulta = sql; return k280; });

            var bloco = new BlocoK(1, 2, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), new DateTime(2023, 12, 31));
            var linhas = bloco.ObterBlocoK280(true).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[]
            {
                "|K280|31122023|PA-501|2|0|0||",
                "|K280|31122023|PA-502|0|1,25|1|77|",
            }, linhas);
            // Só as correções do inventário pedido.
            Assert.Contains("DT_ESTOQUE = @DataInventario", consulta);
            // One K280 for each returned row.
            Assert.Equal(2, bloco.QuantidadeRegistrosK280);
        }
    }
}
