/*
 * Looks up MaterialNbsEstado rows by id, by UF alone, or by NBS number together with company,
 * branch and UF. Each lookup returns the first match, or null when nothing matches.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class MaterialNbsEstadoRepositorio : AbstractRepositorio<MaterialNbsEstado>, IMaterialNbsEstadoRepositorio
    {
        #region Construtores

        public MaterialNbsEstadoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region Metodos Publicos

        public MaterialNbsEstado ObterPorId(long id)
            => Tabela.FirstOrDefault(x => x.Id == id);

        /// <summary>
        /// Matches the UF exactly and ignores company, branch and NBS, so any row with that UF may
        /// be returned.
        /// </summary>
        public MaterialNbsEstado ObterPorUf(string uf)
            => Tabela.FirstOrDefault(x => x.Uf == uf);

        /// <summary>
        /// All four conditions must hold. The UF comparison uppercases both sides, so "sp" matches
        /// a stored "SP", while numeroNbs must match exactly as given.
        /// </summary>
        public MaterialNbsEstado Obter(string numeroNbs, int codigoEmpresa, int codigoFilial, string uf)
            => Tabela
                .FirstOrDefault(x =>
                    x.NumeroNbs == numeroNbs &&
                    x.CodigoEmpresa == codigoEmpresa &&
                    x.CodigoFilial == codigoFilial &&
                    x.Uf.ToUpper() == uf.ToUpper()
                );

        #endregion
    }
}
