/*
 * Nenhum at 0 is the default; ValorFixo is 1 and Percentual is 2.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoTaxaOperacao
    {
        Nenhum = 0,
        ValorFixo = 1,
        Percentual = 2
    }
}
