/*
 * Per-item rule strings keyed by cdItem, one for each of fourteen outcomes: the bases for Csll,
 * Inss, Irrf and Iss, and the plain and retained values. Each dsRegraBaseX pairs by name with
 * valorBaseX and each dsRegraValorX with valorX in RegrasImpostoServicoValor; the rule text format
 * is not defined here.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.RegrasImpostoServico
{
    public sealed class RegrasImpostoServico
    {
        public int cdItem { get; set; }
        public string dsRegraBaseCsll { get; set; }
        public string dsRegraBaseInss { get; set; }
        public string dsRegraBaseIrrf { get; set; }
        public string dsRegraBaseIss { get; set; }
        public string dsRegraValorCofinsRetido { get; set; }
        public string dsRegraValorCsll { get; set; }
        public string dsRegraValorCsllRetido { get; set; }
        public string dsRegraValorInss { get; set; }
        public string dsRegraValorInssRetido { get; set; }
        public string dsRegraValorIrrf { get; set; }
        public string dsRegraValorIrrfRetido { get; set; }
        public string dsRegraValorIss { get; set; }
        public string dsRegraValorIssRetido { get; set; }
        public string dsRegraValorPisRetido { get; set; }
    }
}
