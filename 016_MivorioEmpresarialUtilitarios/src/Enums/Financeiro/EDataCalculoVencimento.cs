/*
 * Chooses whether due dates are counted from the invoice's issue date or its due date.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Financeiro
{
    public enum EDataCalculoVencimento
    {
        DataEmissaoNF = 0,
        DataVencimentoNF = 1
    }
}
