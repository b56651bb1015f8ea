/*
 * Holds pending production-order stock, current material stock and a permitted flag; no logic.
 */
namespace Mivorio.Empresarial.Negocios.Estoque.Industria
{
    public class OrdemProducaoPendente
    {
        public decimal EstoqueOrdemProducaoPendente { get; set; }
        public decimal EstoqueAtualMaterial { get; set; }
        public bool EstoquePermitido { get; set; }
    }
}
