/*
 * Declares reads of ClassificacaoTributariaCstIbCb records, whose type name differs from the
 * interface's: one by integer id, or batches matched against a list of ids or a list of
 * classification code strings.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IClassificacaoTributariaIbsCbsRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        ClassificacaoTributariaCstIbCb ObterPorId(int idClassificacaoTributariaIbsCbs);
        List<ClassificacaoTributariaCstIbCb> ObterRegistrosPorIds(List<int> listaIdsClassificacaoTributariaIbsCbs);
        List<ClassificacaoTributariaCstIbCb> ObterRegistrosPorCodigosClassificacaoTributaria(List<string> listaCodigosClassificacaoTributaria);
    }
}
