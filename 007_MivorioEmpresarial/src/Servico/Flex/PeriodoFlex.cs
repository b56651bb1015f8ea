/*
 * Finds the branch's flex record, then loads its periods with no closing date that began by the
 * server's current time, and returns the one that started last, or null.
 */
using Mivorio.Empresarial.Repositorio;
using System.Linq;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Período de saldos aberto (sem DT_FECHAMENTO) do flex da filial: o último que já começou.
    /// </summary>
    public class PeriodoFlex
    {
        private readonly int _codigoFilial;

        public PeriodoFlex(int codigoFilial)
        {
            _codigoFilial = codigoFilial;
        }

        public Dominio.Entidades.Flex.PeriodoFlex ObterPeriodoAberto()
        {
            var filialFlex = new FilialFlex(_codigoFilial).ObterFilialFlex();
            // A branch without a flex record has no periods, so callers get null before any period
            // query runs.
            if (filialFlex is null)
            {
                return null;
            }

            // Server time, not the local clock, decides which periods have already begun.
            var agora = Data.ObterDataHoraServidor();
            using (var repositorio = new RepositorioBase())
            {
                // Sorting happens in memory after every matching row is loaded, and FirstOrDefault
                // yields null when none match.
                return repositorio.BuscarTodosPorQuery<Dominio.Entidades.Flex.PeriodoFlex>(
                        "SELECT * FROM TBL_FLEX_PERIODOS WHERE CD_FILIAL_FLEX = @CodigoFilialFlex AND DT_FECHAMENTO IS NULL AND DT_INICIO <= @Agora",
                        new { filialFlex.CodigoFilialFlex, Agora = agora })
                    .OrderByDescending(periodo => periodo.DtInicio)
                    .FirstOrDefault();
            }
        }
    }
}
