/*
 * Produces the SPED register 0002 line for one branch and company. Both constructors fix the codes
 * and build a SpedRepositorio, over the supplied IRepositorioBase or the shared
 * RepositorioBaseEmpresarial instance. CriarRegistro0002 then loads the register and renders it.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Exportacoes.Sped;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.Bloco0;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sped
{
    public class Bloco0
    {
        private SpedRepositorio _spedRepositorio;

        /// <summary>
        /// Starts at 1 and is not changed anywhere in this class.
        /// </summary>
        public int TotalRegistro0002 { get; private set; } = 1;

        private int _codigoFilial = 0;
        private int _codigoEmpresa = 0;

        public Bloco0(IRepositorioBase repositorioBase, int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(repositorioBase);
        }

        public Bloco0(int codigoFilial, int codigoEmpresa)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _spedRepositorio = new SpedRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
        }

        public string CriarRegistro0002()
        {
            // The query takes the branch code before the company code, the opposite of the C870
            // query in BlocoC.
            Registro0002 registro0002 = _spedRepositorio.ObterRegistro0002(_codigoFilial, _codigoEmpresa);
            return registro0002.Generate("", "|", true, true);
        }
    }
}
