/*
 * Two card kinds; Credito is 0, so an unset value reads as credit.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum TipoCartao
    {
        Credito = 0,
        Debito = 1
    }
}
