/*
 * Looks up the SPED configuration for one company branch by company and branch codes through
 * IRepositorioBase. The alias separates the entity type from this class, which has the same name.
 */
using Mivorio.Empresarial.DBO;
using ConfiguracaoEmpresaSpedEntidade = Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Sped.ConfiguracaoEmpresaSped;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa.Sped
{
    public class ConfiguracaoEmpresaSped
    {
        private readonly IRepositorioBase _respositorioBase;

        public ConfiguracaoEmpresaSped(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public ConfiguracaoEmpresaSpedEntidade ObterConfiguracaoEmpresaSped(int codigoEmpresa, int codigoFilial)
        {
            // Both codes go into one condition. For example, company 1 and branch 3 give
            // CD_EMPRESA = 1 AND CD_FILIAL = 3.
            return _respositorioBase.BuscarPorQueryGerador<ConfiguracaoEmpresaSpedEntidade>(
                $"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }
    }
}
