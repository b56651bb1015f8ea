/*
 * Clearing-house codes for a transfer: TED is 18, DOC 700 and PIX 9.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.Enum
{
    public enum TipoCamaraCentralizadora
    {
        Ted = 18,
        DOC = 700,
        PIX = 9
    }
}
