/*
 * Decimal counterpart of RegrasImpostoServico with the same cdItem and fourteen matching names, so
 * valorPisRetido pairs with dsRegraValorPisRetido; members read 0 when unset.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.RegrasImpostoServico
{
    public class RegrasImpostoServicoValor
    {
        public int cdItem { get; set; }
        public decimal valorBaseCsll { get; set; }
        public decimal valorBaseInss { get; set; }
        public decimal valorBaseIrrf { get; set; }
        public decimal valorBaseIss { get; set; }
        public decimal valorCofinsRetido { get; set; }
        public decimal valorCsll { get; set; }
        public decimal valorCsllRetido { get; set; }
        public decimal valorInss { get; set; }
        public decimal valorInssRetido { get; set; }
        public decimal valorIrrf { get; set; }
        public decimal valorIrrfRetido { get; set; }
        public decimal valorIss { get; set; }
        public decimal valorIssRetido { get; set; }
        public decimal valorPisRetido { get; set; }
    }
}
