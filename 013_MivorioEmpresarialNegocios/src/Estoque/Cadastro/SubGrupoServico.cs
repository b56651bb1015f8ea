/*
 * Returns the material subgroup with the lowest code, or null when no subgroup is registered;
 * ordering is by code alone.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Negocios.Estoque.Cadastro
{
    public class SubGrupoServico
    {
        private readonly BancoContextoBase _contexto;

        public SubGrupoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public MaterialSubgrupo BuscarPrimeiroSubGrupoCadastrado()
        {
            return _contexto.BuscarTodosRegistros<MaterialSubgrupo>()
                            .OrderBy(x => x.Codigo)
                            .FirstOrDefault();
        }
    }
}
