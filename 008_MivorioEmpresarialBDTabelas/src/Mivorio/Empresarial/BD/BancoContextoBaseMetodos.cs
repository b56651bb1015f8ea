using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.Entities.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.BD
{
    /// <summary>
    /// Common contract that every concrete database context must implement in full, since all
    /// members are abstract and there is no shared code here. Most operations come as a sync and
    /// async pair, and both versions must behave the same for the same input. Entity methods
    /// require T to be a class. ExecutarComando&lt;T&gt;, ExecutarConsulta&lt;T&gt; and
    /// ExecutarComandoAsync&lt;T&gt; have no constraint, so T can also be a simple type when the
    /// SQL returns a single column. Only ExecutarComandoComParametro and ExecuteProcedure take
    /// values as separate DataParameter items; the other SQL methods receive the full command text
    /// as it will run. ObterNovaConexao returns the concrete BancoContexto, so this base type
    /// depends on that class.
    /// </summary>
    public abstract class BancoContextoBaseMetodos
    {
        /// <summary>
        /// Atualiza a 'entidade'
        /// </summary>
        public abstract void Atualizar<T>(T entidade) where T : class;

        /// <summary>
        /// Busca todos os registros do tipo T que estão salvos no banco
        /// </summary>
        public abstract IQueryable<T> BuscarTodosRegistros<T>() where T : class;

        /// <summary>
        /// Busca todos os registros na base de dados do tipo "T" do parametro e que atendem aos filtros passados
        /// </summary>
        public abstract IQueryable<T> BuscarTodosRegistros<T>(Expression<Func<T, bool>> predicate) where T : class;


        /// <summary>
        /// Delete a 'entidade'
        /// </summary>
        public abstract void Deletar<T>(T entidade) where T : class;

        /// <summary>
        /// Executa comando sql e retorna valores
        /// </summary>
        public abstract IQueryable<T> ExecutarComando<T>(string comando);

        /// <summary>
        /// Executa uma consulta diretamente na base de dados, trocando os campos do select para a entidade que se está querendo recuperar
        /// </summary>
        /// <typeparam name="T">entidade de retorno da consulta</typeparam>
        /// <param name="comando">SQL que será executado na base de dados</param>
        /// <returns>retorna lista do tipo especificado no parametro com o resultado do comando sql que foi passado</returns>
        public abstract IEnumerable<T> ExecutarConsulta<T>(string comando);

        /// <summary>
        /// Executa comando sql que não retorna valores como INT, DEL, UPDATE entre outros não retorna nenhum valor
        /// </summary>
        public abstract int ExecutarComando(string comando);

        /// <summary>
        /// Executa comando SQL passado como parametro, retornando a quantidade de registros alterados pelo SQL, deve ser passado o parametro por meio de DataParameter[]
        /// </summary>
        public abstract int ExecutarComandoComParametro(string comando, params DataParameter[] parameters);

        /// <summary>
        /// Executa a PROC juntamente com os parametros passados na variavel 
        /// </summary>
        public abstract int ExecuteProcedure(string procedure, DataParameter[] parameters);

        /// <summary>
        /// Fecha a conexão do banco de dados
        /// </summary>
        public abstract void FecharConexao();

        /// <summary>
        /// Insere a 'entidade' no banco de dados
        /// </summary>
        public abstract void Inserir<T>(T entidade) where T : class;

        /// <summary>
        /// Insere a 'entidade' no banco de dados e retorna o Id da entidade que foi criada
        /// </summary>
        public abstract long InserirERetornarId<T>(T entidade) where T : class;

        /// <summary>
        /// Verifica se o objeto existe na base de dados, caso exista atualiza o objeto senão cria o objeto, verificação é feita por meio do Id do objeto
        /// </summary>
        public abstract long InserirOuAtualizarObjeto<T>(T objeto) where T : class;

        /// <summary>
        /// Inserts every item of the list and returns a long, like InserirVariosRegistrosAsync,
        /// which is documented as returning the number of records inserted. Unlike
        /// InserirERetornarId, this value is not an Id. Callers that need the generated Ids of each
        /// record should not read them from this return value.
        /// </summary>
        public abstract long InserirVariosRegistros<T>(List<T> inserts) where T : class;

        /// <summary>
        /// Cria e abre uma nova conexão com base de dados de acordo com as configurações de banco de dados que foram passadas
        /// </summary>
        public abstract BancoContexto ObterNovaConexao();

        /// <summary>
        /// Define o time em segundos para a execução das queries
        /// </summary>
        public abstract void DefinirTimeout(int segundos);

        /// <summary>
        /// Retorna o endereço da string de conexão que está usando no momento
        /// </summary>
        public abstract string ObterStringConexao();

        /// <summary>
        /// Gives direct access to the linq2db ITable&lt;T&gt; for the entity, so callers can build
        /// their own queries on it. Like the IQueryable returned by BuscarTodosRegistros, the query
        /// runs on the database only when it is enumerated, so the connection must still be open at
        /// that point.
        /// </summary>
        public abstract ITable<T> ObterTabela<T>() where T : class;

        /// <summary>
        /// Reports the connection check as a bool, so callers branch on the result instead of
        /// relying on the call to fail. What counts as a successful test is defined by the class
        /// that implements it.
        /// </summary>
        public abstract bool TestarConexao();

        #region Metodos Async
        
        /// <summary>
        /// Atualiza de forma assíncrona a 'Entidade'
        /// </summary>
        /// <param name="entidade">Entidade a ser atualizada</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o número de registros afetados</returns>
        public abstract Task<int> AtualizarAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Busca de forma assíncrona todos os registros do tipo T que atendem aos filtros passados
        /// </summary>
        /// <param name="predicate">Expressão lambda para filtrar os resultados</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com enumerável de registros encontrados</returns>
        public abstract Task<List<T>> BuscarTodosRegistrosAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Busca de forma assíncrona todos os registros do tipo T que estão salvos no banco
        /// </summary>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com enumerável de todos os registros</returns>
        public abstract Task<List<T>> BuscarTodosRegistrosAsync<T>(CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Busca de forma assíncrona o primeiro registro do tipo T que atende ao predicado especificado
        /// </summary>
        /// <param name="predicate">Expressão lambda para filtrar o registro</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <param name="includes">Includes para carregar propriedades relacionadas</param>
        /// <returns>Task com o primeiro registro encontrado ou null</returns>
        public abstract Task<T> BuscarUmRegistroAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default, params Expression<Func<T, object>>[] includes) where T : class;

        /// <summary>
        /// Deleta de forma assíncrona a 'Entidade'
        /// </summary>
        /// <param name="entidade">Entidade a ser deletada</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o número de registros afetados</returns>
        public abstract Task<int> DeletarAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Executa comando SQL de forma assíncrona e retorna valores
        /// </summary>
        /// <param name="comando">Comando SQL a ser executado</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com enumerável dos resultados</returns>
        public abstract Task<List<T>> ExecutarComandoAsync<T>(string comando, CancellationToken cancellationToken = default);

        /// <summary>
        /// Executa comando SQL de forma assíncrona que não retorna valores (INSERT, UPDATE, DELETE)
        /// </summary>
        /// <param name="comando">Comando SQL a ser executado</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o número de registros afetados</returns>
        public abstract Task<int> ExecutarComandoAsync(string comando, CancellationToken cancellationToken = default);
        
        /// <summary>
        /// Fecha de forma assíncrona a conexão do banco de dados
        /// </summary>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task</returns>
        public abstract Task FecharConexaoAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Insere de forma assíncrona a 'Entidade' no banco de dados
        /// </summary>
        /// <param name="entidade">Entidade a ser inserida</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o número de registros afetados</returns>
        public abstract Task<int> InserirAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Insere de forma assíncrona a 'Entidade' no banco de dados e retorna o Id da entidade que foi criada
        /// </summary>
        /// <param name="entidade">Entidade a ser inserida</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o Id da entidade criada</returns>
        public abstract Task<long> InserirERetornarIdAsync<T>(T entidade, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Verifica de forma assíncrona se o objeto existe na base de dados, se sim atualiza o objeto senão cria o objeto
        /// </summary>
        /// <param name="objeto">Objeto a ser inserido ou atualizado</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o Id do objeto</returns>
        public abstract Task<long> InserirOuAtualizarObjetoAsync<T>(T objeto, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Insere de forma assíncrona vários registros na base de dados
        /// </summary>
        /// <param name="inserts">Lista de objetos a serem inseridos</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com o número de registros inseridos</returns>
        public abstract Task<long> InserirVariosRegistrosAsync<T>(List<T> inserts, CancellationToken cancellationToken = default) where T : class;

        /// <summary>
        /// Verifica de forma assíncrona se existe pelo menos um registro que atende ao predicado especificado
        /// </summary>
        /// <param name="predicate">Expressão lambda para filtrar os registros</param>
        /// <param name="cancellationToken">Token para cancelar a operação</param>
        /// <returns>Task com true se existe pelo menos um registro, senão false</returns>
        public abstract Task<bool> VerificarSeRegistroExisteAsync<T>(Expression<Func<T, bool>> predicate, CancellationToken cancellationToken = default) where T : class;
        #endregion

    }
}
