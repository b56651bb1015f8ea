/*
 * Fetches a company's Imposto configuration from the shared RepositorioBaseEmpresarial instance,
 * combining GeradorSql's generated select for Imposto with a CD_EMPRESA filter.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.ImpostosRepositorio
{
    public class ImpostoRepositorio
    {
        private IRepositorioBase _repositoriBase;

        public ImpostoRepositorio()
        {
            _repositoriBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public Imposto ObterConfiguacoesImpostoEmpresa(int codigoEmpresa)
        {
            return _repositoriBase.BuscarPorQuery<Imposto>(new GeradorSql().GerarSqlSelecaoControles<Imposto>() + string.Format("WHERE CD_EMPRESA = {0}", codigoEmpresa));
        }
    }
}
