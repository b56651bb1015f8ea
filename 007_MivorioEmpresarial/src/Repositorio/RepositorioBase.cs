/*
 * Re-exposes the DBO repository base in this namespace, passing both constructors straight through
 * to it.
 */
using Mivorio.Empresarial.DBO.Enumeradoes;

namespace Mivorio.Empresarial.Repositorio
{
    public class RepositorioBase : DBO.RepositorioBase
    {
        public RepositorioBase() : base() { }

        /// <summary>
        /// When tipoBanco is omitted, the base receives TipoBanco.SqlServer.
        /// </summary>
        public RepositorioBase(string connectionString, TipoBanco tipoBanco = TipoBanco.SqlServer) 
            : base(connectionString, tipoBanco) { }
    }
}
