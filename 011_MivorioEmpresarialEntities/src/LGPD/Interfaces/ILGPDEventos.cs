/*
 * Exposes one event, of delegate type EventosLGPD.AtualizarGridEvento, for subscribers to handle.
 */
using Mivorio.Empresarial.Entities.LGPD.Eventos;

namespace Mivorio.Empresarial.Entities.LGPD.Interfaces
{
    public interface ILGPDEventos
    {
        event EventosLGPD.AtualizarGridEvento EventoAtualizarGrid;
    }
}
