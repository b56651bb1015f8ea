/*
 * Looks up MaterialNbs rows by their integer code or by NBS number, returning the first match or
 * null.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class MaterialNbsRepositorio : AbstractRepositorio<MaterialNbs>, IMaterialNbsRepositorio
    {
        #region Construtores

        public MaterialNbsRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// The id argument is compared with the Codigo column.
        /// </summary>
        public MaterialNbs ObterPorId(int id)
            => base.Tabela.FirstOrDefault(x => x.Codigo == id);

        /// <summary>
        /// Requires an exact match of the NBS text, with no trimming or case folding.
        /// </summary>
        public MaterialNbs ObterPorNumeroNbs(string numeroNbs)
            => base.Tabela.FirstOrDefault(x => x.NumeroNbs == numeroNbs);

        #endregion
    }
}
