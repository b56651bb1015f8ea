/*
 * Produces the SPED register 0002 line for one branch and company. It reads the register through a
 * SpedRepositorio built on the given repository, then renders it with Gerar using the pipe
 * separator. TotalRegistro0002 starts at 1, and no code here changes it.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Exportacoes.Sped;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sped
{
    public class Bloco0Servico
    {
        private readonly SpedRepositorio _spedRepositorio;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;

        public int TotalRegistro0002 { get; private set; } = 1;

        public Bloco0Servico(IRepositorioBase repositorioBase, int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(repositorioBase);
        }

        public string GerarRegistro002()
        {
            var registro0002 = _spedRepositorio.ObterRegistro0002(_codigoFilial, _codigoEmpresa);
            return registro0002.Gerar("", "|", true, true, false);
        }
    }
}
