/*
 * Public decimal fields in base and amount pairs for six withheld taxes (IRRF, INSS, ISS, PIS,
 * COFINS, CSLL); fields left unset default to zero, and the class holds no logic.
 */
namespace Mivorio.Empresarial.IntegracaoTributario.Entidades
{
    public class ImpostosIntegracaoRetidos
    {
        public decimal ValorBaseIrrf;
        public decimal ValorIrrf;

        public decimal ValorBaseInss;
        public decimal ValorInss;

        public decimal ValorBaseIss;
        public decimal ValorIss;

        public decimal ValorBasePis;
        public decimal ValorPis;

        public decimal ValorBaseCofins;
        public decimal ValorCofins;

        public decimal ValorBaseCsll;
        public decimal ValorCsll;
    }  
}
