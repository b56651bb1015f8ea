/*
 * Builds SQL text for INSERT, SELECT and item-renumbering UPDATE statements from an entity
 * instance or a type parameter. Column lists, values, filters and keys come from reflection
 * helpers elsewhere in this partial class. Table names come from a LINQ to SQL TableAttribute when
 * its Name is not blank, and otherwise from the CLR type name. Filter, join and join-column
 * strings are concatenated exactly as given.
 */
using Mivorio.Mapper.Anotacoes;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        public string GerarSqlInsercaoControles(dynamic entidade, string nomeTabela)
        {
            var SqlGerado = new StringBuilder();

            // With an explicit table name, both parts go on one line with no break between them.
            // The overload below puts them on separate lines.
            SqlGerado.Append(string.Format("INSERT INTO {0}({1})", nomeTabela, ProcessarCamposInsercao(entidade)));
            SqlGerado.Append(string.Format("                  VALUES({0})", ProcessarValores(entidade)));

            return SqlGerado.ToString();
        }

        public string GerarSqlInsercaoControles(dynamic entidade)
        {
            var SqlGerado = new StringBuilder();
            // The table name comes from the runtime type of the dynamic entity, through
            // RetornarNomeTabela(object).
            SqlGerado.AppendLine(string.Format("INSERT INTO {0}({1})", RetornarNomeTabela(entidade), ProcessarCamposInsercao(entidade)));
            SqlGerado.AppendLine(string.Format("                           VALUES({0})", ProcessarValores(entidade)));

            return SqlGerado.ToString();
        }

        public string GerarSqlSelecaoControles<T>()
        {
            // An empty filter produces a SELECT with no where clause.
            return GerarSqlSelecaoControles<T>(string.Empty);
        }

        public string GerarSqlSelecaoControles<T>(string filtro)
        {
            var SqlSelecao = new StringBuilder();

            SqlSelecao.AppendLine("SELECT " + ProcessarCamposSelecao<T>());
            SqlSelecao.AppendLine("FROM " + RetornarNomeTabela<T>());
            // A null or whitespace filter leaves only an empty line. For example, "ID = 5" becomes
            // " where ID = 5".
            SqlSelecao.AppendLine((string.IsNullOrWhiteSpace(filtro?.Trim()) ? string.Empty : " where " + filtro));

            return SqlSelecao.ToString();
        }


        public string GerarSqlSelecaoControlesComJoin<T>(string filtro, string join, List<string> camposJoin = null)
        {
            var SqlSelecao = new StringBuilder();

            SqlSelecao.AppendLine("SELECT " + ProcessarCamposSelecao<T>());

            // Join columns go on their own line, starting with a comma, so they follow the
            // entity's columns. A null or empty list adds nothing.
            if (camposJoin?.Count > 0)
                SqlSelecao.AppendLine("," + string.Join(",", camposJoin));

            SqlSelecao.AppendLine("FROM " + RetornarNomeTabela<T>());
            // A null join still appends an empty line, which keeps the line layout the same.
            SqlSelecao.AppendLine(join ?? "");
            SqlSelecao.AppendLine((string.IsNullOrWhiteSpace(filtro?.Trim()) ? string.Empty : " where " + filtro));

            return SqlSelecao.ToString();
        }


        public string GerarSqlSelecao<T>(int codigoChavePrimaria)
        {
            // Creates a default T so that RetornarFiltro can build the key filter. This requires T
            // to have a public parameterless constructor.
            return GerarSqlSelecaoControles<T>(RetornarFiltro(Activator.CreateInstance<T>(), codigoChavePrimaria));
        }
        public string RetornarNomeTabela(object obj)
        {
            var Atributo = obj.GetType().GetCustomAttributes(typeof(TableAttribute), true);
            // Only the first TableAttribute found, including inherited ones, is read. A class
            // Pedido with no attribute maps to "Pedido".
            if (Atributo.Any() && !string.IsNullOrWhiteSpace(((TableAttribute)Atributo[0]).Name))
            {
                return ((TableAttribute)Atributo[0]).Name;
            }
            return obj.GetType().Name;
        }
        public string RetornarNomeTabela<T>()
        {
            // This reads typeof(T), while the object overload reads the runtime type, so a derived
            // instance can resolve to a different name.
            var Atributo = typeof(T).GetCustomAttributes(typeof(TableAttribute), true);
            if (Atributo.Any() && !string.IsNullOrWhiteSpace(((TableAttribute)Atributo[0]).Name))
            {
                return ((TableAttribute)Atributo[0]).Name;
            }
            return typeof(T).Name;
        }

        /// <summary>
        /// Renumbers CD_ITEM for one header's detail rows. The inner query counts those rows in
        /// CD_ITEM order, and the join on the foreign key and detail key writes the counts back, so
        /// items 2, 5 and 9 become 1, 2 and 3.
        /// </summary>
        public string GerarSqlOrdenacaoItens<Cabecalho, Detalhamento>(Cabecalho cabecalho)
        {
            var chaveCabecalho = RetornarColunaChave(cabecalho);
            var nomeTabela = this.RetornarNomeTabela<Detalhamento>();
            string nomeColunaChaveDetalhamento = RetornarNomeColuna(this.RetornarColunaChave<Detalhamento>());

            var campoChaveEstrangeira = this.RetornarColunaChaveEstrangeira<Cabecalho, Detalhamento>();

            // The header key value passes through TratarValor before it is placed in the inner
            // WHERE.
            return new StringBuilder()
                .AppendLine("UPDATE " + nomeTabela)
                .AppendLine("        SET CD_ITEM = ItensNovos.CodigoItem")
                .AppendLine("     FROM " + nomeTabela)
                .AppendLine("     INNER JOIN (SELECT COUNT(*) OVER( ORDER BY CD_ITEM) AS CodigoItem,")
                .AppendLine("                        " + nomeTabela + "." + campoChaveEstrangeira.NomeCampo + ",")
                .AppendLine("                        " + nomeColunaChaveDetalhamento)
                .AppendLine("                 FROM " + nomeTabela)
                .AppendLine(string.Format(@"                 WHERE {0}.{1} = {2}) AS ItensNovos ON {3}.{4} = ItensNovos.{5}", nomeTabela, campoChaveEstrangeira.NomeCampo, TratarValor(chaveCabecalho.GetValue(cabecalho)), nomeTabela, campoChaveEstrangeira.NomeCampo, campoChaveEstrangeira.NomeCampo))
                .AppendLine("         AND " + nomeTabela + "." + nomeColunaChaveDetalhamento + " = ItensNovos." + nomeColunaChaveDetalhamento)
                .ToString();
        }
    }
}
