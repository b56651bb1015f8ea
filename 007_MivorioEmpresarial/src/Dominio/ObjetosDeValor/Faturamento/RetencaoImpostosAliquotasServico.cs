/*
 * Holds one decimal rate each for Pis, Cofins, Csll, Inss and Irrf, the five taxes the Retencao
 * types share.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class RetencaoImpostosAliquotasServico
    {
        public decimal Pis { get; set; }

        public decimal Cofins { get; set; }

        public decimal Csll { get; set; }

        public decimal Inss { get; set; }

        public decimal Irrf { get; set; }
    }
}
