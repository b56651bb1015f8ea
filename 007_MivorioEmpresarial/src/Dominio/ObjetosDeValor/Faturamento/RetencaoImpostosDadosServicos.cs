/*
 * Per-service flags for Pis, Cofins, Csll, Inss and Irrf retention; each defaults to false when
 * unset.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class RetencaoImpostosDadosServicos
    {
        public bool RetemCofins { get; set; }

        public bool RetemCsll { get; set; }

        public bool RetemInss { get; set; }

        public bool RetemIrrf { get; set; }

        public bool RetemPis { get; set; }
    }
}
