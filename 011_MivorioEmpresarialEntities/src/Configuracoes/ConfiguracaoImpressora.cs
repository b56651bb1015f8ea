/*
 * Carries one integer code and no other printer settings.
 */
namespace Mivorio.Empresarial.Entities.Configuracoes
{
    public class ConfiguracaoImpressora
    {
        public int Codigo { get; set; }

    }
}
