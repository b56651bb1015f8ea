/*
 * Tests IntegracaoStoneServico against a PostgreSQL table and a local HTTP server.
 * CriarConfiguracao rebuilds TBL_NOTAS_FATURAMENTO_CONFIGURACOES from the column list the mapper's
 * SELECT yields for FaturamentoConfiguracao, then inserts one row for company 3, branch 4. The
 * activation test runs Executor in a separate application domain that ServidorHttpTeste prepares
 * with the UrlApiStone setting, and each request the server receives is recorded as one line. The
 * cents test uses subclasses of the billing and point-of-sale base services to reach
 * PopularItensPedido directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.Negocios.Integracoes.Stone;
using Mivorio.Mapper;
using Mivorio.TEF.Entidades.Base;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The Stone account activation of a branch: the key, Stone code, flow and activation data come
    /// from the branch's billing configuration (TBL_NOTAS_FATURAMENTO_CONFIGURACOES on the
    /// PostgreSQL stand-in) and go to Stone's API, a small HTTP server on 127.0.0.1 named by the
    /// setting UrlApiStone, in an application domain of its own.
    /// </summary>
    public class IntegracaoStoneServicoTestes
    {
        /// <summary>
        /// Deriving from MarshalByRefObject makes CreateInstanceAndUnwrap return a proxy, so Ativar
        /// runs inside the other domain where the server's setting applies.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public void Ativar()
            {
                // Company 3 and branch 4 match the row CriarConfiguracao inserts, which supplies
                // the key, Stone code, flow and activation values.
                new IntegracaoStoneServico(3, 4, new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL), 0, 7, OrigemPagamento.Faturamento).AtivacaoContaStone();
            }
        }

        /// <summary>
        /// Each Centavos returns the Resultado of the first item PopularItensPedido builds for a
        /// transaction of the given value, using the same company and branch as the activation.
        /// </summary>
        private class Itens : IntegracaoStoneServicoBase
        {
            public Itens() : base(3, 4, new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL), 0, 7, OrigemPagamento.Faturamento) { }
            public long Centavos(decimal valor) => PopularItensPedido(new NotaFiscal(), new DadosTransacao { Valor = valor })[0].Resultado;
        }

        private class ItensPdv : IntegracaoStonePdvServicoBase
        {
            public ItensPdv() : base(3, 4, new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL), 0, 7) { }
            public long Centavos(decimal valor) => PopularItensPedido(new Pdv(), new DadosTransacao { Valor = valor })[0].Resultado;
        }

        private static void CriarConfiguracao()
        {
            // The regex takes each "table.column AS alias" pair from the generated SELECT and keys
            // it by alias, with the column as the value. The created table therefore has exactly
            // the columns the mapper reads, and each alias is also a property name.
            var colunas = Regex.Matches(new GeradorSql().GerarSqlSelecaoControles<FaturamentoConfiguracao>(""), @"TBL_NOTAS_FATURAMENTO_CONFIGURACOES\.(.+?) AS (\w+)")
                .Cast<Match>()
                .ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value.Trim());
            // Maps a property type, unwrapped from Nullable when needed, to a PostgreSQL column
            // type. Any type not listed becomes text.
            Func<Type, string> tipoColuna = tipo =>
            {
                tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
                return tipo == typeof(int) ? "integer" : tipo == typeof(long) ? "bigint" : tipo == typeof(bool) ? "boolean"
                    : tipo == typeof(decimal) ? "numeric" : tipo == typeof(DateTime) ? "timestamp" : "text";
            };
            // Keys are property names, turned into column names through colunas at insert time.
            // The key is stored encrypted, and the test expects its decrypted form in the
            // Authorization header.
            var valores = new Dictionary<string, object>
            {
                [nameof(FaturamentoConfiguracao.CodigoEmpresa)] = 3,
                [nameof(FaturamentoConfiguracao.CodigoFilial)] = 4,
                [nameof(FaturamentoConfiguracao.CodigoChaveStone)] = new CriptografiaServico().Cifra("sk_loja"),
                [nameof(FaturamentoConfiguracao.CodigoStone)] = "123456789",
                [nameof(FaturamentoConfiguracao.TipoFluxo)] = 1,
                [nameof(FaturamentoConfiguracao.ChaveAtivacao)] = "acc_9",
                [nameof(FaturamentoConfiguracao.AmkAtivacao)] = "amk_5",
            };
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                new NpgsqlCommand("DROP TABLE IF EXISTS TBL_NOTAS_FATURAMENTO_CONFIGURACOES", conexao).ExecuteNonQuery();
                // Each column takes its type from the FaturamentoConfiguracao property named by
                // its alias.
                new NpgsqlCommand("CREATE TABLE TBL_NOTAS_FATURAMENTO_CONFIGURACOES (" + string.Join(", ", colunas.Select(c =>
                    c.Value + " " + tipoColuna(typeof(FaturamentoConfiguracao).GetProperty(c.Key).PropertyType))) + ")", conexao).ExecuteNonQuery();
                // Values are bound as parameters named after the property keys, in the same order
                // as the column list.
                using (var comando = new NpgsqlCommand("INSERT INTO TBL_NOTAS_FATURAMENTO_CONFIGURACOES (" + string.Join(", ", valores.Keys.Select(k => colunas[k])) +
                    ") VALUES (" + string.Join(", ", valores.Keys.Select(k => "@" + k)) + ")", conexao))
                {
                    foreach (var valor in valores)
                        comando.Parameters.AddWithValue(valor.Key, valor.Value);
                    comando.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void AtivacaoEnviaOStoneCodeEOFluxoDaConfiguracaoComAChaveDecifrada()
        {
            CriarConfiguracao();
            var pedidos = new List<string>();
            // Executar gets three things: a function that builds the setting from the chosen port,
            // a handler that records each request and answers 200 with an empty JSON object, and
            // the work to run in the new domain.
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiStone", $"http://127.0.0.1:{porta}/core"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + pedido.Headers["amk"] + " " + corpo);
                    return Tuple.Create(200, "{}");
                },
                dominio => ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Ativar());

            // Exactly one request is expected. It is a PATCH to the account named by
            // ChaveAtivacao, with Basic authorization of the decrypted key followed by a colon and
            // nothing else, and the amk header taken from AmkAtivacao. Its body holds the Stone
            // code, enabled true, direct_payment and printing disabled.
            Assert.Equal(new[]
            {
                "PATCH /core/accounts/acc_9/stone-settings Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("sk_loja:")) + " amk_5 " +
                "{\"stone_settings\":{\"stone_code\":\"123456789\",\"enabled\":true,\"integration_settings\":{\"payment_type\":\"direct_payment\",\"printer_integration_enabled\":false}}}"
            }, pedidos);
        }

        [Fact]
        public void ValorDoPedidoVaiEmCentavos()
        {
            CriarConfiguracao();

            // 12.5 gives 1250, 10 gives 1000 and 19.99 gives 1999, the same for billing and point
            // of sale.
            Assert.Equal(new long[] { 1250, 1000, 1999 }, new[] { 12.5m, 10m, 19.99m }.Select(new Itens().Centavos));
            Assert.Equal(new long[] { 1250, 1000, 1999 }, new[] { 12.5m, 10m, 19.99m }.Select(new ItensPdv().Centavos));
        }
    }
}
