/*
 * Reads federal activity rows from the data context. A lookup by integer code goes through the
 * inherited LINQ table. A lookup by CNAE number builds a raw SQL query that runs both the stored
 * NR_CNAE and the argument through the database function DBO.NUMEROS_STRING before comparing them.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio
{
    public class AtividadeFederalRepositorio : AbstractRepositorio<AtividadeFederal>, IAtividadeFederalRepositorio
    {
        #region Construtores

        public AtividadeFederalRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        #endregion

        #region Metodos Publicos

        public AtividadeFederal ObterPorId(int codigo)
        {
            // Returns null when no row has that code.
            return base.Tabela.Where(x => x.Codigo == codigo).FirstOrDefault();
        }

        public AtividadeFederal ObterPorNumeroCnae(string numeroCnae)
        {
            // Each single quote in numeroCnae is doubled so the value stays inside the SQL string
            // literal. A null numeroCnae concatenates as nothing, which gives the literal ''. Only
            // the first matching row is returned, or null when none matches.
            return Contexto.ExecutarComando<AtividadeFederal>("SELECT * FROM DBO.TBL_ATIVIDADE_FEDERAL " +
                "WHERE (DBO.NUMEROS_STRING(NR_CNAE)) = (DBO.NUMEROS_STRING('" + numeroCnae?.Replace("'", "''") + "'))")
                .FirstOrDefault();
        }

        #endregion
    }
}
