/*
 * Holds two independent on/off settings, both false until set.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class ConfiguracoesCotacaoMoeda
    {
        public bool AtualizarMoedaAutomaticamente { get; set; }

        public bool AtualizarContratosAutomaticamente { get; set; }
    }
}
