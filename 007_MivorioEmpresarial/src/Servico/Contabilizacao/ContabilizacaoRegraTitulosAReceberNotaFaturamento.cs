/*
 * Strips every "@" from the rule expression and changes commas to dots, leaving names otherwise
 * unchanged.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraTitulosAReceberNotaFaturamento : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            return regra.Replace("@", "")
                        .Replace(",", ".");
        }
    }
}
