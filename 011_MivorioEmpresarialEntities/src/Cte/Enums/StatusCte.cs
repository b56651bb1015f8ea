/*
 * Transport document state: pending (1) or issued (2).
 */
namespace Mivorio.Empresarial.Entities.Cte.Enums
{
    public enum StatusCte
    {
        Pendente = 1,
        Emitido = 2
    }
}
