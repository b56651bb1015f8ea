/*
 * Holds two boolean options, Permitir and SalvarSenha, both false by default.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class OutrasConfiguracoes
    {
        public bool Permitir { get; set; }
        public bool SalvarSenha { get; set; }
    }
}
