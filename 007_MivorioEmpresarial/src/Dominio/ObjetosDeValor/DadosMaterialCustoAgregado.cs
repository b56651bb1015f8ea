/*
 * Cost line for a technical-sheet material, holding a cost code, a value and a percentage.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class DadosMaterialCustoAgregado
    {
        public string CodigoMaterialFichaTecnica { get; set; }
        public string CodigoCusto { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal PercentualCusto { get; set; }
    }
}
