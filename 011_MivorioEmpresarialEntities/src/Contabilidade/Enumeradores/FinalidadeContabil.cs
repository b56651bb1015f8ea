/*
 * Side of an accounting entry: credit is 1 and debit is 2.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade.Enumeradores
{
    public enum FinalidadeContabil
    {
        Credito = 1,
        Debito = 2,
    }
}
