using System;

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
    }
}
