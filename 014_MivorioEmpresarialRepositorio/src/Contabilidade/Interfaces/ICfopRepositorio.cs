/*
 * Declares one read that returns every Cfop record as a list, taking no filter parameter at all.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces
{
    public interface ICfopRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        List<Cfop> ObterTodos();
    }
}
