/*
 * Finds a company record by its code, using the base repository's table for the company entity.
 */
using Mivorio.Empresarial.BD;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class NovoEmpresaRepositorio : AbstractRepositorio<BD.Tabelas.Empresa>, INovoEmpresaRepositorio
    {
        public NovoEmpresaRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public BD.Tabelas.Empresa ObterPorId(int codigoEmpresa)
        {
            // Returns null when no company has that code.
            return Tabela.FirstOrDefault(x => x.Codigo == codigoEmpresa);
        }
    }
}
