/*
 * Holds one delegate type, which takes a single cnpj string and returns nothing.
 */
namespace Mivorio.Empresarial.Entities.LGPD.Eventos
{
    public class EventosLGPD
    {
        public delegate void AtualizarGridEvento(string cnpj);
    }
}
