
/*
 * Holds a billing quantity for one CME, material and branch, with an optional lot and warehouse
 * that stay null when unset.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosItensFaturamentoAgrupado
    {
        public int Quantidade { get; set; }
        public int CodigoCme { get; set; }
        public int CodigoMaterial { get; set; }
        public int? CodigoLote { get; set; }
        public int? CodigoAlmoxarifado { get; set; }
        public int CodigoFilial { get; set; }
    }
}
