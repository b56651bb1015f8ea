/*
 * Declares six mappers for the timesheet entities, each on EntidadeBaseMapper with an empty
 * constructor, so none adds mapping rules of its own.
 */
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet.Mapper
{
    /// <summary>
    /// This class shares the entity's simple name, so the type argument uses the global-qualified
    /// name; plain RelTimeSheet here would resolve to this mapper class itself.
    /// </summary>
    public class RelTimeSheet : EntidadeBaseMapper<global::Mivorio.Empresarial.Dominio.Entidades.TimeSheet.RelTimeSheet>
    {
        #region CONSTRUTOR
        public RelTimeSheet() { }
        #endregion
    }

    public class ContratoDetalhamentoHorasMapper : EntidadeBaseMapper<ContratoDetalhamentoHoras>
    {
        #region CONSTRUTOR
        public ContratoDetalhamentoHorasMapper() { }
        #endregion
    }

    public class FechamentoPeriodoMapper : EntidadeBaseMapper<FechamentoPeriodo>
    {
        #region CONSTRUTOR
        public FechamentoPeriodoMapper() { }
        #endregion
    }

    public class HistoricoMapper : EntidadeBaseMapper<Historico>
    {
        #region CONSTRUTOR
        public HistoricoMapper() { }
        #endregion
    }

    public class HorasContratoMapper : EntidadeBaseMapper<HorasContrato>
    {
        #region CONSTRUTOR
        public HorasContratoMapper() { }
        #endregion
    }

    public class TimeSheetMapper : EntidadeBaseMapper<TimeSheet>
    {
        #region CONSTRUTOR
        public TimeSheetMapper() { }
        #endregion
    }
}
