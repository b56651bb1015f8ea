/*
 * Removes every "@" from a rule expression and turns commas into dots, renaming nothing else.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraTitulosAPagarBaixa : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            return regra.Replace("@", "")
                        .Replace(",", ".");
        }
    }
}
