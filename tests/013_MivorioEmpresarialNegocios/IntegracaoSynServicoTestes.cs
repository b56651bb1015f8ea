using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Configuration;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Arquivos;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.Empresarial.IntegracaoSyn.Servicos;
using Mivorio.IntegracaoSyn.Entidades;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The Syn integration screen's sales-invoice service on the PostgreSQL stand-in: the day's
    /// invoices in the number range are posted to the Syn API (setting UrlApiSyn, a listener on
    /// 127.0.0.1, in an application domain of its own) and logged, so a second run sends nothing.
    /// </summary>
    public class IntegracaoSynServicoTestes
    {
        public class Executor : MarshalByRefObject
        {
            public string Integrar(int vezes)
            {
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                var builder = new LinqToDbConnectionOptionsBuilder();
                builder.UseSqlServer(BancoTeste.ConnectionString);
                using (var contexto = new BancoContexto(builder.Build()))
                {
                    var filtros = new FiltrosIntegracao
                    {
                        CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumentoFinal = 11,
                        DataEmissaoInicial = new DateTime(2026, 3, 5), DataEmissaoFinal = new DateTime(2026, 3, 6)
                    };
                    var dados = new DadosErp { CnpjCliente = "11", CnpjEscritorio = "22", Token = "TK" };
                    var logs = Enumerable.Range(0, vezes)
                        .Select(_ => new NotaSaidaServico(contexto, dados, 2, ("Vendas", "TBL_NOTAS_FATURAMENTO")).Integrar(filtros, "Vendas"))
                        .Select(l => $"{l.QuantidadeIntegrada}/{l.QuantidadeErros}");
                    return string.Join(" ", logs) + " | " + string.Join(",", contexto.LogsIntegracoesSyn
                        .OrderBy(x => x.CodigoLancamento).ToList().Select(x => $"{x.CodigoLancamento}:{x.NumeroDocumento}:{x.IdIntegracaoSyn}:{x.DescricaoOrigemTabela}"));
                }
            }
        }

        private static LinqToDbConnectionOptions Opcoes()
        {
            var builder = new LinqToDbConnectionOptionsBuilder();
            builder.UseSqlServer(BancoTeste.ConnectionString);
            return builder.Build();
        }

        private static void Recriar<T>(DataConnection db) where T : class
        {
            var descritor = db.MappingSchema.GetEntityDescriptor(typeof(T));
            var colunas = descritor.Columns.GroupBy(c => c.ColumnName).Select(g => g.First())
                .Select(c => $"\"{c.ColumnName}\" {Tipo(Nullable.GetUnderlyingType(c.MemberType) ?? c.MemberType)}");
            db.Execute($"DROP TABLE IF EXISTS \"{descritor.Name.Name}\"");
            db.Execute($"CREATE TABLE \"{descritor.Name.Name}\" ({string.Join(", ", colunas)})");
        }

        private static string Tipo(Type tipo) =>
            tipo == typeof(string) ? "text" : tipo == typeof(bool) ? "boolean" : tipo == typeof(DateTime) ? "timestamp" :
            tipo == typeof(decimal) || tipo == typeof(double) ? "numeric" : tipo == typeof(byte[]) ? "bytea" :
            tipo == typeof(long) ? "bigint" : tipo == typeof(TimeSpan) ? "interval" : "integer";

        [Fact]
        public void NotasDoDiaNaFaixaSaoEnviadasUmaVez()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            using (var db = new DataConnection(Opcoes()))
            {
                Recriar<NotaFiscal>(db); Recriar<LogIntegracaoSyn>(db);
                var dia = new DateTime(2026, 3, 5, 10, 0, 0);
                db.Insert(new NotaFiscal { Codigo = 1, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "10", DataEmissao = dia });
                db.Insert(new NotaFiscal { Codigo = 2, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "12", DataEmissao = dia });
                db.Insert(new NotaFiscal { Codigo = 3, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "11", DataEmissao = dia.AddDays(1) });
                db.Insert(new NotaFiscal { Codigo = 4, CodigoEmpresa = 1, CodigoFilial = 3, NumeroDocumento = "11", DataEmissao = dia });
            }

            var pedidos = new List<string>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiSyn", $"http://127.0.0.1:{porta}/syn"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + corpo);
                    return Tuple.Create(200, "{\"id\":" + (500 + pedidos.Count) + "}");
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    var resultado = executor.Integrar(2);

                    Assert.Equal("1/0 0/0 | 1:10:501:TBL_NOTAS_FATURAMENTO", resultado);
                    Assert.Single(pedidos);
                    Assert.StartsWith("/syn/notas-saida Bearer TK {\"CnpjCliente\":\"11\",\"CnpjEscritorio\":\"22\"", pedidos[0]);
                });
        }
    }
}
