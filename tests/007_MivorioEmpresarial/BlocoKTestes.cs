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
        private readonly CultureInfo _culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public BlocoKTestes()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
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
            k291.Rows.Add(10, 12.3456m, 501, "PA-501");
            k291.Rows.Add(11, 3m, 502, "PA-502");
            var k292 = ConsultasTeste.Tabela(("CodigoItem", typeof(int)), ("CodigoEntrada", typeof(int)), ("QuantidadeApontada", typeof(decimal)), ("CodigoIdentificacao", typeof(string)));
            k292.Rows.Add(601, 10, 4.5m, "MP-601");

            string filtroK290 = null;
            ConsultasTeste.UsarConsultas(sql =>
            {
                if (sql.Contains("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO")) return k291;
                if (sql.Contains("TBL_ORDEM_PRODUCAO_CONSUMO")) return k292;
                filtroK290 = sql;
                return k290;
            });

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
            Assert.Equal(5, bloco.QuantidadeTotalRegistros);
        }

        [Fact]
        public void CorrecaoDeApontamentoSaiNoK280ComOProprietarioSoDoEstoqueEmPoderDeTerceiros()
        {
            var k280 = ConsultasTeste.Tabela(("DataEstoque", typeof(DateTime)), ("CodigoMaterial", typeof(int)), ("CodigoIdentificacao", typeof(string)),
                ("QuantidadeCorrecaoPositiva", typeof(decimal)), ("QuantidadeCorrecaoNegativa", typeof(decimal)), ("TipoEstoque", typeof(int)), ("CodigoProprietario", typeof(int)));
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
            Assert.Equal(2, bloco.QuantidadeRegistrosK280);
        }
    }
}
