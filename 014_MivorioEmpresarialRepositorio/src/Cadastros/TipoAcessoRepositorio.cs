/*
 * Loads one TipoAcesso by its code through an IRepositorioBase. That is the shared
 * RepositorioBaseEmpresarial.ObterInstancia unless the caller supplies one. Only a condition such
 * as CD_TIPO_ACESSO = 2 is passed to BuscarPorQueryGerador.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Cadastros;

namespace Mivorio.Empresarial.Repositorio.Cadastros
{
    public class TipoAcessoRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public TipoAcessoRepositorio()
        {
            _respositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public TipoAcessoRepositorio(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public TipoAcesso ObterTipoAcesso(int codigoTipoAcesso)
        {
            return _respositorioBase.BuscarPorQueryGerador<TipoAcesso>($"CD_TIPO_ACESSO = {codigoTipoAcesso}");
        }
    }
}
