/*
 * Pairs two optional outgoing CME codes, each with its description, with a subgroup code; it has
 * no logic.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class MaterialCmeSaida
    {
        public int? CodigoCmeDuf { get; set; }
        public string DescricaoCmeDuf { get; set; }

        public int? CodigoCmeFuf { get; set; }
        public string DescricaoCmeFuf { get; set; }

        public int CodigoSubgrupo { get; set; }
    }
}
