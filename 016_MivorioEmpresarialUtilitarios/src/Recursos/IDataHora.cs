/*
 * Supplies the current date and time through an interface, so callers can swap the clock.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    public interface IDataHora
    {
        DateTime RetornarDataAtual();
    }
}
