/*
 * Looks up error-log rows through the base repository's table, finding the newest one whose two
 * description fields contain the given texts.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Logs;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio
{
    public class LogHistoricoErroRepositorio : AbstractRepositorio<LogHistoricoErro>, ILogHistoricoErroRepositorio
    {
        public LogHistoricoErroRepositorio(BancoContexto contexto) : base(contexto)
        {
        }
        /// <summary>
        /// Descending order by Codigo makes FirstOrDefault return the highest-coded match; both
        /// sides are upper-cased, so "estoque" matches "Cadastro de Estoque".
        /// </summary>
        public LogHistoricoErro ObterUltimoLogFiltroContido(string descricaoFormulario, string descricaoAdicional)
        {
            return Tabela.OrderByDescending(y => y.Codigo).FirstOrDefault(x => x.DescricaoFormulario.ToUpper().Contains(descricaoFormulario.ToUpper()) && x.DescricaoErroAdicional.ToUpper().Contains(descricaoAdicional.ToUpper()));
        }
    }
}
