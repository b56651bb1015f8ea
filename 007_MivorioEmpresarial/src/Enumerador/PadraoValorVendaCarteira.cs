/*
 * NaoConfigurado at 0 is the default, and two options follow at 1 and 2.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum PadraoValorVendaCarteira
    {
        NaoConfigurado = 0,
        Valorvenda = 1,
        ValorVendaDois = 2
    }
}
