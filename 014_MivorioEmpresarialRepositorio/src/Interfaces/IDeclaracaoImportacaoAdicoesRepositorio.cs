/*
 * Declares a read listing the DeclaracaoImportacaoAdicoes rows that belong to one integer
 * declaration code.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IDeclaracaoImportacaoAdicoesRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        List<DeclaracaoImportacaoAdicoes> ObterAdicoesPorCodigoDeclaracao(int codigoDeclaracao);
    }
}
