using System;
using System.IO;
using System.Xml.Linq;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Npgsql;

namespace Mivorio.Empresarial.Tests
{
    /// <summary>
    /// The PostgreSQL server that .ci/postgres starts on this machine stands in for SQL Server.
    /// MIVORIO_PG overrides the connection string.
    /// </summary>
    public static class BancoTeste
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("MIVORIO_PG")
            ?? "Host=127.0.0.1;Port=5432;Username=mivorio;Password=mivorio;Database=mivorio";

        /// <summary>
        /// An application domain whose configuration file (<c>arquivo</c>, to delete after unloading)
        /// gives the code's "Empresarial" connection string, password ciphered as installations keep
        /// it, to this database through Npgsql.
        /// </summary>
        internal static AppDomain DominioEmpresarial(string nome, out string arquivo)
        {
            var banco = new NpgsqlConnectionStringBuilder(ConnectionString);
            var configuracao = XDocument.Load(typeof(BancoTeste).Assembly.Location + ".config");
            configuracao.Root.Add(
                new XElement("connectionStrings", new XElement("add", new XAttribute("name", "Empresarial"),
                    new XAttribute("providerName", "Npgsql"), new XAttribute("connectionString",
                    $"Host={banco.Host};Port={banco.Port};Username={banco.Username};Password={new CriptografiaServico().Cifra(banco.Password)};Database={banco.Database}"))),
                new XElement("system.data", new XElement("DbProviderFactories", new XElement("add", new XAttribute("name", "Npgsql"),
                    new XAttribute("invariant", "Npgsql"), new XAttribute("description", "Npgsql"),
                    new XAttribute("type", typeof(NpgsqlFactory).AssemblyQualifiedName)))));
            arquivo = Path.GetTempFileName();
            configuracao.Save(arquivo);
            return AppDomain.CreateDomain(nome, null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = arquivo });
        }
    }
}
