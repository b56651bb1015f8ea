using System;
using System.Collections.Generic;
using System.Data;
using Dapper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Slapper;

namespace Mivorio.Empresarial.DBO
{
    /// <summary>
    /// Contract shared by every repository; since it extends IDisposable, callers should dispose it
    /// so the connection and any open transaction are released.
    /// </summary>
    public interface IRepositorioBase : IDisposable
    {
        #region *** MÉTODOS SELECÃO DE DADOS ***
        /// <summary>
        /// Método genérico para busca de informações
        /// </summary>
        /// <param name="query">Query de busca das informações</param>
        /// <returns>Informações afetadas</returns>
        dynamic BuscarPorQuery(string query);

        /// <summary>
        /// Método genérico para busca de informações
        /// </summary>
        /// <typeparam name="T">Tipo da informação a ser afetada</typeparam>
        /// <param name="query">Query de busca das informações</param>
        /// <returns>Informações afetadas de acordo com o tipo definido no primeiro parâmetro</returns>
        T BuscarPorQuery<T>(string query);

        /// <summary>
        /// Método auxiliar de busca
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser pesquisada</typeparam>
        /// <param name="sqlWhere">Restrição da query, se houver</param>
        /// <returns>Entidades do tipo definido no parâmetro T em forma de lista</returns>
        IEnumerable<T> BuscarTodos<T>(string sqlWhere = null);

        /// <summary>
        /// Método auxiliar de busca
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser pesquisada</typeparam>
        /// <param name="id">Id da entidade específica</param>
        /// <returns>Entidade do tipo definido no parâmetro T</returns>
        T Buscar<T>(int id) where T : class;

        /// <summary>
        /// Método auxiliar de busca
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser pesquisada</typeparam>
        /// <param name="sqlWhere">Restrição da query, se houver</param>
        /// <returns>Entidade do tipo definido no parâmetro T</returns>
        T Buscar<T>(string sqlWhere = null);

        /// <summary>
        /// Looks up one record by its integer code; the declaration alone does not say which column
        /// that code is matched against.
        /// </summary>
        T BuscarPorQueryGerador<T>(int codigo);

        /// <summary>
        /// Returns a single result of type T matched by the filter text, which is passed as raw
        /// SQL, so it must be valid for the configured database dialect.
        /// </summary>
        T BuscarPorQueryGerador<T>(string filtro);

        /// <summary>
        /// Same single-row lookup with an extra join clause; camposJoin is optional and may be null
        /// when no joined columns are listed.
        /// </summary>
        T BuscarPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin = null);

        /// <summary>
        /// Método genérico para busca de informações
        /// </summary>
        /// <param name="query">Query de busca das informações</param>
        /// <returns>Informações afetadas</returns>
        dynamic BuscarTodosPorQuery(string query);

        /// <summary>
        /// Método genérico para busca de informações
        /// </summary>
        /// <typeparam name="T">Tipo da informação a ser afetada</typeparam>
        /// <param name="query">Query de busca das informações</param>
        /// <returns>Informações afetadas de acordo com o tipo definido no primeiro parâmetro</returns>
        IEnumerable<T> BuscarTodosPorQuery<T>(string query);

        /// <summary>
        /// Busca todos os registros por query com parâmetros (@nome)
        /// </summary>
        IEnumerable<T> BuscarTodosPorQuery<T>(string query, object parametros);

        /// <summary>
        /// Maps a parent-child result in one query: pk is the key column of T and fk is the column
        /// of U that points back to it, and rows sharing a key are grouped into one T.
        /// </summary>
        List<T> BuscarTodosPorQuery<T, U>(string query, string pk, string fk);

        /// <summary>
        /// Returns every T matching the filter, given as raw SQL text for the target database.
        /// </summary>
        IEnumerable<T> BuscarTodosPorQueryGerador<T>(string filtro);

        /// <summary>
        /// Unlike the single-row version, camposJoin has no default here, so callers must always
        /// pass it.
        /// </summary>
        IEnumerable<T> BuscarTodosPorQueryGeradorComJoin<T>(string filtro, string join, List<string> camposJoin);

        /// <summary>
        /// Returns the largest value of campo in tabela under sqlWhere as a long; all three are
        /// spliced into SQL text, so they must be valid identifiers and conditions.
        /// </summary>
        long BuscaMaxItem(string campo, string tabela, string sqlWhere);

        #endregion *** MÉTODOS SELECÃO DE DADOS ***

        #region *** MÉTODOS ALTERAÇÃO DE DADOS ***

        /// <summary>
        /// Starts the transaction that Commit and RollBack later end; write calls made between them
        /// belong to it.
        /// </summary>
        void AbrirTransacao();

        /// <summary>
        /// Método genérico para atualização de informações no banco
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser atualizada</typeparam>
        /// <param name="entidade">Objeto a ser atualizado</param>
        void Atualizar<T>(T entidade) where T : class;

        /// <summary>
        /// Updates the entity, and the optional filter narrows which rows change; the empty-string
        /// default means no extra filter is given.
        /// </summary>
        void Alterar<T>(T entidade, string filtro = "");

        /// <summary>
        /// Faz a confirmação de uma transação aberta
        /// </summary>
        void Commit();

        /// <summary>
        /// Runs a raw SQL command and returns an int result, like ExecutarComando.
        /// </summary>
        int Executar(string comandoSQL);

        /// <summary>
        /// Executa uma query sem parâmetro, OBS: Não é query de select, pois usa o Execute e não o QueryFirstOrDefault<T>
        /// </summary>
        /// <param name="comandoSQL">Query a ser executada</param>
        /// <returns>Número de linhas afetadas</returns>
        int ExecutarComando(string comandoSQL);

        /// <summary>
        /// Takes a ready Dapper CommandDefinition, so the caller controls the parameters,
        /// transaction and timeout, and no result is returned.
        /// </summary>
        void ExecutarComandoDireto(CommandDefinition comando);

        /// <summary>
        /// Executa uma procedure sem parâmetros
        /// </summary>
        /// <param name="nomeProcedure">Procedure a ser executada</param>
        /// <returns>Número de linhas afetadas</returns>
        int ExecutarProcedure(string nomeProcedure);

        /// <summary>
        /// Executa procedure com parâmetros
        /// </summary>
        /// <param name="nomeProcedure">Nome da procedure a ser executada</param>
        /// <param name="parametros">Objeto contendo os parâmetros para passar para procedure</param>
        /// <returns>Número de linhas afetadas</returns>
        int ExecutarProcedure(string nomeProcedure, DynamicParameters parametros);

        /// <summary>
        /// Método genérico para exclusão de informações no banco
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser excluída</typeparam>
        /// <param name="entidade">Objeto a ser excluído</param>
        void Excluir<T>(T entidade) where T : class;

        /// <summary>
        /// Deletes using the optional filter, whose empty-string default means no extra filter is
        /// given.
        /// </summary>
        void ExcluirGerador<T>(T entidade, string filtro = "");

        /// <summary>
        /// Insere executando a query passada como parâmetro
        /// </summary>
        /// <param name="query">Query de inserção dos dados</param>
        /// <returns>Indica o Id do registro inserido.</returns>
        int Inserir(string query);

        /// <summary>
        /// Runs an insert given as raw SQL text and returns an int, alongside the Inserir
        /// overloads.
        /// </summary>
        int Insert(string comandoSQL);

        /// <summary>
        /// Método genérico para inserção de informações no banco
        /// </summary>
        /// <typeparam name="T">Tipo da entidade a ser inserida</typeparam>
        /// <param name="entidade">Objeto a ser inserido</param>
        /// <returns>Indica o Id do registro inserido.</returns>
        int Inserir<T>(T entidade) where T : class;

        /// <summary>
        /// Inserts the entity and returns an int, as Inserir does.
        /// </summary>
        int InserirGerador<T>(T entidade) where T : class;

        /// <summary>
        /// Executa uma query onde não se esperando retorno do banco
        /// </summary>
        void Query(string query);

        /// <summary>
        /// Cancela uma transação aberta
        /// </summary>
        void RollBack();
        #endregion *** MÉTODOS ALTERAÇÃO DE DADOS ***

        #region *** CONEXÃO DE DADOS ***
        /// <summary>
        /// The underlying ADO.NET connection, exposed for direct Dapper calls that share it.
        /// </summary>
        IDbConnection ConexaoBanco { get; }
        #endregion *** CONEXÃO DE DADOS ***
    }
}
