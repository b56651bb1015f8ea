/*
 * Looks up one e-mail configuration record by its numeric code, querying the context passed to the
 * constructor.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;

namespace Mivorio.Empresarial.Repositorio.Administracao.Email
{
    public class BuscaEmailServico
    {
        /// <summary>
        /// Public and readonly, so it is set only in the constructor but callers can still read it.
        /// </summary>
        public readonly BancoContextoBase _contexto;
        public BuscaEmailServico(BancoContextoBase contexto)
        {
            this._contexto = contexto;
        }
        public ConfiguracaoEmail BuscarConfiguracoesEmail(int codigoConfiguracaoEmail)
        {
            // Filters on CodigoConfiguracao and takes the first match; with no match,
            // FirstOrDefault returns the type's default instead of throwing.
            return _contexto.ConfiguracoesEmails.Where(configuracao => configuracao.CodigoConfiguracao == codigoConfiguracaoEmail).FirstOrDefault();
        }
    }
}
