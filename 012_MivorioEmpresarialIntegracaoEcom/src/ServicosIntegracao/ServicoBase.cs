/*
 * Provides the shared machinery for each e-commerce integration service. It resolves the branch
 * configuration, builds an API client for the LojaIntegrada integrator from the branch keys, picks
 * the starting date from the last run of the matching group, and records results. A subclass runs
 * ExecutarIntegracao, adds failures to _logsErro and sets _quantidadeRegistrosIntegrados, then
 * calls FinalizarOperacao. That writes one success row when anything was integrated and one upsert
 * per error into the log tables, then clears both. Previously failed records are found again
 * through RetornarLogs, which reads unresolved error rows for the current service type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Ecommerce;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.Entidades;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public abstract class ServicoBase
    {
        #region Propriedades

        protected int _codigoUsuario;
        protected ConfiguracaoPedido _configuracaoFilial;
        /// <summary>
        /// Last-integration date of this service's group, read once at construction; null for
        /// service types outside the mapped groups.
        /// </summary>
        protected DateTime? _dataInicialPadrao;
        public IIntegradorApi ApiEcommerce { get; set; }

        protected IRepositorioBase _repositorio;    
        protected TipoServicoEcommerce _servicoAtual;
        protected int _quantidadeRegistrosIntegrados;
        /// <summary>
        /// Collected during a run and emptied by FinalizarOperacao after being written.
        /// </summary>
        protected List<LogErro> _logsErro = new List<LogErro>();
        #endregion

        #region Construtores

        /// <summary>
        /// The configuration is assigned before InicializarObjetos because both the date lookup and
        /// the API keys read it.
        /// </summary>
        protected ServicoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario, TipoServicoEcommerce tipoServico)
        {
            _configuracaoFilial = configuracaoFilial;
            InicializarObjetos(repositorioBase, codigoUsuario, tipoServico);
        }
        protected ServicoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario, TipoServicoEcommerce tipoServico)
        {
            _configuracaoFilial = new FaturamentoRepositorio(repositorioBase).ObterConfiguracoesPedido(codigoEmpresa, codigoFilial);
            InicializarObjetos(repositorioBase, codigoUsuario, tipoServico);
        }

        /// <summary>
        /// Sets only the repository. Configuration, service type, user and API client stay at their
        /// defaults, with the client and configuration left null.
        /// </summary>
        protected ServicoBase(IRepositorioBase repositorioBase)
        {
            _repositorio = repositorioBase;
        }
        #endregion

        #region Metodos Privados
        /// <summary>
        /// The four catalog types share the product date and the two order types share the order
        /// date. Any other type returns null.
        /// </summary>
        private DateTime? BuscarDataUltimaIntegracao()
        {
            switch (_servicoAtual)
            {
                case TipoServicoEcommerce.Categoria:
                case TipoServicoEcommerce.Marca:
                case TipoServicoEcommerce.Produto:
                case TipoServicoEcommerce.ImagemProduto:
                    return _configuracaoFilial.DataUltimaIntegracaoProdutoEcommerce;
                case TipoServicoEcommerce.PrecoProduto:
                    return _configuracaoFilial.DataUltimaIntegracaoPrecoEcommerce;
                case TipoServicoEcommerce.EstoqueProduto:
                    return _configuracaoFilial.DataUltimaIntegracaoEstoqueEcommerce;
                case TipoServicoEcommerce.Pedido:
                case TipoServicoEcommerce.PedidoExportacao:
                    return _configuracaoFilial.DataUltimaIntegracaoPedidoEcommerce;
            }
            return null;
        }

        private void InicializarObjetos(IRepositorioBase repositorioBase, int codigoUsuario, TipoServicoEcommerce tipoServico)
        {
            _repositorio = repositorioBase;
            _servicoAtual = tipoServico;
            _codigoUsuario = codigoUsuario;
            _dataInicialPadrao = BuscarDataUltimaIntegracao();
            ApiEcommerce = new IntegradorApi(TipoIntegrador.LojaIntegrada, RetornarChaves());
        }

        /// <summary>
        /// Returns the branch's API key, application token and invoice token, each tagged with the
        /// key type the client expects for it.
        /// </summary>
        private List<ChaveApi> RetornarChaves()
        {
            return new List<ChaveApi>
            {
                new ChaveApi { Chave = _configuracaoFilial.ChaveApi, Tipo = TipoChave.ApiKey },
                new ChaveApi { Chave = _configuracaoFilial.ChaveAplicacao, Tipo = TipoChave.ApiToken },
                new ChaveApi { Chave = _configuracaoFilial.ChaveApiNota, Tipo = TipoChave.ApiTokenNota },
            };
        }

        /// <summary>
        /// A success row is written only when the count is above zero. Errors are written one
        /// statement per entry, so three errors mean three queries.
        /// </summary>
        private void GravarLogs()
        {
            if (_quantidadeRegistrosIntegrados > 0)
            {
                _repositorio.Query(RetornarSqlCadastrarCadastroLogSucesso());
            }
           
            foreach (var log in _logsErro)
            {
                _repositorio.Query(RetornarSqlCadastrarAtualizarLOG(log));
            }
        }

        /// <summary>
        /// Updates the error row with the same service, company, branch, origin and record. It
        /// refreshes the error code, name, return text and updating user, and reopens the row with
        /// X_RESOLVIDA = 0. Creation date, creating user and parent record stay as first written.
        /// </summary>
        private string RetornarSqlAtualizarLog(LogErro log)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_EMPRESAS_ECOMMERCE_LOG_ERROS");
            // The "s" pattern gives yyyy-MM-ddTHH:mm:ss whatever the current culture is.
            sql.AppendLine("   SET DT_ATUALIZACAO = '" + System.DateTime.Now.ToString("s") + "',");
            sql.AppendLine($"       CD_USUARIOAT = {_codigoUsuario},");
            sql.AppendLine($"        NR_ERRO = {log.Erro.GetHashCode()},");
            sql.AppendLine("        DS_ERRO = '" + log.Erro.ToString() + "',");
            // Single quotes are removed so the message cannot close the SQL literal early; for
            // example it's becomes its.
            sql.AppendLine("        DS_RETORNO = '" + log.Retorno.Replace("'", "") + "',");
            sql.AppendLine("        X_RESOLVIDA = 0");
            sql.AppendLine($"WHERE NR_SERVICO = {_servicoAtual.GetHashCode()} AND");
            sql.AppendLine($"      CD_EMPRESA = {_configuracaoFilial.CodigoEmpresa} AND");
            sql.AppendLine($"        CD_FILIAL = {_configuracaoFilial.CodigoFilial} AND");
            sql.AppendLine($"      NR_ORIGEM = {log.Origem} AND");
            sql.AppendLine($"        CD_REGISTRO = {log.CodigoRegistro} ");

            return sql.ToString();
        }

        /// <summary>
        /// Inserts a new error row with both dates set to now and the current user as creator and
        /// updater. X_RESOLVIDA is the literal 0 in VALUES, and placeholders {0} to {12} follow the
        /// remaining columns in order.
        /// </summary>
        private string RetornarSqlCadastrarLog(LogErro log)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("INSERT INTO TBL_EMPRESAS_ECOMMERCE_LOG_ERROS("
                + "CD_EMPRESA                         ,"
                + "CD_FILIAL                         ,"
                + "NR_SERVICO                   ,"
                + "NR_ORIGEM                 ,"
                + "CD_REGISTRO_PAI        ,"
                + "CD_REGISTRO         ,"
                + "NR_ERRO                 ,"
                + "DS_ERRO                ,"
                + "DS_RETORNO                       ,"
                + "DT_CADASTRO                   ,"
                + "DT_ATUALIZACAO                ,"
                + "CD_USUARIO     ,"
                + "X_RESOLVIDA ,"
                + "CD_USUARIOAT    )");

            sql.AppendLine(string.Format(
                              "                                      VALUES({0},{1},{2},{3},{4},{5},{6},'{7}','{8}','{9}','{10}',{11},0,{12})",
                              _configuracaoFilial.CodigoEmpresa, _configuracaoFilial.CodigoFilial,
                              _servicoAtual.GetHashCode(), log.Origem.GetHashCode(),
                              log.CodigoRegistroPai, log.CodigoRegistro, log.Erro.GetHashCode(), log.Erro.ToString(),
                              log.Retorno.Replace("'", ""), System.DateTime.Now.ToString("s"),
                              System.DateTime.Now.ToString("s"), _codigoUsuario, _codigoUsuario));

            return sql.ToString();
        }

        /// <summary>
        /// Wraps the two statements in one T-SQL batch. IF EXISTS checks the same five-column key
        /// as the UPDATE's WHERE clause, so when the same record fails again, the row this code
        /// wrote is updated instead of a new one being added.
        /// </summary>
        private string RetornarSqlCadastrarAtualizarLOG(LogErro log)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("IF EXISTS (SELECT 1");
            sql.AppendLine("           FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS");
            sql.AppendLine($"           WHERE NR_SERVICO = {_servicoAtual.GetHashCode()} AND");
            sql.AppendLine($"               CD_EMPRESA = {_configuracaoFilial.CodigoEmpresa} AND");
            sql.AppendLine($"                   CD_FILIAL = {_configuracaoFilial.CodigoFilial} AND");
            sql.AppendLine($"                   NR_ORIGEM = {log.Origem} AND");
            sql.AppendLine($"                   CD_REGISTRO = {log.CodigoRegistro} )");
            sql.AppendLine("BEGIN");
            sql.AppendLine(RetornarSqlAtualizarLog(log));
            sql.AppendLine("END");
            sql.AppendLine("ELSE");
            sql.AppendLine("BEGIN");
            sql.AppendLine(RetornarSqlCadastrarLog(log));
            sql.AppendLine("END");
            return sql.ToString();
        }

        /// <summary>
        /// Inserts a summary row with the number of records integrated in this run; for example, 12
        /// categories gives NR_QUANTIDADE_REGISTROS = 12.
        /// </summary>
        private string RetornarSqlCadastrarCadastroLogSucesso()
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("INSERT INTO TBL_EMPRESAS_ECOMMERCE_LOG_SUCESSO("
                + "CD_EMPRESA                         ,"
                + "CD_FILIAL                         ,"
                + "NR_SERVICO                   ,"
                + "NR_QUANTIDADE_REGISTROS         ,"
                + "DT_CADASTRO                   ,"
                + "DT_ATUALIZACAO                ,"
                + "CD_USUARIO      ,CD_USUARIOAT)");
            sql.AppendLine(string.Format(
                               "                                        VALUES({0},{1},{2},{3},'{4}','{5}',{6},{7})",
              _configuracaoFilial.CodigoEmpresa, _configuracaoFilial.CodigoFilial,
              _servicoAtual.GetHashCode(), _quantidadeRegistrosIntegrados,
              System.DateTime.Now.ToString("s"), System.DateTime.Now.ToString("s"), _codigoUsuario, _codigoUsuario));
            return sql.ToString();
        }

        #endregion

        #region Metodos Protegidos

        /// <summary>
        /// Resetting the list and the counter after writing keeps a later run on the same instance
        /// from writing the same entries again.
        /// </summary>
        protected void FinalizarOperacao()
        {
            GravarLogs();
            _logsErro = new List<LogErro>();
            _quantidadeRegistrosIntegrados = 0;
        }

        /// <summary>
        /// The generated WHERE clause filters only by service type and the unresolved flag; company
        /// and branch are not part of it.
        /// </summary>
        protected List<Empresarial.Entities.Log.LogEcommerce> RetornarLogs()
        {
            return _repositorio.BuscarTodosPorQueryGerador<Empresarial.Entities.Log.LogEcommerce>(
                string.Format("NR_SERVICO = {0} AND X_RESOLVIDA = 0", _servicoAtual.GetHashCode())).ToList();
        }

        /// <summary>
        /// Joins the codes with commas, so [5, 9] yields WHERE CD_CODIGO IN (5,9).
        /// </summary>
        protected string RetornarSqlExclusaoRegistroLog(List<long> codigosLogs)
        {
            return new StringBuilder()
                .AppendLine("DELETE")
                .AppendLine("FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS")
                .AppendLine("WHERE CD_CODIGO IN ("+String.Join(",", codigosLogs)+")")
                .ToString();
        }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Builds a queue entry for this service's company, branch and type, marked as not
        /// finished.
        /// </summary>
        public IntegracaoFila RetornarIntegracaoFila()
        {
            return new IntegracaoFila
            {
                CodigoEmpresa = _configuracaoFilial.CodigoEmpresa,
                CodigoFilial = _configuracaoFilial.CodigoFilial,
                Finalizada = false,
                TipoServico = _servicoAtual
            };
        }

        /// <summary>
        /// ServicoIntegracao calls this with OpcaoIntegracao.Completa.
        /// </summary>
        public abstract bool ExecutarIntegracao(OpcaoIntegracao tipo);
        #endregion
    }
}
