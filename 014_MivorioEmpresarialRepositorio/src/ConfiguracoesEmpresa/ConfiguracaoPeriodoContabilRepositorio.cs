/*
 * Reads accounting-period configuration through the injected IRepositorioBase, either by a single
 * code or by company and branch. The company and branch filters are passed as condition text
 * rather than full SQL. The closed-period variant adds a flag to that condition and returns every
 * matching row instead of one.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa
{
    public class ConfiguracaoPeriodoContabilRepositorio
    {
        private IRepositorioBase _repositorio;

        public ConfiguracaoPeriodoContabilRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorio = repositorioBase;
        }

        public ConfiguracaoPeriodoContabil ObterConfiguracaoPeriodoContabil(int codigo)
        {
            return _repositorio.BuscarPorQueryGerador<ConfiguracaoPeriodoContabil>(codigo);
        }

        /// <summary>
        /// Both codes are formatted into the condition, so company 3 and branch 7 give "CD_EMPRESA
        /// = 3 AND CD_FILIAL = 7".
        /// </summary>
        public ConfiguracaoPeriodoContabil ObterConfiguracaoPeriodoContabil(int codigoEmpresa, int codigoFilial)
        {
            return _repositorio.BuscarPorQueryGerador<ConfiguracaoPeriodoContabil>(string.Format("CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Same company and branch condition plus X_PERIODO_FECHADO = 1, so only configurations
        /// flagged as closed come back, possibly several.
        /// </summary>
        public IEnumerable<ConfiguracaoPeriodoContabil> ObterConfiguracoesPeriodoContabilPeriodoFechado(int codigoEmpresa, int codigoFilial)
        {
            return _repositorio.BuscarTodosPorQueryGerador<ConfiguracaoPeriodoContabil>(string.Format("CD_EMPRESA = {0} AND CD_FILIAL = {1} AND X_PERIODO_FECHADO = 1", codigoEmpresa, codigoFilial));
        }
    }
}
