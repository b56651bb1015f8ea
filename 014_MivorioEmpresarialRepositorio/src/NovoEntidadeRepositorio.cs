/*
 * Returns every Entidade row whose stored unformatted CPF/CNPJ equals the given text.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class NovoEntidadeRepositorio : AbstractRepositorio<Entidade>, INovoEntidadeRepositorio
    {
        #region Construtores
        public NovoEntidadeRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// The value is compared exactly with the NumeroCPFCNPJSemFormatacao column, so callers
        /// must pass it in that same unformatted form. Yields an empty list when nothing matches.
        /// </summary>
        public List<Entidade> ObterRegistrosPorCpfCnpjSemFormatacao(string cpfCnpjSemFormatacao)
            => Tabela.Where(x => x.NumeroCPFCNPJSemFormatacao == cpfCnpjSemFormatacao).ToList();

        #endregion
    }
}
