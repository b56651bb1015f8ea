/*
 * Plain holder pairing a Carteira with an ILancamento; it has no mapping attributes.
 */
using Mivorio.Empresarial.Entities.Financeiro;

namespace Mivorio.Empresarial.Entities.Faturamento.Parametros
{
    public class RetornoValidacaoCarteira
    {
        public Carteira Carteira { get; set; }
        public ILancamento Lancamento { get; set; }
    }
}
