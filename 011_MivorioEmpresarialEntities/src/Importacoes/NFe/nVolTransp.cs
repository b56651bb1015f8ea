/*
 * Transported volume data: count, net and gross weight, kind and brand, all kept as unparsed
 * strings.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nVolTransp
    {
        public string QtdeVol { get; set; }
        public string PesoLiquido { get; set; }
        public string PesoBruto { get; set; }
        public string Especie { get; set; }
        public string Marca { get; set; }
    }
}
