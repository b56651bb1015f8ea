/*
 * Reads tax classification records by numeric id, by a list of ids, or by a list of classification
 * code strings, always from the table of the entity type given to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class ClassificacaoTributariaIbsCbsRepositorio : AbstractRepositorio<ClassificacaoTributariaCstIbCb>,
        IClassificacaoTributariaIbsCbsRepositorio
    {
        public ClassificacaoTributariaIbsCbsRepositorio(Mivorio.Empresarial.BD.BancoContexto contexto) : base(contexto)
        {
        }
        public ClassificacaoTributariaCstIbCb ObterPorId(int idClassificacaoTributariaIbsCbs)
        {
            // Returns null when no row has the id.
            return Tabela.FirstOrDefault(x => x.CodigoId == idClassificacaoTributariaIbsCbs);
        }

        public List<ClassificacaoTributariaCstIbCb> ObterRegistrosPorIds(List<int> listaIdsClassificacaoTributariaIbsCbs)
        {
            // The id list becomes a membership test inside the query. A row comes back at most
            // once even if its id is repeated, and an empty list gives an empty result.
            return
                Tabela
                    .Where(x => listaIdsClassificacaoTributariaIbsCbs.Contains(x.CodigoId))
                        .ToList();
        }

        public List<ClassificacaoTributariaCstIbCb> ObterRegistrosPorCodigosClassificacaoTributaria(
            List<string> listaCodigosClassificacaoTributaria)
        {
            // Codes are compared exactly as passed, with the same empty-list and duplicate
            // behaviour as the id lookup.
            return
                Tabela
                    .Where(x => listaCodigosClassificacaoTributaria.Contains(x.CodigoClassificacaoTributaria))
                        .ToList();
        }
    }
}
