/*
 * Holds decimal COFINS, CSLL, INSS, PIS and IRRF amounts plus a ValorSomatorio that is set
 * separately and not computed from them here.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade
{
    public class DadosValoresImpostosAcumulativos
    {  
        public decimal ValorCofins { get; set; }

        public decimal ValorCsll { get; set; }

        public decimal ValorInss { get; set; }

        public decimal ValorPis { get; set; }

        public decimal ValorIrrf { get; set; }

        public decimal ValorSomatorio { get; set; }
    }
}
