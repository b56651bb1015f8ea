/*
 * Storage type with the single-letter members I, A and T, plus NULL as 4.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum
{
    public enum TipoArmazenamento
    {
        I = 1,
        A = 2,
        T = 3,
        NULL = 4
    }
}
