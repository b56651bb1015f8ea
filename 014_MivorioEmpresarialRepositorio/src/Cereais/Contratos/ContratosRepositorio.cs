/*
 * Reads and changes grain contract rows in TBL_CEREAIS_CONTRATOS, along with their installment
 * rows, linked payable titles and related operation, configuration and note lookups. Every public
 * method either hands an entity or condition text to the shared IRepositorioBase or builds a SQL
 * string with StringBuilder and runs it through BuscarPorQuery, BuscarTodosPorQuery or
 * ExecutarComando. Arguments are written straight into the SQL text, and decimals have their comma
 * replaced by a dot so that the literal uses a dot as the decimal separator. Some steps depend on
 * other queries: status changes first read the contract type, and installment inserts look up each
 * contract's wallet code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Cereais;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Cereais.Contratos.Consultas;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Cereais.Contratos
{
    /// <summary>
    /// Stateless apart from the repository it wraps, so one instance can serve any number of calls.
    /// </summary>
    public class ContratosRepositorio
    {

        #region Construtores

        /// <summary>
        /// Set once by a constructor and used by every method to run queries and commands.
        /// </summary>
        private readonly IRepositorioBase _repositorio;

        /// <summary>
        /// Uses the instance exposed by RepositorioBaseEmpresarial.ObterInstancia.
        /// </summary>
        public ContratosRepositorio()
        {
            _repositorio = RepositorioBaseEmpresarial.ObterInstancia;
        }

        /// <summary>
        /// Lets the caller supply the repository, for example a substitute in tests. The argument
        /// is stored as given.
        /// </summary>
        public ContratosRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorio = repositorioBase;
        }

        #endregion

        #region Busca

        /// <summary>
        /// Passes the contract code as a key to the repository's generated query and returns the
        /// mapped ContratoRcv.
        /// </summary>
        public ContratoRcv ObterContratoRcv(int codigoContrato)
        {
            return _repositorio.BuscarPorQueryGerador<ContratoRcv>(codigoContrato);
        }

        /// <summary>
        /// Builds a single-contract read that joins the contract to its lookup tables and returns
        /// the names and codes as DadosContratoRcv. The aliases after AS must match
        /// DadosContratoRcv property names for the mapping to fill them.
        /// </summary>
        public DadosContratoRcv ObterDadosContratoRcv(int codigoContrato)
        {
            var sqlBuilder = new StringBuilder();
            sqlBuilder.AppendLine("SELECT TBL_CEREAIS_CONTRATOS.CD_CONTRATO AS Codigo,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_ENTIDADE AS CodigoEntidade,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_MATERIAL AS CodigoMaterial,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_CARTEIRA AS CodigoCarteira,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_USUARIO AS CodigoUsuario,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_USUARIOAT AS CodigoUsuarioAt,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_EMISSAO AS DataEmissao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_CADASTRO AS DataCadastro,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_ATUALIZACAO AS DataAtualizacao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.NR_QUANTIDADE AS Quantidade,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_UNITARIO AS ValorUnitario,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_TOTAL AS Valor,");
            sqlBuilder.AppendLine("    TBL_ENTIDADES.DS_ENTIDADE AS Entidade,");
            sqlBuilder.AppendLine("    TBL_MATERIAIS.DS_MATERIAL AS Material,");
            sqlBuilder.AppendLine("    TBL_FINANCEIRO_CARTEIRA.DS_CARTEIRA AS Careteira,");
            sqlBuilder.AppendLine("    TBL_FINANCEIRO_FORMAS_PAGAMENTO.DS_FORMA_PAGAMENTO AS FormaPagamento,");
            sqlBuilder.AppendLine("    TBL_USUARIOS_AT.DS_LOGIN AS Login,");
            sqlBuilder.AppendLine("    TBL_USUARIOS.DS_LOGIN AS LoginAtualizou,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DS_OBS AS Observacao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.NR_QUANTIDADE_TOTAL_ARMAZENADA_CONTRATO AS QuantidadeTotalArmazenadaContrato,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.NR_QUANTIDADE_TOTAL_ARMAZENADA_SAIDA_CONTRATO AS QuantidadeTotalArmazenadaSaidaContrato,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.NR_TIPO_CONTRATO AS TipoContrato,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_UNIDADE_PRODUTIVA AS CodigoUnidadeProdutiva,");
            sqlBuilder.AppendLine("    TBL_CLIENTES_INSCRICOES_PRODUTOR.DS_DESCRICAO AS UnidadeProdutiva,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_STATUS AS CodigoStatus,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.AL_FUNRURAL AS AliquotaFunrural,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_FUNRURAL AS ValorFunrural,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_SENAR AS ValorSenar,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.AL_SENAR AS AliquotaSenar,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.AL_ROYALTIES AS AliquotaRoyalties,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_TOTAL_RCV AS ValorTotalRcv,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.X_DESCONTO_FUNRURAL AS DescontoFunrural,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_ROYALTIES AS ValorRoyalties,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_USUARIO_AUTORIZOU_CREDITO AS CodigoUsuarioAutorizouCredito,");
            // Remaining balance is contracted quantity minus quantity already stored. For example,
            // 1000 contracted and 400 stored gives 600. This column keeps the alias VL_SALDO
            // rather than a property-style name.
            sqlBuilder.AppendLine("    (NR_QUANTIDADE - NR_QUANTIDADE_TOTAL_ARMAZENADA_CONTRATO) AS VL_SALDO,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.X_DESCONTO_SENAR AS DescontoSenar,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_USUARIO_MOTIVO_CANCELAMENTO AS CodigoUsuarioMotivoCancelamento,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_MOTIVO_CANCELAMENTO AS DataMotivoCancelamento,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_OPERACAO_COMPRA AS CodigoOperacaoCompra,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_OPERACOES_COMPRA.DS_OPERACAO AS OperacaoCompra,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_OPERACAO_DEVOLUCAO AS CodigoOperacaoDevolucao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_OPERACOES_DEVOLUCAO.DS_OPERACAO AS OperacaoDevolucao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_SAFRA AS CodigoSafra,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_SAFRAS.DS_SAFRA AS Safra,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_UNITARIO_DEVOLUCAO AS ValorUnitarioDevolucao,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_FRETE AS CodigoFrete,");
            sqlBuilder.AppendLine("    TBL_FRETES.DS_FRETE AS Frete,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.VL_FRETE AS ValorFrete,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_BLOQUEIO_SALDO AS DataBloqueioSaldo,");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.DT_FATURAMENTO AS DataFaturamento, ");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.NR_MONSANTO_SOJA AS NumeroMonsantoSoja, ");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.X_MONSANTO_RESULTADO_TESTE AS NumeroMonsantoResultadoTeste, ");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_MONSANTO_OUTRO_RECEBEDOR AS CodigoMonsantoOutroRecebedor, ");
            sqlBuilder.AppendLine("    TBL_CEREAIS_CONTRATOS.CD_LAVOURA AS CodigoLavoura ");
            // The joins are nested: the ON at the end of the TBL_USUARIOS_AT line ties
            // TBL_USUARIOS to the whole inner group through CD_USUARIOAT. The TBL_USUARIOS_AT
            // alias is joined through CD_USUARIO and supplies Login, while TBL_USUARIOS supplies
            // LoginAtualizou. Because these are inner joins, a contract lacking a matching entity,
            // material or either user yields no row.
            sqlBuilder.AppendLine("FROM TBL_USUARIOS");
            sqlBuilder.AppendLine("INNER JOIN TBL_ENTIDADES");
            sqlBuilder.AppendLine("INNER JOIN TBL_CEREAIS_CONTRATOS ON TBL_ENTIDADES.CD_ENTIDADE = TBL_CEREAIS_CONTRATOS.CD_ENTIDADE");
            sqlBuilder.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_CEREAIS_CONTRATOS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sqlBuilder.AppendLine("INNER JOIN TBL_USUARIOS TBL_USUARIOS_AT ON TBL_CEREAIS_CONTRATOS.CD_USUARIO = TBL_USUARIOS_AT.CD_CODUSUARIO ON TBL_USUARIOS.CD_CODUSUARIO = TBL_CEREAIS_CONTRATOS.CD_USUARIOAT");
            // The remaining joins are LEFT joins, so a missing wallet, payment method, producer
            // unit, operation, harvest or freight leaves only that name null.
            sqlBuilder.AppendLine("LEFT OUTER JOIN TBL_FINANCEIRO_CARTEIRA ON TBL_CEREAIS_CONTRATOS.CD_CARTEIRA = TBL_FINANCEIRO_CARTEIRA.CD_CARTEIRA");
            sqlBuilder.AppendLine("LEFT OUTER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_CEREAIS_CONTRATOS.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            sqlBuilder.AppendLine("LEFT JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR ON TBL_CEREAIS_CONTRATOS.CD_UNIDADE_PRODUTIVA = TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_ID");
            // TBL_CEREAIS_OPERACOES is joined twice under two aliases, once for the purchase
            // operation and once for the return operation.
            sqlBuilder.AppendLine("LEFT JOIN TBL_CEREAIS_OPERACOES TBL_CEREAIS_OPERACOES_COMPRA ON TBL_CEREAIS_OPERACOES_COMPRA.CD_OPERACAO = TBL_CEREAIS_CONTRATOS.CD_OPERACAO_COMPRA");
            sqlBuilder.AppendLine("LEFT JOIN TBL_CEREAIS_OPERACOES TBL_CEREAIS_OPERACOES_DEVOLUCAO ON TBL_CEREAIS_OPERACOES_DEVOLUCAO.CD_OPERACAO = TBL_CEREAIS_CONTRATOS.CD_OPERACAO_DEVOLUCAO");
            sqlBuilder.AppendLine("LEFT JOIN TBL_CEREAIS_SAFRAS ON TBL_CEREAIS_SAFRAS.CD_SAFRA = TBL_CEREAIS_CONTRATOS.CD_SAFRA");
            sqlBuilder.AppendLine("LEFT JOIN TBL_FRETES ON TBL_FRETES.CD_FRETE = TBL_CEREAIS_CONTRATOS.CD_FRETE");
            sqlBuilder.AppendLine($"WHERE CD_CONTRATO = {codigoContrato}");

            return _repositorio.BuscarPorQuery<DadosContratoRcv>(sqlBuilder.ToString());
        }

        #endregion

        #region Persistencia

        /// <summary>
        /// Inserts the contract through the repository and returns the int that InserirGerador
        /// gives back.
        /// </summary>
        public int GravarContratoRcv(ContratoRcv contrato)
        {
            return _repositorio.InserirGerador(contrato);
        }

        /// <summary>
        /// Saves the changed contract by passing it to the repository's Alterar.
        /// </summary>
        public void AlterarContratoRcv(ContratoRcv contrato)
        {
            _repositorio.Alterar(contrato);
        }

        /// <summary>
        /// Lists contracts for a grid, with a readable origin label per contract type. The inner
        /// joins drop contracts without a matching entity or material. The LEFT JOIN keeps
        /// contracts without a producer unit, whose UnidadeProdutiva comes back null.
        /// </summary>
        public IEnumerable<ContratoPendente> ObterContratosPendentes(string filtros)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_CEREAIS_CONTRATOS.CD_CONTRATO AS Codigo,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS Produtor,	");
            sql.AppendLine("	TBL_CLIENTES_INSCRICOES_PRODUTOR.DS_DESCRICAO AS UnidadeProdutiva,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS Produto,");
            // Only types 0 to 3 get a label. Any other NR_TIPO_CONTRATO value leaves Origem null
            // because the CASE has no ELSE.
            sql.AppendLine("CASE");
            sql.AppendLine("		WHEN TBL_CEREAIS_CONTRATOS.NR_TIPO_CONTRATO = 0 THEN");
            sql.AppendLine("			'0 - Armazenagem'");
            sql.AppendLine("		WHEN TBL_CEREAIS_CONTRATOS.NR_TIPO_CONTRATO = 1 THEN");
            sql.AppendLine("			'1 - Venda'");
            sql.AppendLine("		WHEN TBL_CEREAIS_CONTRATOS.NR_TIPO_CONTRATO = 2 THEN");
            sql.AppendLine("			'2 - RCV Interno'");
            sql.AppendLine("		WHEN TBL_CEREAIS_CONTRATOS.NR_TIPO_CONTRATO = 3 THEN");
            sql.AppendLine("			'3 - RCV Externo'");
            sql.AppendLine("		END AS Origem,");
            sql.AppendLine("	TBL_CEREAIS_CONTRATOS.CD_STATUS AS Status,");
            sql.AppendLine("	TBL_CEREAIS_CONTRATOS.DT_EMISSAO AS DataEmissao,");
            sql.AppendLine("	TBL_CEREAIS_CONTRATOS.VL_TOTAL AS ValorTotal");
            sql.AppendLine("FROM TBL_CEREAIS_CONTRATOS");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_CEREAIS_CONTRATOS.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_CEREAIS_CONTRATOS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_CLIENTES_INSCRICOES_PRODUTOR");
            sql.AppendLine("	ON TBL_CLIENTES_INSCRICOES_PRODUTOR.CD_ID = TBL_CEREAIS_CONTRATOS.CD_UNIDADE_PRODUTIVA");
            // The always-true condition on a positive code lets the caller's filter text be
            // appended directly. That text must therefore start with AND, OR or a clause such as
            // ORDER BY.
            sql.AppendLine("WHERE TBL_CEREAIS_CONTRATOS.CD_CONTRATO > 0");
            // A null filtros adds an empty line, so the query returns every contract with a
            // positive code.
            sql.AppendLine($"{filtros ?? ""}");

            return _repositorio.BuscarTodosPorQuery<ContratoPendente>(sql.ToString());
        }

        /// <summary>
        /// The producer's stock balance for one material in one company and branch is the net
        /// weight of status-2 movements whose operation has CD_ESTOQUE = 1, minus the net weight of
        /// those with CD_ESTOQUE = 2. For example, 30000 in and 12000 out gives 18000.
        /// </summary>
        public decimal ObterSaldoProdutor (int codigoFilial, int codigoEmpresa, int codigoEntidade, int codigoMaterial)
        {
            var sqlBuilder = new StringBuilder();

            // The inner ISNULL treats null weights as zero. The outer ISNULL turns an empty SUM
            // into 0, so a producer with no movements gets 0 rather than null.
            sqlBuilder.AppendLine("SELECT (SELECT ISNULL(SUM(ISNULL(TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.NR_PESO_LIQUIDO, 0)) , 0)");
            sqlBuilder.AppendLine("          FROM TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA");
            sqlBuilder.AppendLine("          JOIN TBL_CEREAIS_OPERACOES ON TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_OPERACAO = TBL_CEREAIS_OPERACOES.CD_OPERACAO");
            sqlBuilder.AppendLine("         WHERE (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_STATUS = 2)");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_PRODUTO = {codigoMaterial})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_EMPRESA = {codigoEmpresa})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_FILIAL = {codigoFilial})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_ENTIDADE = {codigoEntidade})");
            sqlBuilder.AppendLine("           AND (TBL_CEREAIS_OPERACOES.CD_ESTOQUE = 1))");
            // The two subqueries differ only in the CD_ESTOQUE value, so a filter changed in one
            // must also be changed in the other.
            sqlBuilder.AppendLine("        -");
            sqlBuilder.AppendLine("       (SELECT ISNULL(SUM(ISNULL(TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.NR_PESO_LIQUIDO, 0)) , 0)");
            sqlBuilder.AppendLine("          FROM TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA");
            sqlBuilder.AppendLine("          JOIN TBL_CEREAIS_OPERACOES ON TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_OPERACAO = TBL_CEREAIS_OPERACOES.CD_OPERACAO");
            sqlBuilder.AppendLine("         WHERE (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_STATUS = 2)");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_PRODUTO = {codigoMaterial})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_EMPRESA = {codigoEmpresa})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_FILIAL = {codigoFilial})");
            sqlBuilder.AppendLine($"           AND (TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_ENTIDADE = {codigoEntidade})");
            sqlBuilder.AppendLine("           AND (TBL_CEREAIS_OPERACOES.CD_ESTOQUE = 2))");

            return _repositorio.BuscarPorQuery<decimal>(sqlBuilder.ToString());
        }

        /// <summary>
        /// Sums NR_QUANTIDADE over contracts with status 3 for the material and entity. Status 3 is
        /// the status for which AdicionarBloqueioSaldoFaturamento stamps DT_FATURAMENTO. COALESCE
        /// returns 0 when no contract matches.
        /// </summary>
        public decimal ObterSaldoProdutoFaturado(int codigoEmpresa, int codigoFilial, int codigoEntidade, int codigoMaterial, int? unidadeProdutiva)
        {
            var sqlBuilder = new StringBuilder(126);
            sqlBuilder.AppendLine("SELECT COALESCE(SUM(NR_QUANTIDADE),0)");
            sqlBuilder.AppendLine("FROM TBL_CEREAIS_CONTRATOS");
            sqlBuilder.AppendLine("WHERE CD_STATUS = 3");
            sqlBuilder.AppendLine($"  AND CD_MATERIAL = {codigoMaterial}");
            sqlBuilder.AppendLine($"  AND CD_ENTIDADE = {codigoEntidade}");
            // Without a producer unit the sum covers all of the entity's units. With one, it
            // covers only that unit.
            if (unidadeProdutiva.HasValue) sqlBuilder.AppendLine($"  AND CD_UNIDADE_PRODUTIVA = {unidadeProdutiva}");
            return _repositorio.BuscarPorQuery<decimal>(sqlBuilder.ToString());
        }

        /// <summary>
        /// Works like ObterSaldoProdutoFaturado but sums status-2 contracts. Status 2 is the status
        /// that, for internal contracts, gets DT_BLOQUEIO_SALDO stamped and DT_FATURAMENTO cleared.
        /// </summary>
        public decimal ObterQuantidadeBloqueada(int codigoEntidade, int codigoMaterial, int? unidadeProdutiva)
        {
            var sqlBuilder = new StringBuilder(126);
            sqlBuilder.AppendLine("SELECT COALESCE(SUM(NR_QUANTIDADE),0)");
            sqlBuilder.AppendLine("FROM TBL_CEREAIS_CONTRATOS");
            sqlBuilder.AppendLine("WHERE CD_STATUS = 2");
            sqlBuilder.AppendLine($"  AND CD_MATERIAL = {codigoMaterial}");
            sqlBuilder.AppendLine($"  AND CD_ENTIDADE = {codigoEntidade}");
            if (unidadeProdutiva.HasValue) sqlBuilder.AppendLine($"  AND CD_UNIDADE_PRODUTIVA = {unidadeProdutiva}");
            return _repositorio.BuscarPorQuery<decimal>(sqlBuilder.ToString());
        }

        /// <summary>
        /// Selects launch codes of payable titles linked to the contract through CD_RCV. The inner
        /// join to the write-off table keeps only titles with at least one write-off row.
        /// </summary>
        public int ValidarContasApagarBaixado(int codigoContrato)
        {
            var sqlBuilder = new StringBuilder();
            sqlBuilder.AppendLine("SELECT TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            sqlBuilder.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR");
            sqlBuilder.AppendLine("INNER JOIN TBL_CEREAIS_CONTRATOS ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_RCV =TBL_CEREAIS_CONTRATOS.CD_CONTRATO");
            sqlBuilder.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO");

            sqlBuilder.AppendLine("WHERE CD_CONTRATO = " + codigoContrato);

            return _repositorio.BuscarPorQuery<int>(sqlBuilder.ToString());
        }

        /// <summary>
        /// Changes a contract's status. For type-2 contracts ('2 - RCV Interno' in
        /// ObterContratosPendentes) it also sets or clears the block and billing dates in the same
        /// UPDATE.
        /// </summary>
        public void AlterarStatusContrato(int codigoContrato, int statusContrato)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_CEREAIS_CONTRATOS ");
            sql.AppendLine($"SET CD_STATUS = {statusContrato} ");
            // ValidarTipoInterno runs its own query before the UPDATE is sent. Its fragments begin
            // with a comma, so they must be appended after the SET line and before the WHERE line.
            if (ValidarTipoInterno(codigoContrato)) AdicionarBloqueioSaldoFaturamento(statusContrato, sql);
            sql.AppendLine($" WHERE CD_CONTRATO = {codigoContrato} ");

            _repositorio.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Appends extra SET assignments that depend on the new status. 1 clears the block date. 2
        /// sets the block date and clears the billing date. 3 sets the billing date. 4 clears both.
        /// Any other status adds nothing.
        /// </summary>
        private void AdicionarBloqueioSaldoFaturamento(int statusContrato, StringBuilder sql)
        {
            switch (statusContrato)
            {
                case 1:
                    sql.AppendLine(", DT_BLOQUEIO_SALDO = null ");
                    break;
                case 2:
                    // The "s" format writes today's date at midnight as a sortable,
                    // culture-independent ISO-style string, which the SQL expects inside quotes.
                    sql.AppendLine($", DT_BLOQUEIO_SALDO = '{DateTime.Today:s}' ");
                    sql.AppendLine(", DT_FATURAMENTO = null ");
                    break;
                case 3:
                    sql.AppendLine($", DT_FATURAMENTO = '{DateTime.Today:s}' ");
                    break;
                case 4:
                    sql.AppendLine(", DT_BLOQUEIO_SALDO = null ");
                    sql.AppendLine(", DT_FATURAMENTO = null ");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the contract's type and reports whether it equals 2.
        /// </summary>
        private bool ValidarTipoInterno(int codigoContrato)
        {
            var tipoContrato = _repositorio.BuscarPorQuery<int>($"SELECT NR_TIPO_CONTRATO FROM TBL_CEREAIS_CONTRATOS WHERE CD_CONTRATO = {codigoContrato}");
            return tipoContrato == 2;
        }

        // Metodo para atualizar o valor total do contrato
        public void AtualizarValorContratoDescontoRoyalties(int codigoContrato, decimal valorContrato)
        {
            // The decimal is formatted with the current culture, and its comma is replaced by a
            // dot, so a value such as 1234,56 is sent as 1234.56.
            _repositorio.ExecutarComando($"UPDATE TBL_CEREAIS_CONTRATOS SET VL_TOTAL_RCV = {valorContrato.ToString().Replace(",",".")} WHERE CD_CONTRATO = {codigoContrato}");
        }

        #region Livro Caixa
        /// <summary>
        /// Counts distinct installment numbers among the write-offs of payable titles linked to the
        /// contract. DISTINCT stops the join to the parcels table from repeating rows. Because only
        /// NR_PARCELA is counted, installment 1 of two different titles counts once.
        /// </summary>
        public int ObterQuantidadeTitulosBaixados(int codigoContrato)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("    COUNT(DISTINCT TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.NR_PARCELA)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ON TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_CEREAIS_CONTRATOS ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_RCV = TBL_CEREAIS_CONTRATOS.CD_CONTRATO");
            sql.AppendLine($"    WHERE TBL_CEREAIS_CONTRATOS.CD_CONTRATO = {codigoContrato}");

            return _repositorio.BuscarPorQuery<int>(sql.ToString());
        }
        #endregion

        #region Parcelas
        /// <summary>
        /// Deletes one installment row identified by the contract code and installment number. A
        /// null contract throws when Codigo is read.
        /// </summary>
        public void ExcluirParcela(ContratoRcv contrato, int numeroParcela)
        {
            _repositorio.ExecutarComando($"DELETE FROM TBL_CEREAIS_CONTRATOS_PARCELAS WHERE CD_CONTRATO = {contrato.Codigo} AND NR_PARCELA = {numeroParcela}");
        }

        /// <summary>
        /// Deletes every installment row of the contract, for example before GravarParcelas writes
        /// a new set.
        /// </summary>
        public void ExcluirParcelas(ContratoRcv contrato)
        {
            _repositorio.ExecutarComando($"DELETE FROM TBL_CEREAIS_CONTRATOS_PARCELAS WHERE CD_CONTRATO = {contrato.Codigo}");
        }

        /// <summary>
        /// Writes all installments in one multi-row INSERT. The early return matters because an
        /// empty list would leave VALUES with nothing after it.
        /// </summary>
        public void GravarParcelas(IEnumerable<PagamentoParcela> parcelas)
        {
            if (!parcelas.Any()) return;

            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO TBL_CEREAIS_CONTRATOS_PARCELAS(                                               CD_CARTEIRA,        CD_CONTRATO,          CD_USUARIO,                 CD_USUARIOAT,              DS_OBSERVACOES,   DT_ATUALIZACAO,                      DT_CADASTRO,                      DT_VENCIMENTO,                      NR_PARCELA,        VL_PARCELA) VALUES");
            // For each installment, ObterDadosContratoRcv runs a full contract query with
            // CodigoLancamento as the contract code, to fetch the wallet code. Three installments
            // therefore cost three reads plus one insert. CodigoLancamento is also written as
            // CD_CONTRATO, the observation is an empty string, dates use the "s" format and the
            // value's comma becomes a dot.
            sql.AppendLine(
                string.Join(", ", parcelas.Select(x => $"   ({ObterDadosContratoRcv(x.CodigoLancamento).CodigoCarteira}, {x.CodigoLancamento}, {x.CodigoUsuario}, {x.CodigoUsuarioAtualizou}, '{string.Empty}', '{x.DataAtualizacao:s}', '{x.DataCadastro:s}', '{x.DataVencimento:s}', {x.NumeroParcela}, {x.Valor.ToString().Replace(",", ".")})"))
            );

            _repositorio.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// COUNT(NR_PARCELA) counts the contract's installment rows that have a non-null number. A
        /// contract with no installments gives 0.
        /// </summary>
        public int ObterQuantidadeParcelasContratoRcv(int codigoContrato)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT COUNT(NR_PARCELA)");
            sql.AppendLine("FROM TBL_CEREAIS_CONTRATOS_PARCELAS");
            sql.AppendLine($"    WHERE CD_CONTRATO = {codigoContrato}");

            return _repositorio.BuscarPorQuery<int>(sql.ToString());
        }

        #endregion Parcelas

        /// <summary>
        /// Removes the payable titles linked to the contract through CD_RCV, together with their
        /// installments. The installments must be deleted first, because their delete finds them
        /// through the title join; once the titles are gone, that delete would match nothing.
        /// </summary>
        public void DeletarContasAPagar(int codigoContrato)
        {
            _repositorio.ExecutarComando(ObterSQLDeletarParcelasAPagar(codigoContrato));
            _repositorio.ExecutarComando(ObterSQLDeletarTituloAPagar(codigoContrato));
        }

        /// <summary>
        /// Uses the DELETE ... FROM ... JOIN form so that rows of the parcels table can be chosen
        /// by a condition on the contract table.
        /// </summary>
        private string ObterSQLDeletarParcelasAPagar(int codigoContrato)
        {
            var sql = new StringBuilder(350);
            sql.AppendLine("DELETE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_CEREAIS_CONTRATOS ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_RCV = TBL_CEREAIS_CONTRATOS.CD_CONTRATO");

            sql.AppendLine($"    WHERE TBL_CEREAIS_CONTRATOS.CD_CONTRATO = {codigoContrato}");

            return sql.ToString();
        }

        /// <summary>
        /// Deletes the title rows themselves. Call it only after the installment delete built by
        /// ObterSQLDeletarParcelasAPagar.
        /// </summary>
        private string ObterSQLDeletarTituloAPagar(int codigoContrato)
        {
            var sql = new StringBuilder(200);
            sql.AppendLine("DELETE TBL_FINANCEIRO_TITULOS_APAGAR FROM TBL_FINANCEIRO_TITULOS_APAGAR");
            sql.AppendLine("INNER JOIN TBL_CEREAIS_CONTRATOS ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_RCV = TBL_CEREAIS_CONTRATOS.CD_CONTRATO");

            sql.AppendLine($"    WHERE TBL_CEREAIS_CONTRATOS.CD_CONTRATO = {codigoContrato}");

            return sql.ToString();
        }
        #endregion

        /// <summary>
        /// Looks up a grain operation by its code through the repository's generated query.
        /// </summary>
        public Operacao ObterOperacaoCereal(int codigoOperacao)
        {
            return _repositorio.BuscarPorQueryGerador<Operacao>(codigoOperacao);
        }

        /// <summary>
        /// Returns the operation only when both its code and its CD_ESTOQUE match. This lets the
        /// caller require a given stock movement type.
        /// </summary>
        public Operacao ObterOperacaoTransferencia(int codigoOperacao, int codigoTipoOperacao)
        {
            var sql = new GeradorSql().GerarSqlSelecaoControles<Operacao>($"CD_OPERACAO = {codigoOperacao} AND CD_ESTOQUE = {codigoTipoOperacao}");
            return _repositorio.BuscarPorQuery<Operacao>(sql);
        }

        /// <summary>
        /// Reads the contract configuration for one company and branch by passing the condition
        /// text to the generated query.
        /// </summary>
        public ConfiguracaoContrato ObterConfiguracaoContrato(int codigoEmpresa, int codigoFilial)
        {
            return _repositorio.BuscarPorQueryGerador<ConfiguracaoContrato>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }

        /// <summary>
        /// Lists issued notes whose CD_CEREAIS points to a grain movement of the contract. The
        /// column list comes from GeradorSql for OutrasNotas, so it follows that entity's mapping.
        /// </summary>
        public IEnumerable<OutrasNotas> ObterNotasTicketsContrato(ContratoRcv contrato)
        {
            var sql = new StringBuilder(187);

            sql.AppendLine("SELECT " + new GeradorSql().GerarCamposControles<OutrasNotas>());
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA");
            sql.AppendLine("	ON TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_CEREAIS");
            sql.AppendLine($"WHERE CD_CONTRATO = {contrato.Codigo}");

            return _repositorio.BuscarTodosPorQuery<OutrasNotas>(sql.ToString());
        }

        /// <summary>
        /// Accepts the operation only if its CD_ESTOQUE is the Compra or RetornoArmazenagem value
        /// of Operacao.TiposOperacao. Both values are cast to int so that the numbers appear in the
        /// SQL.
        /// </summary>
        public Operacao ObterOperacaoCompra(int codigoOperacao)
        {
            var sql = new GeradorSql().GerarSqlSelecaoControles<Operacao>($"CD_OPERACAO = {codigoOperacao} AND (CD_ESTOQUE = {(int)Operacao.TiposOperacao.Compra} OR CD_ESTOQUE = {(int)Operacao.TiposOperacao.RetornoArmazenagem})");
            return _repositorio.BuscarPorQuery<Operacao>(sql);
        }
    }
}
