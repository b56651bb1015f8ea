/*
 * Tests of the service-invoice provider's client, run inside a separate application domain whose
 * configuration points either the test URL setting or the production URL setting at a local HTTP
 * server. ServidorHttpTeste.Executar takes three lambdas: one builds that configuration from the
 * server's port, one handles each request and answers with a status and a JSON body, and the last
 * one gets the domain and runs the test. The handler adds to a list captured from the test method,
 * so the requests it saw can be checked as soon as the executor call returns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Servico;
using IntegradorTerceiroDocFiscal.Enums;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The service-invoice provider's client against a small HTTP server on 127.0.0.1: the setting
    /// UrlApiTecnoSpeedTeste points it there, in an application domain of its own (a domain reads
    /// its configuration once).
    /// </summary>
    public class ServicoTecnoSpeedTestes
    {
        /// <summary>
        /// Marshalled by reference, so the instance made in the configured domain is called through
        /// a proxy and only strings come back. Emitir and Consultar join Sucesso and Dados with a
        /// space, for example "True {\"id\":\"S1\"}".
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public string Emitir()
            {
                // The Teste environment makes the client read UrlApiTecnoSpeedTeste, which is the
                // setting the first two tests aim at the local server.
                var retorno = new ServicoTecnoSpeedRequisicoes(AmbienteEnum.Teste).Emitir(new ServicoDTo());
                return retorno.Sucesso + " " + retorno.Dados;
            }

            public string Consultar(string idServico)
            {
                var retorno = new ServicoTecnoSpeedRequisicoes(AmbienteEnum.Teste).Consultar(idServico);
                return retorno.Sucesso + " " + retorno.Dados;
            }

            public string EmitirEmProducao()
            {
                // GetUninitializedObject skips the constructor, so _ambiente, set by reflection on
                // the next line, is the only field given a value before
                // CriarTecnoSpeedServicoRequisicoes builds the client.
                var tecnoSpeed = (TecnoSpeedServico)FormatterServices.GetUninitializedObject(typeof(TecnoSpeedServico));
                typeof(TecnoSpeedServico).GetField("_ambiente", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tecnoSpeed, AmbienteEnum.Producao);
                return tecnoSpeed.CriarTecnoSpeedServicoRequisicoes().Emitir(new ServicoDTo()).Sucesso.ToString();
            }
        }

        [Fact]
        public void Emitir_EnviaOServicoAoProvedorDeTesteEDevolveASuaResposta()
        {
            var pedidos = new List<string>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiTecnoSpeedTeste", $"http://127.0.0.1:{porta}/api"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath + " " + pedido.Headers["x-api-key"]);
                    return Tuple.Create(200, "{\"id\":\"S1\"}");
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);
                    var retorno = executor.Emitir();

                    // The /api base comes from the setting, the client adds /nfse/servico, and the
                    // expected array shows exactly one POST.
                    Assert.Equal(new[] { "POST /api/nfse/servico <TECNOSPEED_TOKEN>" }, pedidos);
                    Assert.Equal("True {\"id\":\"S1\"}", retorno);
                });
        }

        [Fact]
        public void Consultar_PedeOServicoAoProvedorSemAlterarNada()
        {
            var pedidos = new List<string>();
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiTecnoSpeedTeste", $"http://127.0.0.1:{porta}/api"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath);
                    return Tuple.Create(200, "{\"id\":\"S1\",\"situacao\":\"CONCLUIDO\"}");
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);
                    var retorno = executor.Consultar("S1");

                    // One GET with the id appended to the path, and no other request, is what "sem
                    // alterar nada" is checked by.
                    Assert.Equal(new[] { "GET /api/nfse/servico/S1" }, pedidos);
                    Assert.Equal("True {\"id\":\"S1\",\"situacao\":\"CONCLUIDO\"}", retorno);
                });
        }

        [Fact]
        public void EmpresaEmProducaoEmiteOServicoNoProvedorDeProducao()
        {
            var pedidos = new List<string>();
            // Only the production setting points at the local server here, so any request arriving
            // shows that the production environment chose UrlApiTecnoSpeedProducao.
            ServidorHttpTeste.Executar(porta => ServidorHttpTeste.Configuracao("UrlApiTecnoSpeedProducao", $"http://127.0.0.1:{porta}/api"),
                (pedido, corpo) =>
                {
                    pedidos.Add(pedido.HttpMethod + " " + pedido.Url.AbsolutePath);
                    return Tuple.Create(200, "{\"id\":\"S1\"}");
                },
                dominio =>
                {
                    var executor = (Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

                    Assert.Equal("True", executor.EmitirEmProducao());
                    Assert.Equal(new[] { "POST /api/nfse/servico" }, pedidos);
                });
        }
    }
}
