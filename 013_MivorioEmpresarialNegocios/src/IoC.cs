using System;
using System.Linq;
using System.Reflection;
using AutoMapper;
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
            // The services and repositories marked IAutoInjecao, in this part and the parts it
            // references (the screens' parts above it hold none), each by every interface it implements.
            var assemblies = typeof(IoC).Assembly.GetReferencedAssemblies().Where(x => x.Name.StartsWith("Mivorio")).Select(Assembly.Load)
                .Concat(new[] { typeof(IoC).Assembly });

            foreach (var tipo in assemblies.SelectMany(x => x.GetTypes()).Where(x => x.IsClass && !x.IsAbstract && typeof(IAutoInjecao).IsAssignableFrom(x)))
                foreach (var interfaceServico in tipo.GetInterfaces().Where(x => x != typeof(IAutoInjecao)))
                    Kernel.Bind(interfaceServico).To(tipo);

            // One mapper for all, from the Profile classes of this part.
            var mapper = new MapperConfiguration(x => x.AddProfiles(typeof(IoC).Assembly)).CreateMapper();
            Kernel.Bind<IMapper>().ToMethod(x => mapper);

            // Each Get gives a new context on the program's database: the connection chosen at the
            // login (RepositorioBaseEmpresarial.InjetarInstancia) or, before it, the "Empresarial"
            // connection string of the configuration file.
            Kernel.Bind<BancoContexto>().ToMethod(x => new BancoContexto(new LinqToDbConnectionOptionsBuilder()
                .UseSqlServer(RepositorioBaseEmpresarial.ObterInstancia.ObterConnectionString())
                .Build()));
            Kernel.Bind<IBancoContexto>().ToMethod(x => Kernel.Get<BancoContexto>());

            Kernel.Bind<LeitorXml>().ToSelf();
            Kernel.Bind<ILeitorArquivo>().To<LeitorArquivoTexto>();
            Kernel.Bind<ITratadorErroTributarioServico>().To<TratadorErroTributarioServico>();
        }
    }
}
