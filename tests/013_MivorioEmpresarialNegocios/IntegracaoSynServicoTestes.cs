/*
 * Runs NotaSaidaServico twice against a PostgreSQL database and a local HTTP server. Only invoices
 * matching company, branch, date window and number range must go to Syn, and a logged invoice must
 * not go again. The test seeds four invoices of which only code 1 fits every filter. Executor runs
 * in a separate application domain and returns the per-run counts together with the log rows. The
 * server's handler answers each request with an id of 500 plus the number of requests so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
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
        /// <summary>
        /// Derives from MarshalByRefObject so the test calls it through a proxy across domains. It
        /// returns a single string so the result crosses that boundary as a plain value.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public string Integrar(int vezes)
            {
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                {
                    var filtros = new FiltrosIntegracao
                    {
                        CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumentoFinal = 11,
                        DataEmissaoInicial = new DateTime(2026, 3, 5), DataEmissaoFinal = new DateTime(2026, 3, 6)
                    };
                    var dados = new DadosErp { CnpjCliente = "11", CnpjEscritorio = "22", Token = "TK" };
                    // Each run builds a new service on the same context, so the second run sees
                    // the log row the first one wrote. Each run is shown as integrated/errors.
                    var logs = Enumerable.Range(0, vezes)
                        .Select(_ => new NotaSaidaServico(contexto, dados, 2, ("Vendas", "TBL_NOTAS_FATURAMENTO")).Integrar(filtros, "Vendas"))
                        .Select(l => $"{l.QuantidadeIntegrada}/{l.QuantidadeErros}");
                    // Log rows are ordered by CodigoLancamento and shown as code:number:Syn
                    // id:source table.
                    return string.Join(" ", logs) + " | " + string.Join(",", contexto.LogsIntegracoesSyn
                        .OrderBy(x => x.CodigoLancamento).ToList().Select(x => $"{x.CodigoLancamento}:{x.NumeroDocumento}:{x.IdIntegracaoSyn}:{x.DescricaoOrigemTabela}"));
                }
            }
        }

        [Fact]
        public void NotasDoDiaNaFaixaSaoEnviadasUmaVez()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                BancoTeste.Recriar(db, typeof(NotaFiscal)); BancoTeste.Recriar(db, typeof(LogIntegracaoSyn));
                var dia = new DateTime(2026, 3, 5, 10, 0, 0);
                // Code 1 fits every filter: company 1, branch 2, number 10, first day.
                db.Insert(new NotaFiscal { Codigo = 1, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "10", DataEmissao = dia });
                // Number 12 is beyond NumeroDocumentoFinal 11.
                db.Insert(new NotaFiscal { Codigo = 2, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "12", DataEmissao = dia });
                // Dated one day later and expected to be left out.
                db.Insert(new NotaFiscal { Codigo = 3, CodigoEmpresa = 1, CodigoFilial = 2, NumeroDocumento = "11", DataEmissao = dia.AddDays(1) });
                // Same number and day as a valid invoice but branch 3, so the branch filter alone
                // excludes it.
                db.Insert(new NotaFiscal { Codigo = 4, CodigoEmpresa = 1, CodigoFilial = 3, NumeroDocumento = "11", DataEmissao = dia });
            }

            var pedidos = new List<string>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiSyn", $"http://127.0.0.1:{porta}/syn"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.Url.AbsolutePath + " " + pedido.Headers["Authorization"] + " " + corpo);
                    // The first and only request gets id 501, which the log row must keep.
                    return Tuple.Create(200, "{\"id\":" + (500 + pedidos.Count) + "}");
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    var resultado = executor.Integrar(2);

                    // The first run integrates one invoice with no errors. The second integrates
                    // nothing, because the log already holds code 1 with Syn id 501.
                    Assert.Equal("1/0 0/0 | 1:10:501:TBL_NOTAS_FATURAMENTO", resultado);
                    Assert.Single(pedidos);
                    // The request goes to /notas-saida with the DadosErp token as Bearer, and its
                    // body starts with the client and office tax ids.
                    Assert.StartsWith("/syn/notas-saida Bearer TK {\"CnpjCliente\":\"11\",\"CnpjEscritorio\":\"22\"", pedidos[0]);
                });
        }
    }
}
