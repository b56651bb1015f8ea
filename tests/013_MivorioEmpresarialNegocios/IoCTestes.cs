using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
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
        [Fact]
        public void KernelEntregaOQueIniciarInstanciasPadroesLiga()
        {
            IoC.IniciarInstanciasPadroes();
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            RepositorioBaseEmpresarial.InjetarInstancia(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL));

            Assert.IsType<LeitorXml>(IoC.Kernel.Get<LeitorXml>());
            Assert.IsType<LeitorArquivoTexto>(IoC.Kernel.Get<ILeitorArquivo>());
            Assert.IsType<TratadorErroTributarioServico>(IoC.Kernel.Get<ITratadorErroTributarioServico>());
            Assert.IsType<Mivorio.Empresarial.Repositorio.MaterialClassificacaoTributariaIbsCbsRepositorio>(IoC.Kernel.Get<IMaterialClassificacaoTributariaIbsCbsRepositorio>());

            using (var contexto = IoC.Kernel.Get<BancoContexto>())
            using (var outro = IoC.Kernel.Get<BancoContexto>())
            {
                Assert.NotSame(contexto, outro);
                Assert.Equal(BancoTeste.ConnectionString, contexto.ObterStringConexao());
            }
        }
    }

    [CollectionDefinition(nameof(IoCTestes), DisableParallelization = true)]
    public class IoCTestesColecao
    {
    }
}
