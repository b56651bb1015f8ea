using Mivorio.Empresarial.Repositorio;
using System;

namespace Mivorio.Empresarial.Servico
{
    /// <summary>
    /// Data e hora do servidor de banco de dados.
    /// </summary>
    public static class Data
    {
        public static DateTime ObterDataHoraServidor()
        {
            using (var repositorio = new RepositorioBase())
            {
                return repositorio.BuscarPorQuery<DateTime>("SELECT CURRENT_TIMESTAMP");
            }
        }
    }
}
