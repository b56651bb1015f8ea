/*
 * Order status, from pending (1) through waiting, quoted, partial and cancelled to finished (6),
 * plus test (7).
 */
namespace Mivorio.Empresarial.Entities
{
    public enum StatusPedido
    {
        Pendente = 1,
        Espera = 2,
        GeradoOrcamento = 3,
        Parcial = 4,
        Cancelado = 5,
        Finalizado = 6,
        Teste = 7,
    }
}
