/*
 * Groups five plain holders of withholding-tax data with no behaviour and no shared base type.
 * Four carry decimal amounts named after Pis, Cofins, Csll, Irrf and Inss, singly or combined, and
 * one carries two bool flags. Combined values such as SomatorioPisCofinsCsll and PisCofinsCsll are
 * stored on their own and are not computed from the single-tax values here.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class RetencaoImpostosValoresAcumulados
    {
        public decimal Pis { get; set; }
        public decimal Cofins { get; set; }
        public decimal Csll { get; set; }
        public decimal Irrf { get; set; }
        public decimal Inss { get; set; }
        public decimal SomatorioPisCofinsCsll { get; set; }
    }

    public class RetencaoImpostosValoresServico
    {
        public decimal Pis { get; set; }
        public decimal Cofins { get; set; }
        public decimal Csll { get; set; }
        public decimal Irrf { get; set; }
        public decimal Inss { get; set; }
        public decimal PisRetido { get; set; }
        public decimal CofinsRetido { get; set; }
    }

    public class RetencaoImpostosValoresMinimosRetencao
    {
        public decimal Inss { get; set; }
        public decimal Irrf { get; set; }
        public decimal PisCofinsCsll { get; set; }
    }

    public class RetencaoImpostosServicos
    {
        public decimal CodigoServico { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal CofinsRetido { get; set; }
        public decimal CsllRetido { get; set; }
        public decimal InssRetido { get; set; }
        public decimal IrrfRetido { get; set; }
        public decimal PisRetido { get; set; }
    }

    public class RetencaoImpostosRegraCumulativa
    {
        /// <summary>
        /// Two independent flags: Pis, Cofins, Csll and Inss share one, while Irrf has its own.
        /// </summary>
        public bool AcumulaPisCofinsCsllInss { get; set; }
        public bool AcumulaIrrf { get; set; }
    }
}
