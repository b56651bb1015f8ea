/*
 * Grain operation kind: none, deposit or return, stored as 0, 1 and 2.
 */
namespace Mivorio.Empresarial.Entities.Cereais.Enumeradores
{
    public enum TipoOperacao
    {
        Nenhum = 0,
        Deposito = 1,
        Devolucao = 2,
    }
}
