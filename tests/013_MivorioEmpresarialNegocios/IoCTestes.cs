/*
 * Checks the Ninject kernel after IoC.IniciarInstanciasPadroes in three ways: a few specific
 * bindings, that every IAutoInjecao interface in two assemblies resolves, and that a service from
 * the kernel writes and reads through the database. The constructor runs before each test,
 * registering the defaults and injecting a PostgreSQL repository. The collection defined at the
 * end disables parallelization, so these tests do not run alongside others that change the same
 * static state.
 */
using System;
using System.Linq;
using System.Reflection;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using Ninject;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// What the parts take from IoC.Kernel after IniciarInstanciasPadroes; BancoContexto comes from
    /// the connection the login injected into RepositorioBaseEmpresarial, which other test classes
    /// also set, so this one runs apart from them.
    /// </summary>
    [Collection(nameof(IoCTestes))]
    public class IoCTestes
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this setup repeats every time. The
        /// injected repository supplies the connection string the kernel's BancoContexto is built
        /// from.
        /// </summary>
        public IoCTestes()
        {
            IoC.IniciarInstanciasPadroes();
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            RepositorioBaseEmpresarial.InjetarInstancia(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL));
        }

        [Fact]
        public void KernelEntregaOQueIniciarInstanciasPadroesLiga()
        {
            Assert.IsType<LeitorXml>(IoC.Kernel.Get<LeitorXml>());
            Assert.IsType<LeitorArquivoTexto>(IoC.Kernel.Get<ILeitorArquivo>());
            Assert.IsType<TratadorErroTributarioServico>(IoC.Kernel.Get<ITratadorErroTributarioServico>());
            Assert.IsType<Mivorio.Empresarial.Repositorio.MaterialClassificacaoTributariaIbsCbsRepositorio>(IoC.Kernel.Get<IMaterialClassificacaoTributariaIbsCbsRepositorio>());

            // Two requests must give two different contexts, so BancoContexto is not bound as one
            // shared instance. Both are disposed at the end of the block.
            using (var contexto = IoC.Kernel.Get<BancoContexto>())
            using (var outro = IoC.Kernel.Get<BancoContexto>())
            {
                Assert.NotSame(contexto, outro);
                Assert.Equal(BancoTeste.ConnectionString, contexto.ObterStringConexao());
            }
        }

        [Fact]
        public void KernelEntregaCadaServicoIAutoInjecaoDasPartes013E014()
        {
            // Collects interfaces that derive from IAutoInjecao, excluding IAutoInjecao itself,
            // from the assembly holding IoC and the one holding the repositories.
            var interfaces = new[] { typeof(IoC).Assembly, typeof(Mivorio.Empresarial.Repositorio.NovoMaterialRepositorio).Assembly }
                .SelectMany(x => x.GetTypes())
                .Where(x => x.IsInterface && x != typeof(IAutoInjecao) && typeof(IAutoInjecao).IsAssignableFrom(x)).ToList();
            // The generic Get is closed over each interface through reflection, since the types
            // are only found at run time.
            var get = typeof(IKernel).GetMethod(nameof(IKernel.Get));

            var falhas = interfaces.Select(x =>
            {
                try
                {
                    // A null result, or an exception raised during resolution, becomes one line
                    // naming the interface. Reflection wraps that exception, so the inner message
                    // is the one reported.
                    return get.MakeGenericMethod(x).Invoke(IoC.Kernel, null) == null ? x.Name + ": null" : null;
                }
                catch (TargetInvocationException erro)
                {
                    return x.Name + ": " + erro.InnerException.Message;
                }
            }).Where(x => x != null).ToList();

            // NotEmpty stops the test from passing when the search finds no interfaces. Any
            // failures are listed in the assertion message, one per line.
            Assert.NotEmpty(interfaces);
            Assert.False(falhas.Any(), string.Join(Environment.NewLine, falhas));
        }

        [Fact]
        public void ServicoDoKernelGravaAClassificacaoIbsCbsDoMaterial()
        {
            // Seeds material 40 and one classification. The DTO below refers to that
            // classification by id 1.
            BancoTeste.RecriarTabela(new Material { Codigo = 40, Descricao = "Adubo", CodigoNcm = "31052000" });
            BancoTeste.RecriarTabela(new ClassificacaoTributariaCstIbCb { CodigoClassificacaoTributaria = "000001", CodigoCstIbsCbs = "000" });
            BancoTeste.RecriarTabela<MaterialClassificacaoTributariaIbsCbs>();
            var servico = IoC.Kernel.Get<IMaterialClassificacaoTributariaIbsCbsServico>();

            var gravado = servico.Gravar(new MaterialClassificacaoTributariaIbsCbsDto { IdMaterial = 40, IdClassificacaoTributariaIbsCbs = 1, IsPadrao = true, IsCalcularCbs = true });
            // A second service instance from the kernel reads back what the first one wrote.
            var lidos = IoC.Kernel.Get<IMaterialClassificacaoTributariaIbsCbsServico>().ObterRegistrosPorIdMaterial(40).Dados;

            Assert.True(gravado.IsSucesso, string.Join("; ", gravado.Erros.Select(x => x.MensagemErro)));
            var lido = Assert.Single(lidos);
            Assert.Equal(gravado.Dados, lido.Id);
            // The row read back carries the classification code and the material description.
            // IsCalcularIbsEstadual was not set in the DTO and comes back false.
            Assert.Equal(("000001", "Adubo", true, true, false), (lido.CodigoClassificacaoTributariaIbsCbs, lido.DescricaoMaterial, lido.IsPadrao, lido.IsCalcularCbs, lido.IsCalcularIbsEstadual));
        }
    }

    [CollectionDefinition(nameof(IoCTestes), DisableParallelization = true)]
    public class IoCTestesColecao
    {
    }
}
