using LinqToDB.Configuration;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using Ninject;

namespace Mivorio.Empresarial.Negocios
{
    /// <summary>
    /// The Ninject kernel every part takes its services from. IniciarInstanciasPadroes runs once at
    /// the program's start, before the login.
    /// </summary>
    public static class IoC
    {
        public static IKernel Kernel { get; } = new StandardKernel();

        public static void IniciarInstanciasPadroes()
        {
            // Each Get gives a new context on the program's database: the connection chosen at the
            // login (RepositorioBaseEmpresarial.InjetarInstancia) or, before it, the "Empresarial"
            // connection string of the configuration file.
            Kernel.Bind<BancoContexto>().ToMethod(x => new BancoContexto(new LinqToDbConnectionOptionsBuilder()
                .UseSqlServer(RepositorioBaseEmpresarial.ObterInstancia.ObterConnectionString())
                .Build()));

            Kernel.Bind<LeitorXml>().ToSelf();
            Kernel.Bind<ILeitorArquivo>().To<LeitorArquivoTexto>();
            Kernel.Bind<IMaterialClassificacaoTributariaIbsCbsRepositorio>().To<MaterialClassificacaoTributariaIbsCbsRepositorio>();
            Kernel.Bind<ITratadorErroTributarioServico>().To<TratadorErroTributarioServico>();
        }
    }
}
