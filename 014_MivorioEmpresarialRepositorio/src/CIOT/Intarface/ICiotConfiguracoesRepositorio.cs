/*
 * Declares reads of a single CiotConfiguracoes record, by its long id or by a branch code, on top
 * of the shared write contract.
 */
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.CIOT.Intarface
{
    public interface ICiotConfiguracoesRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        CiotConfiguracoes ObterPorId(long Id);
        CiotConfiguracoes ObterPorFilial(long codigoFilial);


    }
}
