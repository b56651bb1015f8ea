/*
 * Adds a CodigoLancamento to the inherited COFINS, CSLL, INSS, PIS and IRRF amounts.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade
{
    public class DadosImpostosAcumulativoLancamento : DadosValoresImpostosAcumulativos
    {
        public int CodigoLancamento { get; set; }
    }
}
