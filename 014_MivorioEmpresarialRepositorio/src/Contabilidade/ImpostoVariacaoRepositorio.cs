/*
 * Loads one ImpostoVariacao by tax code by appending a WHERE clause to the select text that
 * GeradorSql produces for the entity. The repository is either injected or taken from the shared
 * RepositorioBaseEmpresarial instance.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class ImpostoVariacaoRepositorio
    {
        private IRepositorioBase _repositorioBase;      

        public ImpostoVariacaoRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        /// <summary>
        /// Without an injected repository, the shared RepositorioBaseEmpresarial.ObterInstancia is
        /// used.
        /// </summary>
        public ImpostoVariacaoRepositorio()
        {
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public ImpostoVariacao ObterImpostoVariacao(int codigoImposto)
        {
            return _repositorioBase.BuscarPorQuery<ImpostoVariacao>(new GeradorSql().GerarSqlSelecaoControles<ImpostoVariacao>() + string.Format("WHERE CD_IMPOSTO = {0}", codigoImposto));
        }
    }
}
