/*
 * Declares a lookup of one Empresa by integer code; the using alias makes Empresa resolve to the
 * BD.Tabelas type over any other Empresa in scope.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    using Empresa = Mivorio.Empresarial.BD.Tabelas.Empresa;
    public interface INovoEmpresaRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        Empresa ObterPorId(int codigoEmpresa);
    }
}
