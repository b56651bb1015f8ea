/*
 * Builds SQL text for the export side of the e-commerce order integration and runs it through the
 * inherited _repositorio. It reads invoices of paid orders, shipments waiting for tracking data,
 * cancelled and delivered orders and error-log rows, and it writes order situations and shipment
 * values back. The private Retornar* builders only produce text, and the protected Buscar*,
 * Atualizar* and Excluir* methods run it, so subclasses call only the latter. Every value is
 * formatted straight into the string, with enum members written as numbers. Code lists become IN
 * (...) clauses, so callers must pass at least one code for the statement to parse.
 */
namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using Mivorio.Ecommerce;
    using Mivorio.Ecommerce.Entidades;
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Entities;
    using Mivorio.Empresarial.Entities.Ecommerce;
    using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
    using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
    using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;

    #endregion

    /// <summary>
    /// Both constructors pass TipoServicoEcommerce.PedidoExportacao to ServicoBase, so every
    /// service derived from this class is tagged as order export.
    /// </summary>
    public abstract class ServicoPedidoExportacaoBase : ServicoBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// Used when the caller already holds the branch configuration.
        /// </summary>
        protected ServicoPedidoExportacaoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.PedidoExportacao)
        {
        }

        /// <summary>
        /// Used when only the company, branch and user codes are at hand.
        /// </summary>
        protected ServicoPedidoExportacaoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.PedidoExportacao)
        {
        }

        #endregion

        #region Sql

        /// <summary>
        /// Retorna a consulta sql para pesquisa de nota fiscais
        /// </summary>
        private string RetornarSqlPesquisaNotasFiscais()
        {
            var query = new StringBuilder();
            // Gives one row per invoice of each order that has an e-commerce record, so an order
            // with two invoices yields two rows. There is no WHERE here, and the last line uses
            // Append rather than AppendLine, so callers add their own filter after a line break.
            query.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.NR_CHAVE_NFE AS Chave,")
                 .AppendLine("       TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO_ECOMMERCE AS CodigoPedido,")
                 .AppendLine("       TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataNota,")
                 .AppendLine("       TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS Numero,")
                 .AppendLine("       TBL_NOTAS_FATURAMENTO.NR_SERIE_NF AS NumeroSerie")
                 .AppendLine("FROM TBL_PEDIDOS")
                 .AppendLine("INNER JOIN TBL_PEDIDOS_ECOMMERCE ON TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO = TBL_PEDIDOS.CD_PEDIDO")
                 .Append("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_PEDIDO = TBL_PEDIDOS.CD_PEDIDO");

            return query.ToString();
        }

        /// <summary>
        /// retorna a consulta sql com os filtros
        /// </summary>
        private string RetornarSqlPesquisaNotasFiscaisPorSituacao()
        {
            var query = new StringBuilder();
            // Keeps only invoices with a valid status whose e-commerce order is still in the Pago
            // situation.
            query.AppendLine(this.RetornarSqlPesquisaNotasFiscais())
                 .AppendLine(string.Format("WHERE TBL_PEDIDOS_ECOMMERCE.CD_SITUACAO_ECOMMERCE = {0} AND TBL_NOTAS_FATURAMENTO.CD_STATUS = {1}", SituacaoEcommerce.Pago.GetHashCode(), EStatusLancamento.Valido.GetHashCode()));

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql com os filtros
        /// </summary>
        private string RetornarSqlPesquisaNotasFiscaisPorCodigo(List<long> codigosPedidos)
        {
            var query = new StringBuilder();
            // Filters on the internal TBL_PEDIDOS.CD_PEDIDO, not on the e-commerce order code. For
            // example, [10, 12] gives "IN (10,12)".
            query.AppendLine(this.RetornarSqlPesquisaNotasFiscais())
                 .AppendLine("WHERE TBL_PEDIDOS.CD_PEDIDO IN (" + string.Join(",", codigosPedidos) + ") ");

            return query.ToString();
        }

        private string RetornarSqlAtualizacaoSituacaoPedidoEcommerce(List<long> codigosPedidos, SituacaoEcommerce sitacao)
        {
            var query = new StringBuilder();
            // Matches CD_PEDIDO_ECOMMERCE, so the list must hold e-commerce order codes and not
            // internal order codes.
            query.AppendLine("UPDATE TBL_PEDIDOS_ECOMMERCE")
                 .AppendLine(string.Format("SET CD_SITUACAO_ECOMMERCE = {0}", sitacao.GetHashCode()))
                 .AppendLine("WHERE CD_PEDIDO_ECOMMERCE IN (" + string.Join(",", codigosPedidos) + ")");

            return query.ToString();
        }

        private string RetornarSqlAtualizacaoSituacaoPedidoEcommerceFaturamento(List<int> codigosPedidos)
        {
            var query = new StringBuilder();
            // Same update as the one above, but the situation is fixed to Separado and the codes
            // come as int.
            query.AppendLine("UPDATE TBL_PEDIDOS_ECOMMERCE")
                 .AppendLine(string.Format("SET CD_SITUACAO_ECOMMERCE = {0}", SituacaoEcommerce.Separado.GetHashCode()))
                 .AppendLine("WHERE CD_PEDIDO_ECOMMERCE IN (" + string.Join(",", codigosPedidos) + ")");

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql com os filtros
        /// </summary>
        private string RetornarSqlPesquisaRegistrosLogPorSituacao(Erro codigoErro)
        {
            var query = new StringBuilder();
            // Selects log rows with this error number across every service and origin, since
            // NR_SERVICO is returned but not filtered.
            query.AppendLine("SELECT CD_CODIGO AS Codigo,")
                .AppendLine("       CD_REGISTRO AS CodigoRegistro,")
                .AppendLine("       CD_REGISTRO_PAI AS CodigoRegistroPai,")
                .AppendLine("       NR_ERRO AS Erro,")
                .AppendLine("       DS_RETORNO AS Retorno,")
                .AppendLine("       NR_ORIGEM AS Origem,")
                .AppendLine("       NR_SERVICO AS TipoServico")
                .AppendLine("FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS ")
                .AppendLine(string.Format("WHERE NR_ERRO = {0}", codigoErro.GetHashCode()));

            return query.ToString();
        }

        /// <summary>
        /// Retorna o comando sql de atualização dos dados de envio
        /// </summary>
        private string RetornarSqlAtualizacaoDadosEnvio(RastreamentoPedido rastreioRetorno, int codigoEnvio)
        {
            var query = new StringBuilder();
            // Both DT_CADASTRO and DT_ATUALIZACAO get the application's local DateTime.Now in the
            // sortable "s" form (yyyy-MM-ddTHH:mm:ss).
            query.AppendLine("UPDATE TBL_PEDIDOS_ECOMMERCE_ENVIOS")
                    .AppendLine(string.Format("SET NR_PRAZO_DIAS = {0},", rastreioRetorno.Prazo))
                    .AppendLine(string.Format(CultureInfo.InvariantCulture, "    VL_ENVIO = {0},", rastreioRetorno.Valor))
                    .AppendLine(string.Format("    DT_CADASTRO = '{0:s}',", DateTime.Now))
                    .AppendLine(string.Format("    DT_ATUALIZACAO = '{0:s}'", DateTime.Now))
                    .AppendLine(string.Format("WHERE CD_ENVIO = {0}", codigoEnvio));

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql de seleção dos rastreamentos
        /// </summary>
        private string RetornarSqlSelecaoRastreamentos()
        {
            var query = new StringBuilder();
            // This is the shared column list, ending without a line break. The pending-tracking
            // and by-code queries each append their own joins and WHERE.
            query.AppendLine("SELECT TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_ENVIO AS CodigoEnvio,")
                .AppendLine("       TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_PEDIDO AS CodigoPedido,")
                .AppendLine("       TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_EXTERNO AS CodigoExterno,")
                .AppendLine("       TBL_PEDIDOS_ECOMMERCE_ENVIOS.DS_OBJETO_RASTREAMENTO AS Objeto")
                .Append("FROM TBL_PEDIDOS_ECOMMERCE_ENVIOS");

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql com os filtros
        /// </summary>
        private string RetornarSqlPesquisaRastreiamentos()
        {
            var query = new StringBuilder();
            // A shipment is pending when it has a tracking object, VL_ENVIO is still 0, no
            // error-log row has CD_REGISTRO equal to its order (the LEFT JOIN with CD_CODIGO IS
            // NULL), and the order is not yet Enviado.
            query.AppendLine(this.RetornarSqlSelecaoRastreamentos())
                 .AppendLine("INNER JOIN TBL_PEDIDOS_ECOMMERCE ON TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO = TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_PEDIDO")
                 .AppendLine("LEFT JOIN TBL_EMPRESAS_ECOMMERCE_LOG_ERROS ON TBL_EMPRESAS_ECOMMERCE_LOG_ERROS.CD_REGISTRO = TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_PEDIDO")
                 .AppendLine(string.Format("WHERE DS_OBJETO_RASTREAMENTO IS NOT NULL AND VL_ENVIO = 0 AND CD_CODIGO IS NULL AND TBL_PEDIDOS_ECOMMERCE.CD_SITUACAO_ECOMMERCE <> {0}", SituacaoEcommerce.Enviado.GetHashCode()));

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql com os filtros
        /// </summary>
        private string RetornarSqlPesquisaRastreamentosPorCodigo(List<long> codigosPedidos)
        {
            var query = new StringBuilder();
            // The unqualified CD_PEDIDO resolves to the shipments table, because no other table is
            // joined here.
            query.AppendLine(this.RetornarSqlSelecaoRastreamentos())
                 .AppendLine("WHERE CD_PEDIDO IN (" + string.Join(",", codigosPedidos) + ")");

            return query.ToString();
        }

        /// <summary>
        /// Retorna a consulta sql para pesquisa de pedidos cancelados
        /// </summary>
        private string RetornarSqlPesquisaPedidosCancelados()
        {
            var query = new StringBuilder();
            // Returns internal TBL_PEDIDOS.CD_PEDIDO values. The query has no DISTINCT, so an
            // order with several matching invoices appears once per invoice.
            query.AppendLine("SELECT TBL_PEDIDOS.CD_PEDIDO")
                 .AppendLine("FROM TBL_PEDIDOS")
                 .AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_PEDIDO = TBL_PEDIDOS.CD_PEDIDO")
                 .AppendLine("INNER JOIN TBL_PEDIDOS_ECOMMERCE ON TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO = TBL_PEDIDOS.CD_PEDIDO")
                 .AppendLine(string.Format("WHERE (TBL_NOTAS_FATURAMENTO.CD_STATUS = {0} OR TBL_PEDIDOS.CD_STATUS = {1})", (int)EStatusLancamento.Cancelada, (int)EStatusLancamento.Cancelada))
                 .AppendLine(string.Format("      AND TBL_PEDIDOS_ECOMMERCE.CD_SITUACAO_ECOMMERCE <> {0}", SituacaoEcommerce.Cancelado.GetHashCode()));

            return query.ToString();
        }

        private string RetornarSqlPesquisaCodigosPedidosEntregues()
        {
            var query = new StringBuilder();

            // Returns e-commerce order codes of shipments flagged X_ENTREGUE = 1.
            query.AppendLine("SELECT CD_PEDIDO_ECOMMERCE");
            query.AppendLine("FROM TBL_PEDIDOS_ECOMMERCE_ENVIOS");
            query.AppendLine("INNER JOIN TBL_PEDIDOS_ECOMMERCE ON TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO = TBL_PEDIDOS_ECOMMERCE_ENVIOS.CD_PEDIDO");
            query.AppendLine("WHERE X_ENTREGUE = 1");
            // When _dataInicialPadrao has no value, only a blank line is added and every delivered
            // shipment qualifies. Otherwise only shipments updated after that moment are kept.
            query.AppendLine(" " + (!_dataInicialPadrao.HasValue ? "" : string.Format("AND TBL_PEDIDOS_ECOMMERCE_ENVIOS.DT_ATUALIZACAO > '{0:s}'", _dataInicialPadrao.Value)));
            // Grouping leaves one row per e-commerce order, even when the order has several
            // delivered shipments.
            query.AppendLine("GROUP BY CD_PEDIDO_ECOMMERCE");

            return query.ToString();
        }

        #endregion

        #region  buscar

        /// <summary>
        /// Busca os dados das notas fiscais e retorna uma lista de registros
        /// </summary>
        protected List<NotaFiscal> BuscarNotasFiscais()
        {
            // Invoices of paid orders with valid status, one entry per invoice.
            return _repositorio.BuscarTodosPorQuery<NotaFiscal>(this.RetornarSqlPesquisaNotasFiscaisPorSituacao())
                               .ToList();
        }

        /// <summary>
        /// Busca os dados dos logs de acordo com a mensagem de retorno
        /// </summary>
        protected List<LogErro> BuscarCodigosLogPorErro(Erro codigoErro)
        {
            // Returns every log row with the given error number. The selected columns are aliased
            // to LogErro property names.
            return _repositorio.BuscarTodosPorQuery<LogErro>(this.RetornarSqlPesquisaRegistrosLogPorSituacao(codigoErro))
                               .ToList();
        }

        /// <summary>
        /// Busca os dados das notas fiscais e retorna uma lista de registros
        /// </summary> 
        protected List<NotaFiscal> BuscarNotasFiscaisPorCodigo(List<long> codigosPedidos)
        {
            return _repositorio.BuscarTodosPorQuery<NotaFiscal>(this.RetornarSqlPesquisaNotasFiscaisPorCodigo(codigosPedidos))
                               .ToList();
        }

        /// <summary>
        /// Busca os dados de rastreamento e retorna uma lista de registros
        /// </summary>
        protected List<RastreamentoPedido> BuscarDadosRastreamentos()
        {
            return _repositorio.BuscarTodosPorQuery<RastreamentoPedido>(this.RetornarSqlPesquisaRastreiamentos())
                               .ToList();
        }

        /// <summary>
        /// Busca os dados de rastreamento e retorna uma lista de registros com os codigos informados
        /// </summary>
        protected List<RastreamentoPedido> BuscarDadosRastreamentosPorCodigo(List<long> codigosPedidos)
        {
            return _repositorio.BuscarTodosPorQuery<RastreamentoPedido>(this.RetornarSqlPesquisaRastreamentosPorCodigo(codigosPedidos))
                               .ToList();
        }

        /// <summary>
        /// Busca os códigos dos pedidos no faturamento ja cancelados
        /// </summary>
        protected List<long> BuscarCodigosPedidosCancelados()
        {
            // The query selects a single column, so each row maps directly to a long holding an
            // internal order code.
            return _repositorio.BuscarTodosPorQuery<long>(this.RetornarSqlPesquisaPedidosCancelados())
                               .ToList();
        }

        protected List<long> BuscarCodigosPedidosEntregues()
        {
            var query = RetornarSqlPesquisaCodigosPedidosEntregues();
            // Yields e-commerce order codes, which is the kind of code
            // AtualizarSituacaoPedidosEcommerce expects.
            return _repositorio.BuscarTodosPorQuery<long>(query)
                               .ToList();
        }
        #endregion

        #region Metodos gerais
        protected void ExcluirRegistrosLogs(List<long> codigosLogs)
        {
            // Runs the statement built by RetornarSqlExclusaoRegistroLog from the given log codes.
            _repositorio.Query(this.RetornarSqlExclusaoRegistroLog(codigosLogs));
        }
        protected void AtualizarSituacaoPedidosEcommerce(List<long> lists, SituacaoEcommerce sitacao)
        {
            // The list must hold e-commerce order codes, because the update matches
            // CD_PEDIDO_ECOMMERCE.
            _repositorio.Query(this.RetornarSqlAtualizacaoSituacaoPedidoEcommerce(lists, sitacao));
        }

        protected void AtualizarSituacaoPedidoEcommerceFaturamento(List<int> codigosPedidos)
        {
            // Moves the given e-commerce orders to Separado.
            _repositorio.Query(this.RetornarSqlAtualizacaoSituacaoPedidoEcommerceFaturamento(codigosPedidos));
        }

        protected void AtualizarDadosEnvio(RastreamentoPedido rastreioRetorno, int codigoEnvio)
        {
            // Once Valor is above 0, the shipment no longer meets VL_ENVIO = 0 and drops out of
            // BuscarDadosRastreamentos. A value of 0 leaves it pending.
            _repositorio.Query(this.RetornarSqlAtualizacaoDadosEnvio(rastreioRetorno, codigoEnvio));
        }
        #endregion
    }
}
