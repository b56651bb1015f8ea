/*
 * Plain carrier, with no mapping attributes, for a material's quantity to consume converted
 * between units: code and description of the original and converted unit, plus dose, capacity,
 * area and converted-unit figures as decimals. nrDose, nrCapacidade and cdUnidadeMedidaConvertida
 * share their names with columns of ReceituarioGerado.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class QuantidadeConsumoConvertidaSiga
    {
        public int cdMaterial { get; set; }
        public string dsMaterial { get; set; }
        public int cdUnidadeMedida { get; set; }
        public string dsUnidadeMedida { get; set; }
        public int cdUnidadeMedidaConvertida { get; set; }
        public string dsUnidadeMedidaConvertida { get; set; }
        public decimal nrQuantidadeASerConsumida { get; set; }
        public decimal nrDose { get; set; }
        public decimal nrCapacidade { get; set; }
        public decimal nrUnidadeDeMedidaConvertida { get; set; }
        public decimal nrAreaTratar { get; set; }
    }
}
