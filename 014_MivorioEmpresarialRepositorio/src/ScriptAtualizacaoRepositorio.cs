/*
 * Lists update script records with optional filters, and fetches one record by its code.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class ScriptAtualizacaoRepositorio : AbstractRepositorio<ScriptAtualizacao>, IScriptAtualizacaoRepositorio
    {
        public ScriptAtualizacaoRepositorio(BancoContexto contexto) : base(contexto)
        {

        }

        public List<ScriptAtualizacao> Listar(string filtroVersao, bool? filtroExecutado)
        {
            // The query is built step by step and only runs at ToList, so each filter that applies
            // adds a condition to one database query.
            IQueryable<ScriptAtualizacao> consulta = Tabela;

            // A null, empty or whitespace version skips this filter. Otherwise the match is a
            // substring, so "2.1" also matches "12.1.0".
            if (!string.IsNullOrWhiteSpace(filtroVersao))
            {
                consulta = consulta.Where(x => x.Versao.Contains(filtroVersao));
            }

            // A null flag keeps both executed and pending scripts.
            if (filtroExecutado.HasValue)
            {
                consulta = consulta.Where(x => x.Executado == filtroExecutado.Value);
            }

            // Highest code first.
            return consulta.OrderByDescending(x => x.Codigo).ToList();
        }

        public ScriptAtualizacao Obter(int codigo)
        {
            return Tabela.FirstOrDefault(x => x.Codigo == codigo);
        }
    }
}
