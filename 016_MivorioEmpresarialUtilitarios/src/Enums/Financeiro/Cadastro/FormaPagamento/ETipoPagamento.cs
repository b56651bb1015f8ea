/*
 * Payment kind, numbered from zero: upfront, deferred, or other.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Financeiro.Cadastro.FormaPagamento
{
    public enum ETipoPagamento
    {
        AVista = 0,
        APrazo = 1,
        Outros = 2
    }
}
