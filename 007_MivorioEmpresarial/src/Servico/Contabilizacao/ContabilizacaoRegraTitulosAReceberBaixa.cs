/*
 * Returns the rule with every "@" removed and each comma replaced by a dot.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraTitulosAReceberBaixa : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            return regra.Replace("@", "")
                        .Replace(",", ".");
        }
    }
}
