/*
 * Repository for CmeContabilizacao rows on the base repository's Tabela. One method lists all rows
 * with a given branch code, and the other returns the first row for a CME code, or the default
 * when there is none.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class CmeContabilizacaoRepositorio : AbstractRepositorio<CmeContabilizacao>, ICmeContabilizacaoRepositorio
    {
        public CmeContabilizacaoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public List<CmeContabilizacao> ObterTodosPorFilial(int filial)
        {
            return Tabela.Where(x => x.CodigoFilial == filial).ToList();
        }

        public CmeContabilizacao ObterPorCodigo(int codigoCme)
        {
            return Tabela.FirstOrDefault(x => x.CodigoCme == codigoCme);
        }

    }
}
