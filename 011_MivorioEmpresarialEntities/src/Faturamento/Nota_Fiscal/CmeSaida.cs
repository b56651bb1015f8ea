/*
 * Groups an outgoing CME code, which may be null, with its description and its ICMS, substitute
 * ICMS, margin ICMS, PIS, COFINS, IPI and FunRural rates, with no mapping or logic.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class CmeSaida
    {
        public int? CodigoCmeSaida { get; set; }

        public string DescricaoCmeSaida { get; set; }

        public decimal AliquotaIcms { get; set; }

        public decimal AliquotaIcmsSubstituto { get; set; }

        public decimal AliquotaIcmsMargemLucro { get; set; }

        public decimal AliquotaPis { get; set; }

        public decimal AliquotaConfins { get; set; }

        public decimal AliquotaIpi { get; set; }

        public decimal AliquotaFunRural { get; set; }
    }
}
