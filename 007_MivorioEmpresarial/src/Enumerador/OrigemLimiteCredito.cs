/*
 * ContasReceber and TitulosAReceber share 2, and ContasReceberBaixa and BaixaTitulosAReceber share
 * 3, so the names in each pair cannot be told apart once stored.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemLimiteCredito
    {
        ContasReceberNotaFaturamento = 1,
        ContasReceber = 2,
        TitulosAReceber = 2,
        ContasReceberBaixa = 3,
        BaixaTitulosAReceber = 3,
        ChequesRecebidos = 4,
        ContasReceberPdv = 5,
        ChequesBaixa = 6
    }
}
