/*
 * Looks up one OutrasNotasEmitidas row by its code, scoped to a company and branch.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class OutrasNotasEmitidasRepositorio : AbstractRepositorio<OutrasNotasEmitidas>, IOutrasNotasEmitidasRepositorio
    {
        #region Construtores

        public OutrasNotasEmitidasRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region Metodos Publicos

        public OutrasNotasEmitidas ObterPorCodigo(int codigo, int codigoEmpresa, int codigoFilial)
        {
            // All three keys must match, so a right code under another company or branch gives
            // null.
            return base.Tabela.FirstOrDefault(x => x.Codigo == codigo && x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial);
        }

        #endregion
    }
}
