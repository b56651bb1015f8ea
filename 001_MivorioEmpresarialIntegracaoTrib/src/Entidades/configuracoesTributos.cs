/*
 * Nullable int codes, three per tax group (entity, payment form and carteira), for federal, state,
 * municipal, sindical, GPS, FGTS and payroll taxes. As public fields with no logic, each one
 * starts null until it is assigned.
 */
namespace Mivorio.Empresarial.IntegracaoTributario.Entidades
{
    public class ConfiguracoesTributos
    {
        /// <summary>
        /// Null means no code has been set, so callers must check HasValue before using any of the
        /// twenty-one fields.
        /// </summary>
        public int? CodigoEntidadeTributoFederal;
        public int? CodigoFormaPagamentoTributoFederal;
        public int? CodigoCarteiraTributoFederal;

        public int? CodigoEntidadeTributoEstadual;
        public int? CodigoFormaPagamentoTributoEstadual;
        public int? CodigoCarteiraTributoEstadual;

        public int? CodigoEntidadeTributoMunicipal;
        public int? CodigoFormaPagamentoTributoMunicipal;
        public int? CodigoCarteiraTributoMunicipal;

        public int? CodigoEntidadeTributoSindical;
        public int? CodigoFormaPagamentoTributoSindical;
        public int? CodigoCarteiraTributoSindical;

        public int? CodigoEntidadeTributoGPS;
        public int? CodigoFormaPagamentoTributoGPS;
        public int? CodigoCarteiraTributoGPS;

        public int? CodigoEntidadeTributoFGTS;
        public int? CodigoFormaPagamentoTributoFGTS;
        public int? CodigoCarteiraTributoFGTS;

        public int? CodigoEntidadeTributoFolha;
        public int? CodigoFormaPagamentoTributoFolha;
        public int? CodigoCarteiraTributoFolha;
    }
}
