/*
 * Declares CmeContabilizacao reads: a list scoped to an integer branch number, or a single record
 * looked up by its Cme code.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces
{
    public interface ICmeContabilizacaoRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        List<CmeContabilizacao> ObterTodosPorFilial(int filial);
        CmeContabilizacao ObterPorCodigo(int codigoCme);
    }
}
