/*
 * Declares MaterialNbsEstado reads by long id, by uf alone, or by NBS number together with company
 * code, branch code and uf.
 */
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IMaterialNbsEstadoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        MaterialNbsEstado ObterPorId(long id);
        MaterialNbsEstado ObterPorUf(string uf);
        MaterialNbsEstado Obter(string numeroNbs, int codigoEmpresa, int codigoFilial, string uf);
    }
}
