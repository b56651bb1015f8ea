/*
 * Builds SQL statement text from entity classes by reflection. It produces an INSERT from an
 * entity instance's columns and values, and a SELECT for a type with an optional WHERE filter or a
 * primary-key filter. It also produces an UPDATE that renumbers CD_ITEM in a detail table for a
 * single header row. Table names come from a LINQ to SQL TableAttribute when the class has one,
 * and from the class name otherwise.
 */
using System;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Text;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Enums;

namespace Mivorio.Mapper
{
    #region << Informações da Classe >>

    /*
     Descrição:     Funcionalidades para Mapear Entidade LINQ em SQL
    */

    #endregion

    public partial class GeradorSQL
    {
        #region << Gerar SQL Insercao - Inclusão de Dados >>

        /// <summary>
        /// Gerar Consulta SQL de Inserção de Controles de Gestão como Usuário, Data de Inclusão e Auditoria
        /// </summary>
        /// <param name="entidade"></param>
        /// <returns></returns>
        public string GerarSqlInsercaoControles(dynamic entidade)
        {
            var sb = new StringBuilder();
            // Because entidade is dynamic, every call on it is bound at runtime. Casting each
            // result to object makes string.Format bind statically to its object overload.
            sb.AppendLine(string.Format("INSERT INTO {0}({1})", (object)RetornarNomeTabela(entidade),
                                          (object)ProcessarCamposInsercao(entidade)));
            sb.AppendLine(string.Format("                           VALUES({0})",
                                          (object)ProcessarValores(entidade)));
            return sb.ToString();
        }

        #endregion

        #region << Gerar SQL Seleção - Seleção de Dados >>

        public string GerarSqlSelecaoControles<T>()
        {
            // An empty filter makes the other overload emit no WHERE clause.
            return GerarSqlSelecaoControles<T>("");
        }

        public string GerarSqlSelecaoControles<T>(string filtro)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT " + ProcessarCamposSelecao<T>());
            sb.AppendLine("FROM " + TableName<T>());
            // A blank or whitespace-only filter appends an empty line. Otherwise the filter is
            // appended untrimmed, so "CD_X = 1" becomes " where CD_X = 1". A null filter throws at
            // Trim.
            sb.AppendLine(filtro.Trim() == "" ? "" : " where " + filtro);
            return sb.ToString();
        }

        public string GerarSqlSelecao<T>(int codigoChavePrimaria)
        {
            // A throwaway default instance of T is created so RetornarFiltro can build the key
            // condition from it. T therefore needs a public parameterless constructor, or
            // Activator throws.
            return GerarSqlSelecaoControles<T>(RetornarFiltro((T)Activator.CreateInstance(typeof(T)), codigoChavePrimaria));
        }



        #endregion

        #region << Gerar SQL Auxiliares >>

        public string RetornarNomeTabela(object obj)
        {
            var atributosColumn = obj.GetType().GetCustomAttributes(typeof (TableAttribute), true);
            // Passing inherit true means a TableAttribute on a base class also counts. For
            // example, [Table(Name = "TB_CLIENTE")] on class Cliente yields "TB_CLIENTE", while
            // without the attribute it yields "Cliente".
            if (atributosColumn.Any()) return ((TableAttribute) atributosColumn[0]).Name;

            return obj.GetType().Name;
        }

        public string RetornarNomeTabela<T>()
        {
            // Same lookup as the instance overload, but it needs only the type, so no object has
            // to exist.
            var atributosColumn = typeof(T).GetCustomAttributes(typeof(TableAttribute), true);
            if (atributosColumn.Any()) return ((TableAttribute)atributosColumn[0]).Name;

            return typeof(T).Name;
        }

        #endregion

        #region << Gerar SQL Manutenção de Dados >>

        /// <summary>
        /// Atualiza os Itens de uma chave-primária que está em um objeto diferente (relacionando Cabecalho / Detalhamento)
        /// </summary>
        /// <typeparam name="Cabecalho"></typeparam>
        /// <typeparam name="Detalhamento"></typeparam>
        /// <returns></returns>
        public string GerarSqlOrdenacaoItens<Cabecalho, Detalhamento>(Cabecalho cabecalho)
        {
            var colunaChaveCabecalho = RetornarColunaChave(cabecalho);
            var nomeTabelaDetalhamento = RetornarNomeTabela<Detalhamento>();

            // This is the name of Detalhamento's own key column, which the final AND uses to match
            // each detail row to its renumbered copy.
            string nomeColunaChaveCabecalho = RetornarNomeColuna(RetornarColunaChave<Detalhamento>());

            ChaveEstrangeira chaveEstrangeira = RetornarColunaChaveEstrangeira<Cabecalho, Detalhamento>();
            // The subquery numbers the header's detail rows with a running COUNT(*) ordered by the
            // current CD_ITEM, and the join writes that number back. For example, items 2, 5, 9
            // become 1, 2, 3. Tied CD_ITEM values get the same count, so 2, 2, 5 becomes 2, 2, 3.
            // The header key value passes through TratarValor before it is embedded.
            return new StringBuilder()
                .AppendLine("UPDATE " + nomeTabelaDetalhamento)
                .AppendLine("        SET CD_ITEM = ItensNovos.CodigoItem")
                .AppendLine("     FROM " + nomeTabelaDetalhamento)
                .AppendLine("     INNER JOIN (SELECT COUNT(*) OVER( ORDER BY CD_ITEM) AS CodigoItem,")
                .AppendLine("                        " + nomeTabelaDetalhamento + "." + chaveEstrangeira.NomeCampo + ",")
                .AppendLine("                        " + nomeColunaChaveCabecalho)
                .AppendLine("                 FROM " + nomeTabelaDetalhamento)
                .AppendLine(string.Format(@"                 WHERE {0}.{1} = {2}) AS ItensNovos ON {3}.{4} = ItensNovos.{5}",
                                            nomeTabelaDetalhamento,
                                            chaveEstrangeira.NomeCampo,
                                            (object)TratarValor(colunaChaveCabecalho.GetValue(cabecalho)),
                                            nomeTabelaDetalhamento,
                                            chaveEstrangeira.NomeCampo,
                                            chaveEstrangeira.NomeCampo))
                .AppendLine("         AND " + nomeTabelaDetalhamento + "." + nomeColunaChaveCabecalho + " = ItensNovos." + nomeColunaChaveCabecalho).ToString();
        }

        #endregion
    }
}
