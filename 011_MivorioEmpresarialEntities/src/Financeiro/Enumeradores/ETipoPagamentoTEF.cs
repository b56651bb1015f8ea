/*
 * Payment kinds 0 to 4, with the same names and values as the first five TipoPagamento members.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum ETipoPagamentoTEF
    {
        AVista = 0,
        APrazo = 1,
        Outros = 2,
        Cartao = 3,
        Todos = 4
    }
}
