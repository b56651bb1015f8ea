/*
 * Builds SQL text for the finance tables and runs it through two gateways: the injected
 * IRepositorioBase kept in _respositorioBase, and the inherited bcd. Most methods splice their
 * arguments into a WHERE condition, a full statement or a stored-procedure call, then return one
 * object, a list, a scalar or nothing; text arguments go through EscaparTexto so they can sit
 * inside single-quoted literals. The constructor fills a map from payment origin to source table,
 * and ObterCarteiraLancamento reads that map later. The Excluir… methods for a sale or fiscal note
 * find child rows by joining them to parent rows, so callers must delete the children before the
 * parents; the ObterQuantidade… methods count the same rows so callers can check first. The two
 * cash balance reads call RecalcularSaldoContaCorrente before they query the balance tables.
 */
using Mivorio.Empresarial.Bibliotecas.MapaTabelas;
using Mivorio.Empresarial.BD.Tabelas.Armamento.Enum;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas;
using Mivorio.Empresarial.Entities.Exportacoes.Retorno;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    /// <summary>
    /// Passes the same gateway to RepositorioBasico and also keeps it. Each method sends its
    /// finished statement text to either bcd or _respositorioBase, and some methods use both.
    /// </summary>
    public class FinanceiroRepositorio : RepositorioBasico
    {
        /// <summary>
        /// Gateway given to the constructor. Methods that do not go through bcd use it for queries,
        /// commands, inserts and deletes.
        /// </summary>
        private readonly IRepositorioBase _respositorioBase;
        /// <summary>
        /// Map from payment origin to table and key column. The constructor fills it once, with
        /// only the Venda and LancamentoFiscal entries, and only ObterCarteiraLancamento reads it.
        /// </summary>
        private MapaTabela<OrigemPagamento> _mapaTabelasOrigemPagamento;

        public FinanceiroRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
            _respositorioBase = repositorioBase;
            // The map is built here, at construction, so it already exists by the time any caller
            // reaches ObterCarteiraLancamento.
            EnumerarTabelasOrigemPagamento();
        }

        /// <summary>
        /// Carregar o objeto convenio com todos os seus relacionamentos.
        /// Ex: Para carregar o objeto ContaCorrenteBaCen que é um relacionamento do objeto Conta Corrente,
        /// basta informar que deseja o relacionamento da Conta Corrente.
        /// </summary>
        /// <param name="codigoConvenio">Código do convênio</param>
        /// <returns>Convênio</returns>
        public Convenio ObterConvenio(string codigoConvenio)
        {
            // The code is quoted as text with its single quotes doubled, so a code such as it's
            // reaches the database as 'it''s'.
            return bcd.BuscarPorQueryGerador<Convenio>($"CD_CONVENIO = '{EscaparTexto(codigoConvenio)}';");
        }

        public Moeda ObterMoeda(int? codigoMoeda)
        {
            // GetValueOrDefault turns a null code into 0, so ObterMoeda(null) searches CD_MOEDA =
            // 0 instead of throwing.
            return bcd.BuscarPorQueryGerador<Moeda>($"CD_MOEDA = {codigoMoeda.GetValueOrDefault()}");
        }

        public List<Moeda> ObterMoedas(string nomeMoeda)
        {
            // Matches against the description joined to the code with no separator. A currency
            // described Dolar with code 2 is compared as Dolar2, so both "olar" and "2" find it.
            // EscaparTexto leaves % and _ untouched, so they still act as LIKE wildcards.
            return bcd.BuscarTodosPorQueryGerador<Moeda>($"DS_MOEDA + CONVERT(varchar,CD_MOEDA) like '%{EscaparTexto(nomeMoeda)}%'").ToList();
        }

        /// <summary>
        /// Registers each origin with the table that holds its documents and that table's key
        /// column. Venda maps to TBL_NOTAS_FATURAMENTO/CD_LANCAMENTO and LancamentoFiscal maps to
        /// TBL_NOTAS_EMITIDAS/CD_NOTA.
        /// </summary>
        private void EnumerarTabelasOrigemPagamento()
        {
            _mapaTabelasOrigemPagamento = new MapaTabela<OrigemPagamento>();
            _mapaTabelasOrigemPagamento.Adicionar(OrigemPagamento.Venda, "TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO");
            _mapaTabelasOrigemPagamento.Adicionar(OrigemPagamento.LancamentoFiscal, "TBL_NOTAS_EMITIDAS", "CD_NOTA");
        }

        public ConfiguracoesFinanceiro ObterConfiguracao(int codigoEmpresa, int codigoFilial)
        {
            // Configuration is stored per company and branch, so both codes must match for a row
            // to be found.
            return _respositorioBase.BuscarPorQueryGerador<ConfiguracoesFinanceiro>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }

        public PlanoContasGerencial ObterPlanoContaGerencial(int codigoEmpresa, int codigoContaGerencial)
        {
            // The ORDER BY on DS_CLASSIFICACAO is part of the condition text handed to the
            // generator, so it follows whatever WHERE that generator builds.
            return _respositorioBase.BuscarPorQueryGerador<PlanoContasGerencial>($"CD_EMPRESA = {codigoEmpresa} AND CD_CONTA_GERENCIAL = {codigoContaGerencial} ORDER BY DS_CLASSIFICACAO");
        }

        public void AtualizarItemEntidadeAdiantamento(int codigoLancamento, int numeroParcela, bool usaAdiantamentoCliente, int codigoItem, int codigoItemAntigo)
        {
            // Moves one advance from the old item code to the new one, for the given receivable
            // launch and installment. The bool is written as its hash code, 1 for true and 0 for
            // false, to compare with the X_ADTO_CLIENTE flag column.
            _respositorioBase.Executar($"UPDATE TBL_ENTIDADES_ADIANTAMENTOS SET CD_ITEM = {codigoItem} WHERE ((CD_LCTO_CR = {codigoLancamento}) AND CD_ITEM = {codigoItemAntigo} AND (NR_PARCELA = {numeroParcela}) AND (X_ADTO_CLIENTE = {(usaAdiantamentoCliente).GetHashCode()}))");
        }

        /// <summary>
        /// Follows the boleto agreement to its current account and then to that account's BACEN row
        /// to read the bank number. If any link is missing, the inner joins return no row.
        /// </summary>
        public string ObterNumeroBanco(int codigoConvenio)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE_BACEN.NR_BANCO");
            sql.AppendLine("FROM TBL_FINANCEIRO_BOLETOS_CONVENIOS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONTA_CORRENTE");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE_BACEN ON TBL_FINANCEIRO_CONTA_CORRENTE_BACEN.CD_BACEN = TBL_FINANCEIRO_CONTA_CORRENTE.CD_BACEN");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONVENIO = {codigoConvenio}");

            return bcd.BuscarPorQuery<string>(sql.ToString());
        }

        public IEnumerable<EntidadeAdiantamento> BuscarEntidadesAdiantamento(int codigoLancamento, int numeroParcela, bool usaAdiantamentoCliente)
        {
            // Uses the same launch, installment and client-flag test as
            // AtualizarItemEntidadeAdiantamento, but does not restrict CD_ITEM, so every item of
            // that installment is returned.
            return bcd.BuscarTodosPorQueryGerador<EntidadeAdiantamento>($"((CD_LCTO_CR = {codigoLancamento}) AND (NR_PARCELA = {numeroParcela}) AND (X_ADTO_CLIENTE = {(usaAdiantamentoCliente).GetHashCode()}))");
        }

        public FormaPagamento ObterFormaPagamento(int codigoFormaPagamento)
        {
            return _respositorioBase.BuscarPorQueryGerador<FormaPagamento>(codigoFormaPagamento);
        }

        public PdvFormasPagamentoMultiplas ObterMultiplasFormaPagamentoComCodigoPdv(int codigoFormaPagamento)
        {
            // The argument is matched against CD_PDV, not against a payment-form code column.
            return _respositorioBase.BuscarPorQueryGerador<PdvFormasPagamentoMultiplas>($"CD_PDV = {codigoFormaPagamento}");
        }

        public FormaPagamento ObterFormaPagamentoPorTipoPadraoImportacao(int codigoTipoPadraoImportacao)
        {
            // Selects the payment form registered for the given NR_TIPO_PADRAO_IMPORTACAO code.
            return _respositorioBase.BuscarPorQueryGerador<FormaPagamento>($"NR_TIPO_PADRAO_IMPORTACAO = {codigoTipoPadraoImportacao}");
        }

        public int ObterCodigoFormaPagamentoPadraoEcommerce(int codigoFormaPagamentoeCommerce)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT CD_FORMA_PAGAMENTO");
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO");
            // Several forms may share one e-commerce code; the next line narrows the result to the
            // one flagged as the e-commerce default.
            sql.AppendLine($"WHERE CD_FORMA_PAGAMENTO_ECOMMERCE = {codigoFormaPagamentoeCommerce}");
            sql.AppendLine("  AND X_PADRAO_ECOMMERCE = 1");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public HistoricoCaixa ObterHistoricoCaixa(Usuario usuario, int codigoCaixa = 0)
        {
            // A null user returns null without touching the database.
            if (usuario == null)
                return null;

            // A non-zero cash code picks that exact session, for example "CD_CODIGO = 15". With
            // the default 0, the user's open session is picked instead, for example "CD_USUARIO =
            // 7 AND DT_FECHAMENTO IS NULL" for user 7.
            return bcd.BuscarPorQueryGerador<HistoricoCaixa>(
                $"{(codigoCaixa != 0 ? $"CD_CODIGO = {codigoCaixa}" : $"CD_USUARIO = {usuario.Codigo} AND DT_FECHAMENTO IS NULL")}");
        }

        public HistoricoCaixa ObterHistoricoCaixa(int codigoHistorico)
        {
            return bcd.BuscarPorQueryGerador<HistoricoCaixa>(codigoHistorico);
        }

        public Dominio.Entidades.Usuario ObterUsuario(int codigoUsuario)
        {
            return bcd.BuscarPorQueryGerador<Dominio.Entidades.Usuario>(codigoUsuario);
        }

        /// <summary>
        /// Obter o valor de abertura do caixa do usuario
        /// </summary>
        /// <param name="codigoUsuario">Usuário que queremos obter o valor de abertura de caixa</param>
        /// <returns>Saldo da conta corrente</returns>
        public virtual decimal ObterValorAberturaCaixa(int codigoUsuario)
        {
            decimal retorno = 0;

            // Reads the user's linked current account. A null account skips the recalculation
            // below and turns the final filter into a NULL comparison.
            int? codigoContaCorrente = bcd.BuscarPorQueryGerador<Dominio.Entidades.Usuario>(codigoUsuario).CodigoContaCorrente;

            // recalcular saldo da conta corrente
            if (codigoContaCorrente != null)
            {
                // Runs the balance procedure first, so the sums below read the rows it produces
                // for this user and account.
                RecalcularSaldoContaCorrente(Convert.ToInt32(codigoContaCorrente), codigoUsuario);
            }

            StringBuilder sql = new StringBuilder();
            // The balance is total entries minus total exits. For example, entries of 500 and 200
            // and one exit of 150 give 550. When no rows match, SUM gives NULL and ISNULL turns it
            // into 0.
            sql.AppendLine("SELECT ISNULL (SUM(dbo.TMP_SALDO_CONTA_CORRENTE.VL_ENTRADA) - SUM(dbo.TMP_SALDO_CONTA_CORRENTE.VL_SAIDA), 0) AS VL_SALDO");
            sql.AppendLine("FROM dbo.TBL_FINANCEIRO_CONTA_CORRENTE");
            sql.AppendLine("INNER JOIN dbo.TMP_SALDO_CONTA_CORRENTE ON dbo.TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = dbo.TMP_SALDO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            sql.AppendLine($"WHERE (TMP_SALDO_CONTA_CORRENTE.CD_USUARIO = {codigoUsuario})");
            // A missing account is written as the literal NULL. Under default ANSI null handling,
            // "= NULL" matches no row, so the method returns 0.
            sql.AppendLine($"  AND (TMP_SALDO_CONTA_CORRENTE.CD_CONTA_CORRENTE = {codigoContaCorrente?.ToString() ?? "NULL"})");

            retorno = _respositorioBase.BuscarPorQuery<decimal>(sql.ToString());

            return retorno;
        }

        public int ObterCarteiraComMenorCodigo()
        {
            // Returns the smallest carteira code in the table, whatever carteira it belongs to.
            const string sql = "SELECT MIN(CD_CARTEIRA) FROM dbo.TBL_FINANCEIRO_CARTEIRA";
            return _respositorioBase.BuscarPorQuery<int>(sql);
        }

        public int? ObterCodigoReceitaTributo(int cdLancamento, int nrParcela)
        {
            // Reads the tax revenue code of one payable installment; the int? result allows for a
            // NULL column.
            return _respositorioBase.BuscarPorQuery<int?>($"SELECT DS_CODIGO_RECEITA FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS WHERE CD_LANCAMENTO = {cdLancamento} AND NR_PARCELA = {nrParcela}");
        }

        public Carteira ObterCarteira(int codigoCarteira)
        {
            return _respositorioBase.BuscarPorQueryGerador<Carteira>(codigoCarteira);
        }

        public Convenio ObterBoletoConvenio(int codigoConvenio)
        {
            return _respositorioBase.BuscarPorQueryGerador<Convenio>(codigoConvenio);
        }

        public Carteira ObterCarteiraPorDescricao(string descricaoCarteira)
        {
            // Exact match on the description, with single quotes doubled so names containing
            // apostrophes still fit inside the literal.
            return _respositorioBase.BuscarPorQueryGerador<Carteira>($"DS_CARTEIRA = '{EscaparTexto(descricaoCarteira)}'");
        }

        /// <summary>
        /// Função que retorna a lista de todos os boletos que contenham o filtro especificado 
        /// O filtro deve ser montado no formato de consulta SQL e contê-lo em uma STRING
        /// </summary>
        /// <returns>Lista de boletos</returns>
        public List<DadosFinanceiroDdaRemessa> BuscarRemessas(string filtroLancamentos = "")
        {
            // The caller's text goes to the generator unchanged as the condition, so it must
            // already be valid SQL; the default is an empty string.
            return _respositorioBase.BuscarTodosPorQueryGerador<DadosFinanceiroDdaRemessa>(filtroLancamentos).ToList();
        }

        /// <summary>
        /// Links a billing note to a financial projection through the contract both are tied to. It
        /// returns the note's first due date with the number and launch code of the matching
        /// projection installment.
        /// </summary>
        public DadosProjecaoFinanceira BuscarDadosProjecao(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_PARCELAS.DT_VENCIMENTO AS DataVencimento,");
            sql.AppendLine("       TBL_FINANCEIRO_PROJECOES_PARCELAS.NR_PARCELA AS NumeroParcela,");
            sql.AppendLine("       TBL_FINANCEIRO_PROJECOES_PARCELAS.CD_LANCAMENTO AS Codigo");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_PARCELAS ON TBL_NOTAS_FATURAMENTO_PARCELAS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_PROJECOES ON TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS.CD_CONTRATO = TBL_FINANCEIRO_PROJECOES.CD_CONTRATO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_PROJECOES_PARCELAS ON TBL_FINANCEIRO_PROJECOES_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_PROJECOES.CD_LANCAMENTO");
            // Pairs the note with the projection installment due in the same calendar month by
            // comparing year-month text. A competence and a due date in month 3 of the same year
            // both yield year, '-', 3, '-00 00:00:00.000', so the day is ignored. The text is
            // compared, never converted to a date.
            sql.AppendLine("AND CONCAT(YEAR(TBL_NOTAS_FATURAMENTO.DT_COMPETENCIA), '-', MONTH(TBL_NOTAS_FATURAMENTO.DT_COMPETENCIA), '-00 00:00:00.000') = CONCAT(YEAR(TBL_FINANCEIRO_PROJECOES_PARCELAS.DT_VENCIMENTO), '-', MONTH(TBL_FINANCEIRO_PROJECOES_PARCELAS.DT_VENCIMENTO), '-00 00:00:00.000')");
            sql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO_PARCELAS.CD_LANCAMENTO = {codigoLancamento}");
            // Only the note's first installment is used, so the due date returned is that of
            // installment 1.
            sql.AppendLine("  AND TBL_NOTAS_FATURAMENTO_PARCELAS.NR_PARCELA = 1");

            return _respositorioBase.BuscarPorQuery<DadosProjecaoFinanceira>(sql.ToString());
        }

        public DadosProjecaoFinanceira BuscarDadosProjecaoPorCodigoOrdemCompra(int codigoOrdemCommpra)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_PROJECOES.CD_LANCAMENTO AS Codigo");
            sql.AppendLine("FROM TBL_FINANCEIRO_PROJECOES");
            // Returns only the projection code for the given purchase order; the other
            // DadosProjecaoFinanceira fields stay unset.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_PROJECOES.CD_ORDEM_COMPRA = {codigoOrdemCommpra}");

            return _respositorioBase.BuscarPorQuery<DadosProjecaoFinanceira>(sql.ToString());
        }

        public List<ContaCorrenteTransferencia> ObterTransferencias(int codigoHistoricoCaixa)
        {
            // Transfers are tied to a cash session through CD_CAIXA. ObterTitulosAReceberBaixa,
            // ObterTitulosAPagarBaixa and ObterLancamentosDiario use the same key.
            return bcd.BuscarTodosPorQueryGerador<ContaCorrenteTransferencia>($"CD_CAIXA = {codigoHistoricoCaixa}").ToList();
        }

        public List<TituloReceberBaixa> ObterTitulosAReceberBaixa(int codigoHistoricoCaixa)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloReceberBaixa>($"CD_CAIXA = {codigoHistoricoCaixa}").ToList();
        }

        public TituloReceberParcela ObterTituloParcelaPorId(int parcelaId)
        {
            // Looks up the installment by its CD_ID column, not by launch and installment number.
            return bcd.BuscarPorQueryGerador<TituloReceberParcela>($"CD_ID = {parcelaId}");
        }

        public IEnumerable<TituloReceberParcela> ObterParcelasTituloReceber(int codigoLancamento, bool ehReenvio = false)
        {
            // For a resend, keeps only installments that still lack a gateway order id or a usable
            // boleto link (NULL or empty). Otherwise every installment of the launch is returned.
            return bcd.BuscarTodosPorQueryGerador<TituloReceberParcela>($"CD_LANCAMENTO = {codigoLancamento} {(ehReenvio ? $"AND (CD_ID_PEDIDO_MUNDIPAGG IS NULL OR DS_LINK_BOLETO IS NULL OR DS_LINK_BOLETO = '')" : "")}");
        }


        public TituloReceberParcela ObterParcelaTituloReceberNumeroParcela(int codigoLancamento, int numeroParcela)
        {
            // Same filter as the list version below, but asks for one installment; use the list
            // version where the pair may repeat.
            return bcd.BuscarPorQueryGerador<TituloReceberParcela>($"CD_LANCAMENTO = {codigoLancamento} AND NR_PARCELA = {numeroParcela}");
        }

        public IEnumerable<TituloReceberParcela> ObterParcelasTituloReceberNumeroParcela(int codigoLancamento, int numeroParcela)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloReceberParcela>($"CD_LANCAMENTO = {codigoLancamento} AND NR_PARCELA = {numeroParcela}");
        }
        public IEnumerable<TituloReceberParcela> ObterTitulosAReceberParcelaIds(IEnumerable<long> ids)
        {
            // Each id is written as a bare number in the IN list, and only installments with a
            // positive balance are returned. Callers must pass at least one id, because an empty
            // sequence produces IN().
            return bcd.BuscarTodosPorQueryGerador<TituloReceberParcela>($"CD_ID_PEDIDO_MUNDIPAGG IN({string.Join(",", ids.Select(x => $"{x}"))}) AND VL_SALDO > 0");
        }

        /// <summary>
        /// The open installments whose gateway slip id is one of the given ids (the ids are text).
        /// </summary>
        public List<TituloReceberParcela> ObterTitulosAReceberParcelaIds(List<string> ids)
        {
            // Unlike the long overload, the ids travel as the @ids parameter of an anonymous
            // object instead of being spliced into the text. The same positive-balance rule
            // applies.
            return bcd.BuscarTodosPorQuery<TituloReceberParcela>(new GeradorSql().GerarSqlSelecaoControles<TituloReceberParcela>("CD_ID_PEDIDO_MUNDIPAGG IN @ids AND VL_SALDO > 0"), new { ids }).ToList();
        }

        public List<TituloPagarBaixa> ObterTitulosAPagarBaixa(int codigoHistoricoCaixa)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloPagarBaixa>($"CD_CAIXA = {codigoHistoricoCaixa}").ToList();
        }

        public List<MovimentacaoCaixa> ObterMovimentacaoParcelasTitulosAReceber(int codigoHistoricoCaixa)
        {
            // Receivable installments settled in the given cash session, summed per document,
            // origin, currency, carteira and registration date. The SQL comes from
            // RetornarSqlConsultaParcelasHistoricoCaixa.
            return bcd.BuscarTodosPorQuery<MovimentacaoCaixa>(RetornarSqlConsultaParcelasHistoricoCaixa(codigoHistoricoCaixa)).ToList();
        }

        private string RetornarSqlConsultaParcelasHistoricoCaixa(int codigoHistoricoCaixa)
        {
            var stSql = new StringBuilder();
            // Each output row is the sum of the installment values of one group. Two installments
            // of 50 and 30 with the same document, origin, currency, carteira and date give one
            // row with ValorEntrada 80.
            stSql.AppendLine("SELECT Sum(VL_PARCELA)       AS ValorEntrada, ");
            stSql.AppendLine("       ARECEBER.NR_DOCUMENTO AS NumeroDocumento, ");
            stSql.AppendLine("       CD_ORIGEM_DADOS       AS CodigoOrigemDados, ");
            stSql.AppendLine("       PARCELAS.CD_CARTEIRA  AS CodigoCarteira, ");
            stSql.AppendLine("       CD_MOEDA              AS CodigoMoeda, ");
            stSql.AppendLine("       ARECEBER.DT_CADASTRO  AS DataMovimentacao ");

            stSql.AppendLine("FROM   TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS PARCELAS  ");
            stSql.AppendLine("JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ARECEBER ON ARECEBER.CD_LANCAMENTO = PARCELAS.CD_LANCAMENTO ");

            // Only installments whose CD_CAIXA points at the given cash session are summed.
            stSql.AppendLine($"WHERE  PARCELAS.CD_CAIXA = {codigoHistoricoCaixa} ");

            // Rows that differ in any grouped column stay separate, so one document can appear
            // once per carteira or currency.
            stSql.AppendLine("GROUP  BY ARECEBER.NR_DOCUMENTO, ");
            stSql.AppendLine("          CD_ORIGEM_DADOS, ");
            stSql.AppendLine("          CD_MOEDA, ");
            stSql.AppendLine("          PARCELAS.CD_CARTEIRA, ");
            stSql.AppendLine("          ARECEBER.DT_CADASTRO ");

            return stSql.ToString();
        }

        public TituloPagar ObterTituloAPagar(int codigo)
        {
            return bcd.BuscarPorQueryGerador<TituloPagar>(codigo);
        }

        public TituloReceber ObterTituloAReceber(int codigo)
        {
            return bcd.BuscarPorQueryGerador<TituloReceber>(codigo);
        }

        public List<TituloReceber> ObterTitulosAReceber(List<int> codigos)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloReceber>($"CD_LANCAMENTO IN (" + string.Join(",", codigos.ToArray()) + ")").ToList();
        }

        public TituloReceber ObterTituloAReceberPorCodigoNotaFaturamento(int codigo)
        {
            return bcd.BuscarPorQueryGerador<TituloReceber>($"CD_NOTA_FATURAMENTO = {codigo}");
        }

        public int ObterCodigoUltimaConferenciaCaixa()
        {
            // Returns the highest conference code currently stored, taken from the whole table
            // with no filter.
            return bcd.BuscarPorQuery<int>("SELECT MAX(CD_CODIGO) FROM TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA");
        }

        public List<MovimentacaoCaixa> ObterMovimentacoesParcelasTitulosAPagar(int codigoHistoricoCaixa)
        {
            return bcd.BuscarTodosPorQuery<MovimentacaoCaixa>(RetornarSqlConsultaParcelasAPagarHistoricoCaixa(codigoHistoricoCaixa)).ToList();
        }

        /// <summary>
        /// Metodo que retorna a lista de historicos de caixa de acordo com o filtro informado na tela
        /// </summary>
        public List<DadosHistoricoCaixa> ObterHistoricosCaixa(string filtros = "")
        {
            // Builds the cash history listing shown on screen. The caller's filter text goes
            // straight after the fixed WHERE.
            return bcd.BuscarTodosPorQuery<DadosHistoricoCaixa>(RetornarSqlConsultaHistoricosCaixa(filtros)).ToList();
        }

        private string RetornarSqlConsultaHistoricosCaixa(string filtros)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_HISTORICO_CAIXA.CD_CODIGO AS Caixa,");
            sql.AppendLine("       (CONVERT(varchar(10), TBL_FINANCEIRO_HISTORICO_CAIXA.CD_USUARIO) + ' - ' + TBL_USUARIOS.DS_USUARIO) AS Operador,");
            sql.AppendLine("       (CONVERT(varchar(10), TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE) + ' - ' + TBL_FINANCEIRO_CONTA_CORRENTE.DS_CONTA_CORRENTE) AS ContaCorrente,");
            sql.AppendLine("       DT_ABERTURA AS DataAbertura,");
            sql.AppendLine("       TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA.VL_FALTA_SOBRA AS ValorDivergencia,");
            sql.AppendLine("       DT_FECHAMENTO AS DataFechamento,");
            // Derives the status: 1 while the session has no closing date, 2 when it is closed but
            // not yet checked by a supervisor, and 3 once the supervisor check date exists.
            sql.AppendLine("       iif(DT_FECHAMENTO IS NULL, 1, iif(DT_CONFERENCIA_SUPERVISOR IS NULL, 2, 3)) AS StatusHistoricoCaixa,");
            // Flags a divergence when the conference shortfall or surplus is non-zero. A NULL
            // value, such as a session with no conference row, makes the comparison unknown, so
            // the result is 'Não'.
            sql.AppendLine("       iif(TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA.VL_FALTA_SOBRA <> 0, 'Sim', 'Não') AS Divergencias,");
            sql.AppendLine("       DT_CONFERENCIA_SUPERVISOR AS DataConferencia,");
            sql.AppendLine("       (CONVERT(varchar(10), TBL_FINANCEIRO_HISTORICO_CAIXA.CD_SUPERVISOR) + ' - ' + TBL_CONFERENTE.DS_USUARIO) AS Conferente,");
            sql.AppendLine("       iif(DT_CONFERENCIA_SUPERVISOR IS NULL, 0, 1) AS Conferido");
            sql.AppendLine("FROM TBL_FINANCEIRO_HISTORICO_CAIXA");
            // LEFT JOIN keeps sessions that have no conference row yet; their divergence columns
            // come back NULL.
            sql.AppendLine("LEFT OUTER JOIN TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA ON TBL_FINANCEIRO_HISTORICO_CAIXA.CD_CODIGO = TBL_FINANCEIRO_HISTORICO_CAIXA_CONFERENCIA.CD_CAIXA");
            sql.AppendLine("INNER JOIN TBL_USUARIOS ON TBL_FINANCEIRO_HISTORICO_CAIXA.CD_USUARIO = TBL_USUARIOS.CD_CODUSUARIO");
            // The current account shown is the operator user's account. Together with the WHERE
            // below, users without an account are dropped from the list.
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = TBL_USUARIOS.CD_CONTA_CORRENTE");
            sql.AppendLine("LEFT OUTER JOIN TBL_USUARIOS TBL_CONFERENTE ON TBL_FINANCEIRO_HISTORICO_CAIXA.CD_SUPERVISOR = TBL_CONFERENTE.CD_CODUSUARIO");
            sql.AppendLine("WHERE TBL_USUARIOS.CD_CONTA_CORRENTE IS NOT NULL");
            // Appended after the fixed condition, so a non-empty filter must begin with AND or OR.
            // For example, "AND DT_FECHAMENTO IS NULL" lists only open sessions.
            sql.AppendLine(filtros);

            return sql.ToString();
        }

        /// <summary>
        /// Payable counterpart of RetornarSqlConsultaParcelasHistoricoCaixa, returning ValorSaida
        /// instead of ValorEntrada.
        /// </summary>
        private string RetornarSqlConsultaParcelasAPagarHistoricoCaixa(int codigoHistoricoCaixa)
        {
            var stSql = new StringBuilder();

            stSql.AppendLine("SELECT Sum(VL_PARCELA)      AS ValorSaida, ");
            stSql.AppendLine("       APAGAR.NR_DOCUMENTO  AS NumeroDocumento, ");
            stSql.AppendLine("       CD_ORIGEM_DADOS      AS CodigoOrigemDados, ");
            // Uses the installment's carteira when it has one and otherwise falls back to the
            // title's carteira.
            stSql.AppendLine("       iif(PARCELAS.CD_CARTEIRA is not null,PARCELAS.CD_CARTEIRA,APAGAR.CD_CARTEIRA)  AS CodigoCarteira,  ");
            stSql.AppendLine("       CD_MOEDA             AS CodigoMoeda, ");
            stSql.AppendLine("       APAGAR.DT_CADASTRO   AS DataMovimentacao ");

            stSql.AppendLine("FROM   TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS PARCELAS ");
            stSql.AppendLine("JOIN TBL_FINANCEIRO_TITULOS_APAGAR APAGAR ON APAGAR.CD_LANCAMENTO = PARCELAS.CD_LANCAMENTO ");

            stSql.AppendLine($"WHERE  PARCELAS.CD_CAIXA = {codigoHistoricoCaixa} ");

            stSql.AppendLine("GROUP  BY APAGAR.NR_DOCUMENTO, ");
            stSql.AppendLine("          CD_ORIGEM_DADOS, ");
            stSql.AppendLine("          CD_MOEDA, ");
            stSql.AppendLine("          PARCELAS.CD_CARTEIRA, ");
            stSql.AppendLine("          APAGAR.DT_CADASTRO, ");
            // The title carteira is also grouped, so the fallback in the select list sees one
            // value per group.
            stSql.AppendLine("          APAGAR.CD_CARTEIRA ");
            return stSql.ToString();
        }

        public void AtualizarHistoricoConferencia(string dataConferencia, int codigoSupervisor, int codigoCaixa)
        {
            // An empty date clears both the check date and the supervisor, which sends the session
            // back to status 2 in the history listing. Otherwise the text is converted with style
            // 102, the yyyy.mm.dd form, and the supervisor code is stored.
            bcd.ExecutarComando($"UPDATE TBL_FINANCEIRO_HISTORICO_CAIXA SET DT_CONFERENCIA_SUPERVISOR = {(dataConferencia == "" ? "NULL" : $"CONVERT(DATETIME,'{EscaparTexto(dataConferencia)}', 102)")}, CD_SUPERVISOR = {(dataConferencia == "" ? "NULL" : $"{codigoSupervisor}")} WHERE CD_CODIGO = {codigoCaixa}");
        }

        public List<LancamentoDiario> ObterLancamentosDiario(int codigoHistoricoCaixa)
        {
            // Daily entries belong to a cash session through CD_CAIXA.
            return bcd.BuscarTodosPorQueryGerador<LancamentoDiario>($"CD_CAIXA = {codigoHistoricoCaixa}").ToList();
        }

        public LancamentoDiario ObterLancamentoDiarioPorVenda(int codigoLancamento)
        {
            // Finds the daily entry that was created for a billing note.
            return bcd.BuscarPorQueryGerador<LancamentoDiario>($" CD_NOTA_FATURAMENTO = {codigoLancamento}");
        }

        public string ObterNumeroBancoDestino(int codigoLancamento)
        {
            // Follows the payable installment's DDA credit-analysis account to its BACEN row to
            // get the destination bank number.
            string sql = $@"SELECT BACEN.NR_BANCO
                            FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS PARCELAS 
                            JOIN TBL_ANALISE_CREDITO_CONTAS ACF ON ACF.CD_ID = PARCELAS.CD_ID_CONTA_ANALISE_CREDITO_DDA
                            JOIN TBL_FINANCEIRO_CONTA_CORRENTE_BACEN BACEN ON BACEN.CD_BACEN = ACF.CD_BACEN
                            where PARCELAS.CD_LANCAMENTO = {codigoLancamento}";

            return bcd.BuscarPorQuery<string>(sql);
        }

        public int BuscarUltimaRemessa(int codigoConvenio)
        {
            // Reads the last remittance number stored on the agreement row.
            return
                bcd.BuscarPorQueryGerador<Convenio>($"CD_CONVENIO = {codigoConvenio}").UltimaRemessa;
        }

        /// <summary>
        /// Função que retorna a lista de todos os boletos de remessa
        /// </summary>
        /// <returns>Lista de Remessas</returns>
        public List<DadosFinanceiroBoletoRemessa> BuscarBoletosRemessas()
        {
            // An empty condition is passed to the generator, so no filter is added by this method.
            return bcd.BuscarTodosPorQueryGerador<DadosFinanceiroBoletoRemessa>("").ToList();
        }

        /// <summary>
        /// Metodo que busca uma lista de carteiras seguindo o filtro passado por parametro
        /// </summary>
        /// <param name="textoPesquisa">Texto que será filtrado na lista</param>
        /// <returns></returns>
        public List<Carteira> ObterCarteiras(string textoPesquisa)
        {
            // Searches the text "code - description". For carteira 3 named Cobranca the text is "3
            // - Cobranca", which matches a search for "3 -" or for "Cobr".
            return _respositorioBase.BuscarTodosPorQueryGerador<Carteira>($"CONVERT(VARCHAR,CD_CARTEIRA) + ' - ' + DS_CARTEIRA LIKE '%{EscaparTexto(textoPesquisa)}%'").ToList();
        }

        public void AtualizarParcelaProjecao(DadosProjecaoFinanceira projecaoFinanceira, bool excluirDataProjecao)
        {
            var sql = new StringBuilder();
            // Either clears the projection installment's payment date or sets it to the due date.
            // The :s format writes the date as yyyy-MM-ddTHH:mm:ss, which CONVERT reads the same
            // way under any language setting.
            var dataPagamento = excluirDataProjecao ? "NULL" : $" CONVERT(DATETIME,'{projecaoFinanceira.DataVencimento:s}')";

            sql.AppendLine("UPDATE TBL_FINANCEIRO_PROJECOES_PARCELAS");
            sql.AppendLine("SET DT_PAGAMENTO = " + dataPagamento);
            sql.AppendLine($"WHERE CD_LANCAMENTO = {projecaoFinanceira.Codigo}");
            sql.AppendLine($"  AND NR_PARCELA = {projecaoFinanceira.NumeroParcela}");

            // Only the one projection installment identified by launch code and installment number
            // is changed.
            _respositorioBase.ExecutarComando(sql.ToString());
        }

        public void AtualizarParcelaGerouDda(int codigo)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS");
            sql.AppendLine("SET X_GEROU_DDA = 1");
            // Marks one payable installment, by CD_ID, as already sent to DDA.
            sql.AppendLine($"WHERE CD_ID = {codigo}");

            _respositorioBase.ExecutarComando(sql.ToString());
        }

        public Carteira ObterCarteiraLancamento(int codigoLancamento, OrigemPagamento origem)
        {
            var sql = new StringBuilder();
            // Takes the table name from the origin map. Only Venda and LancamentoFiscal are
            // registered there.
            var nomeTabela = _mapaTabelasOrigemPagamento.ObterTabela(origem);

            sql.AppendLine("SELECT " + new GeradorSql().GerarCamposControles<Carteira>());
            sql.AppendLine("FROM TBL_FINANCEIRO_CARTEIRA");
            // The table name is spliced in as an identifier, so the joined table must have a
            // CD_CARTEIRA column.
            sql.AppendLine("JOIN " + nomeTabela + " ON " + nomeTabela + ".CD_CARTEIRA = TBL_FINANCEIRO_CARTEIRA.CD_CARTEIRA");
            // The filter uses the mapped table's CD_LANCAMENTO column, not the key column
            // registered in the map.
            sql.AppendLine($"WHERE {nomeTabela}.CD_LANCAMENTO = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<Carteira>(sql.ToString());
        }

        public int BuscarMaiorItemTituloReceberBaixa(int codigoLancamento, int numeroParcela)
        {
            var sql = new StringBuilder();

            // Returns 0 when the installment has no settlement yet, so the result is never NULL.
            sql.AppendLine("SELECT ISNULL(MAX(CD_ITEM),0)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento} AND");
            sql.AppendLine($"      NR_PARCELA = {numeroParcela}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }
        public void ExcluirAgendaCompromissoTitulosReceberNota(int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Deletes the agenda entries of every receivable title created for the given billing
            // note; the join must find the title row, so this runs before the title is deleted.
            sql.AppendLine("DELETE COMPROMISSOS");
            sql.AppendLine("FROM TBL_AGENDA_COMPROMISSOS COMPROMISSOS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = COMPROMISSOS.CD_LANCAMENTO_CR");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirRecibosTitulosReceberNota(int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Same pattern as the agenda deletion: removes receipts through the receivable titles
            // of the note, so it must run while those titles still exist.
            sql.AppendLine("DELETE RECIBO");
            sql.AppendLine("FROM TBL_FINANCEIRO_RECIBO RECIBO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = RECIBO.CD_LANCAMENTO_CR");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public DateTime RetornarDataPagamentoProjecaoFinanceira(int codigoProjecao)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_PARCELAS.DT_VENCIMENTO");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS ");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS.CD_LANCAMENTO ");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_PARCELAS ON TBL_NOTAS_FATURAMENTO_PARCELAS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO ");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_PROJECOES ON TBL_FINANCEIRO_PROJECOES.CD_CONTRATO = TBL_NOTAS_FATURAMENTO_CONTRATOS_VINCULADOS.CD_CONTRATO ");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_PROJECOES_PARCELAS ON TBL_FINANCEIRO_PROJECOES_PARCELAS.CD_LANCAMENTO = TBL_FINANCEIRO_PROJECOES.CD_LANCAMENTO ");
            // Unlike BuscarDadosProjecao, this compares the full competence date with the due
            // date, so the two dates must be exactly equal.
            sql.AppendLine("AND TBL_NOTAS_FATURAMENTO.DT_COMPETENCIA  = TBL_FINANCEIRO_PROJECOES_PARCELAS.DT_VENCIMENTO");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_PROJECOES.CD_LANCAMENTO = {codigoProjecao}");
            sql.AppendLine("  AND TBL_NOTAS_FATURAMENTO_PARCELAS.NR_PARCELA = 1");

            return bcd.BuscarPorQuery<DateTime>(sql.ToString());
        }

        public void ExcluirParcelasTitulosReceberLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Venda uses the billing-note column; any other origin uses the fiscal-note column.
            var coluna = origemPagamento == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA_EMITIDA";

            sql.AppendLine("DELETE PARCELAS");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS PARCELAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = PARCELAS.CD_LANCAMENTO");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.{coluna} = {codigoLancamento}");

            // Installments are found through their parent title, so this must run before
            // ExcluirTitulosReceberLancamentoFiscal.
            _respositorioBase.Query(sql.ToString());
        }

        public int BuscarCarteiraConvenio(int convenio)
        {
            // Returns the carteira code set on the boleto agreement.
            return bcd.BuscarPorQuery<int>($"SELECT CD_CARTEIRA FROM TBL_FINANCEIRO_BOLETOS_CONVENIOS WHERE CD_CONVENIO = {convenio}");
        }

        public TituloPagarParcela ObterTituloPagarParcela(int codigoLancamento)
        {
            // Asks for one installment of the launch; ObterTodasParcelasTituloAPagar returns them
            // all.
            return bcd.BuscarPorQueryGerador<TituloPagarParcela>($"CD_LANCAMENTO = {codigoLancamento}");
        }

        public List<TituloPagarParcela> ObterTodasParcelasTituloAPagar(int codigoLancamento)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloPagarParcela>($"CD_LANCAMENTO = {codigoLancamento}").ToList();
        }

        public List<TituloReceberParcela> ObterTodasParcelasTituloAReceber(int codigoLancamento)
        {
            return bcd.BuscarTodosPorQueryGerador<TituloReceberParcela>($"CD_LANCAMENTO = {codigoLancamento}").ToList();
        }

        public ContaContabilEntidade BuscarContaContabilEntidade(int codigoEmpresa, int codigoEntidade)
        {
            return bcd.BuscarPorQueryGerador<ContaContabilEntidade>($"CD_EMPRESA = {codigoEmpresa} AND CD_ENTIDADE = {codigoEntidade}");
        }

        public int BuscarContaCorrentePorConvenio(int filial, int codigo, int convenio)
        {
            var sql = new StringBuilder();

            // Account number and check digit are joined with +, and the result is read as an int.
            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.NR_CONTACORRENTE + TBL_FINANCEIRO_CONTA_CORRENTE.NR_CONTACORRENTE_DV AS ContaCorrente");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE");
            sql.AppendLine("JOIN TBL_FINANCEIRO_BOLETOS_CONVENIOS ON TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_CONTA_CORRENTE.CD_FILIAL = {filial}");
            sql.AppendLine($"  AND TBL_FINANCEIRO_CONTA_CORRENTE.CD_EMPRESA = {codigo}");
            sql.AppendLine($"  AND TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONVENIO = {convenio}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public int BuscarContaCorrentePorConvenioEntreFilais(int filial, int codigo, int convenio)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.NR_CONTACORRENTE + TBL_FINANCEIRO_CONTA_CORRENTE.NR_CONTACORRENTE_DV AS ContaCorrente");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE");
            sql.AppendLine("JOIN TBL_FINANCEIRO_BOLETOS_CONVENIOS ON TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_CONTA_CORRENTE.CD_EMPRESA = {codigo}");
            sql.AppendLine($"  AND TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONVENIO = {convenio}");
            // Besides the given branch, also accepts accounts flagged to show in every branch.
            // BuscarContaCorrentePorConvenio does not allow that.
            sql.AppendLine($"  AND (TBL_FINANCEIRO_CONTA_CORRENTE.X_EXIBIR_TODAS_FILIAIS = 1 OR TBL_FINANCEIRO_CONTA_CORRENTE.CD_FILIAL = {filial})");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public void ExcluirHistoricoTitulosReceberLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            var sql = new StringBuilder();

            // History rows join their parent title by launch code, so this has to run before the
            // titles are deleted.
            var coluna = origemPagamento == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA_EMITIDA";

            sql.AppendLine("DELETE HISTORICO");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS_HISTORICO HISTORICO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = HISTORICO.CD_LANCAMENTO");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.{coluna}  = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirLancamentosContabeisLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Diary entries reference the document through CD_NOTA_FATURAMENTO for sales and
            // through CD_NOTA otherwise, unlike the CD_NOTA_EMITIDA used on titles.
            var coluna = origemPagamento == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA";

            sql.AppendLine("DELETE CONTABIL");
            sql.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB CONTABIL");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS DIARIO ON DIARIO.CD_LANCAMENTO = CONTABIL.CD_LANCAMENTO");
            sql.AppendLine($"WHERE {coluna} = {codigoLancamento} AND");
            // Only accounting entries of origin 3 that match a diary entry are removed. This
            // depends on the diary rows, so it must run before
            // ExcluirLancamentosDiariosLancamentoFiscal.
            sql.AppendLine("      CD_ORIGEM = 3");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirLancamentosDiariosLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            var sql = new StringBuilder();

            var coluna = origemPagamento == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA";

            sql.AppendLine("DELETE FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS");
            // Deletes the diary entries themselves, after their accounting entries have been
            // removed.
            sql.AppendLine($"WHERE {coluna} = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirContabilizacoesLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("DELETE FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");
            // Removes accounting entries keyed directly by the launch code: origin 1 for a sale,
            // origins 31 and 32 for any other origin.
            sql.AppendLine($"AND CD_ORIGEM in({(origemPagamento == OrigemPagamento.Venda ? "1" : "31, 32")})");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirTitulosReceberLancamentoFiscal(OrigemPagamento origem, int codigoLancamento)
        {
            var coluna = origem == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA_EMITIDA";
            // Deletes the parent titles. Run it after the installment, history, agenda and receipt
            // deletions, which all join to these rows.
            _respositorioBase.Query($"DELETE FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE {coluna} = {codigoLancamento}");
        }

        /// <summary>
        /// Counts receivable titles tied to the document, using the same column choice as the
        /// deletions.
        /// </summary>
        public int ObterQuantidadeTitulosReceberLancamento(OrigemPagamento origem, int codigoLancamento)
        {
            var coluna = origem == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA_EMITIDA";

            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine($"WHERE {coluna} = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeContabilizacaoVenda(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            // Counts accounting entries of origin 1 for the launch;
            // ObterQuantidadeContabilizacaoOutras counts origin 3.
            sql.AppendLine($"WHERE CD_ORIGEM = 1 AND CD_LANCAMENTO =  {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeContabilizacaoOutras(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            sql.AppendLine($"WHERE CD_ORIGEM = 3 AND CD_LANCAMENTO =  {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeLancamentoDiarioLancamento(OrigemPagamento origem, int codigoLancamento)
        {
            // Counts diary entries using the same column choice as
            // ExcluirLancamentosDiariosLancamentoFiscal.
            var coluna = origem == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA";

            var sql = new StringBuilder();
            sql.AppendLine("SELECT COUNT(*) ");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS");
            sql.AppendLine($"WHERE {coluna} = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeContasPagarOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT count(*)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR");
            // Counts payable titles created from the fiscal note.
            sql.AppendLine($"WHERE CD_NOTA_EMITIDA = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeBaixasLancamentoFiscal(OrigemPagamento origem, int codigoLancamento)
        {
            var sql = new StringBuilder();

            var coluna = origem == OrigemPagamento.Venda ? "CD_NOTA_FATURAMENTO" : "CD_NOTA_EMITIDA";
            // For LancamentoFiscal only, settlements whose own CD_NOTA_EMITIDA matches are also
            // counted, even when their title points elsewhere. Because the join is INNER, the
            // settlement still needs a title row.
            var inner = origem == OrigemPagamento.LancamentoFiscal ? $"OR TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_NOTA_EMITIDA = {codigoLancamento}" : "";

            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS");
            sql.AppendLine(
                "INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS.CD_LANCAMENTO");
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.{coluna} = {codigoLancamento} {inner}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterQuantidadeBaixasContasAPagarOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*)");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO");
            // Counts payable settlements whose title came from the fiscal note.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_APAGAR.CD_NOTA_EMITIDA = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public void ExcluirParcelasTitulosPagarOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE PARCELAS");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS PARCELAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = PARCELAS.CD_LANCAMENTO");
            // Payable installments are found through the parent title, so this runs before
            // ExcluirTitulosPagarOutrasNotas.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_APAGAR.CD_NOTA_EMITIDA = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirTitulosPagarOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE TITULOS");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR TITULOS");
            // Deletes the payable titles of the note once their installments are gone.
            sql.AppendLine($"WHERE CD_NOTA_EMITIDA = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirDesdobramentoCustos(OrigemCustoDesdobrado origem, int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE FROM TBL_CUSTOS_DESDOBRADOS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento} AND");
            // The origin is written as its hash code to match the numeric CD_ORIGEM column.
            sql.AppendLine($"      CD_ORIGEM = {origem.GetHashCode()}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirTransferenciaAdiantamentoOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE ADIANTAMENTO");
            sql.AppendLine("FROM TBL_ENTIDADES_ADIANTAMENTOS ADIANTAMENTO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS ON TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_TRANSFERENCIA = ADIANTAMENTO.CD_LCTO_TRANSFERENCIA");
            // Advances are found through the transfer rows of the note, so this must run before
            // ExcluirTransferenciasEntreContasOutrasNotas.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_NOTA = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExcluirTransferenciasEntreContasOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("DELETE TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS");
            // Deletes the note's account transfers.
            sql.AppendLine($"WHERE CD_NOTA = {codigoLancamento}");

            _respositorioBase.Query(sql.ToString());
        }

        public void ExecutarContabilizacao(int codigoLancamento, OrigemContabilizacao origem, int codigoFilial, int numeroParcela, int codigoItem)
        {
            // Calls the accounting procedure with positional arguments in this order: launch,
            // origin code, branch, installment and item.
            _respositorioBase.Query($"SP_CONTABIL_CONTABILIZAR {codigoLancamento}, {origem.GetHashCode()},{codigoFilial},{numeroParcela},{codigoItem}");
        }

        public void ExecutarTotalizadorNotasFaturamento(int codigoLancamento)
        {
            // Runs the procedure that totals a billing note.
            bcd.Query($"SP_TOTAL_NOTAS_FATURAMENTO {codigoLancamento}");
        }


        public List<DadosDesdobramentoCusto> ObterDadosDesdobramentoCustoOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT dbo.TBL_NOTAS_EMITIDAS.CD_NOTA as CodigoLancamento, ");
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL) AS ValorItem, ");
            sql.AppendLine("       dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL as ValorTotal, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO as  CodigoSubGrupo, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA AS CodigoContaGerencial, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA AS CodigoCentroCusto,");
            // Gives each material subgroup's share of the note total as a percentage. Items
            // summing 250 on a note of 1000 give 25.
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL) * 100 / dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL AS PercentualDesdobrado");
            sql.AppendLine("FROM dbo.TBL_MATERIAIS ");
            sql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS_SUBGRUPO ON dbo.TBL_MATERIAIS.CD_SUBGRUPO = dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO ");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS ON dbo.TBL_MATERIAIS.CD_MATERIAL = dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL ");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine($"where TBL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            sql.AppendLine("GROUP BY dbo.TBL_NOTAS_EMITIDAS.CD_NOTA, dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL, dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO, ");
            sql.AppendLine("         dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA, dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA");

            return _respositorioBase.BuscarTodosPorQuery<DadosDesdobramentoCusto>(sql.ToString()).ToList();
        }

        public List<DadosDesdobramentoCusto> ObterDadosDesdobramentoCustoNotaFiscal(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO as CodigoLancamento, ");
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TOTAL) AS ValorItem, ");
            sql.AppendLine("       dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL as ValorTotal, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO as CodigoSubGrupo, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA AS CodigoContaGerencial, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA AS CodigoCentroCusto,");
            // Same share calculation for the product items of a billing note.
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TOTAL) * 100 / dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL AS PercentualDesdobrado");
            sql.AppendLine("FROM dbo.TBL_MATERIAIS ");
            sql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS_SUBGRUPO ON dbo.TBL_MATERIAIS.CD_SUBGRUPO = dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO ");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_FATURAMENTO_ITENS ON dbo.TBL_MATERIAIS.CD_MATERIAL = dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL ");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_FATURAMENTO ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine($"where TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine("GROUP BY dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO, dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL, dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO, ");
            sql.AppendLine("         dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA, dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA");

            // UNION, not UNION ALL, so a services row identical to a products row appears only
            // once.
            sql.AppendLine("UNION");

            sql.AppendLine("SELECT dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO as CodigoLancamento, ");
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL) AS ValorItem, ");
            sql.AppendLine("       dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL as ValorTotal, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO as CodigoSubGrupo, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA AS CodigoContaGerencial, ");
            sql.AppendLine("       dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA AS CodigoCentroCUsto,");
            sql.AppendLine("       SUM(dbo.TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL) * 100 / dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL AS PercentualDesdobrado");
            sql.AppendLine("FROM dbo.TBL_MATERIAIS ");
            sql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS_SUBGRUPO ON dbo.TBL_MATERIAIS.CD_SUBGRUPO = dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO ");
            // Services join the materials table by CD_SERVICO, so a service must exist as a
            // material to be counted.
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_FATURAMENTO_SERVICOS ON dbo.TBL_MATERIAIS.CD_MATERIAL = dbo.TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO ");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_FATURAMENTO ON dbo.TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine("GROUP BY dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO, dbo.TBL_NOTAS_FATURAMENTO.VL_TOTAL, dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO, ");
            sql.AppendLine("         dbo.TBL_MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA, dbo.TBL_MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA");
            return _respositorioBase.BuscarTodosPorQuery<DadosDesdobramentoCusto>(sql.ToString()).ToList();
        }

        public List<FormaPagamento> ObterFormaPagamentoAutorizadaEntidade(int codigoEntidade)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT " + new GeradorSql().GerarCamposControles<FormaPagamento>());
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO");
            // Returns only the payment forms listed as authorized for the entity.
            sql.AppendLine("INNER JOIN TBL_ENTIDADES_FORMA_PAGAMENTO_AUTORIZADAS ON TBL_ENTIDADES_FORMA_PAGAMENTO_AUTORIZADAS.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            sql.AppendLine($"WHERE TBL_ENTIDADES_FORMA_PAGAMENTO_AUTORIZADAS.CD_ENTIDADE = {codigoEntidade}");

            return _respositorioBase.BuscarTodosPorQuery<FormaPagamento>(sql.ToString()).ToList();
        }

        public List<FormaPagamento> ObterFormasPagamentoFilialPermitidas(int codigoFilial, bool validarFilialAutorizada)
        {
            var sql = new StringBuilder();

            sql.AppendLine($"SELECT " + new GeradorSql().GerarCamposControles<FormaPagamento>());
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO");

            if (validarFilialAutorizada)
            {
                // The LEFT JOIN keeps forms with no branch rows, and the next condition treats
                // those as allowed in every branch.
                sql.AppendLine("LEFT JOIN TBL_FORMA_PAGAMENTO_FILIAIS ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = TBL_FORMA_PAGAMENTO_FILIAIS.CD_FORMA_PAGAMENTO");
            }

            sql.AppendLine("WHERE X_ATIVO = 1");
            // For branch 4 this keeps forms linked to branch 4 or linked to no branch. A form
            // linked to several branches yields one joined row per link.
            sql.AppendLine(validarFilialAutorizada ? $"AND (TBL_FORMA_PAGAMENTO_FILIAIS.CD_FILIAL = {codigoFilial} OR TBL_FORMA_PAGAMENTO_FILIAIS.CD_FILIAL IS NULL)" : "");

            return _respositorioBase.BuscarTodosPorQuery<FormaPagamento>(sql.ToString()).ToList();
        }

        public Carteira ObterCarteiraFilialPermitida(int codigoFilial, bool validarFilialAutorizada, int codigoCarteira)
        {
            var sql = new StringBuilder();

            sql.AppendLine($"SELECT *");
            sql.AppendLine("FROM TBL_FINANCEIRO_CARTEIRA");

            if (validarFilialAutorizada)
            {
                // Same branch rule as ObterFormasPagamentoFilialPermitidas, applied to one
                // carteira.
                sql.AppendLine("LEFT JOIN TBL_CARTEIRA_FILIAIS ON TBL_FINANCEIRO_CARTEIRA.CD_CARTEIRA = TBL_CARTEIRA_FILIAIS.CD_CARTEIRA");
            }

            // The carteira must also be active and flagged for sales only.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_CARTEIRA.CD_CARTEIRA = {codigoCarteira} AND X_ATIVO = 1 AND X_SOMENTE_VENDA = 1");
            sql.AppendLine(validarFilialAutorizada ? $"AND (TBL_CARTEIRA_FILIAIS.CD_FILIAL = {codigoFilial} OR TBL_CARTEIRA_FILIAIS.CD_FILIAL IS NULL)" : "");

            return _respositorioBase.BuscarPorQuery<Carteira>(sql.ToString());
        }

        public int ObterFormaPagamentoPossuiDesconto(int codigoFormaPagamento)
        {
            // Returns how many discount rows the form has; any value above 0 means it has
            // discounts.
            return _respositorioBase.BuscarPorQuery<int>($"SELECT COUNT(*) FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO_DESCONTOS WHERE CD_FORMA_PAGAMENTO = {codigoFormaPagamento}");
        }


        public int BuscarQuantidadeFormasPagamentoValidaoLimiteCredito(List<int> codigosFormasPagamento)
        {
            // An empty list returns 0 without querying, which also avoids building an empty IN
            // list.
            if (codigosFormasPagamento.Count <= 0)
            {
                return 0;
            }

            var sql = new StringBuilder();

            sql.AppendLine("SELECT count(*)");
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO");
            // Counts how many of the given forms require a credit check.
            sql.AppendLine($"WHERE CD_FORMA_PAGAMENTO in (" + string.Join(",", codigosFormasPagamento) + ") AND ");
            sql.AppendLine("      X_VERIFICA_CREDITO = 1");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public List<Dominio.Entidades.EntidadeAdiantamento> BuscarBaixasAdiantamento(int codigoEntidade, int codigoEmpresa, int codigoFilial, int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT *");
            sql.AppendLine("FROM TBL_ENTIDADES_ADIANTAMENTOS ");
            sql.AppendLine($"WHERE CD_EMPRESA = {codigoEmpresa} ");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial} ");
            sql.AppendLine($"AND CD_ENTIDADE = {codigoEntidade} ");
            // The item column is compared with the launch code, and only rows linked to a payable
            // or a receivable launch are kept.
            sql.AppendLine($"AND CD_ITEM = {codigoLancamento} ");
            sql.AppendLine("AND (CD_LCTO_CP IS NOT NULL OR CD_LCTO_CR IS NOT NULL) ");

            return _respositorioBase.BuscarTodosPorQuery<Dominio.Entidades.EntidadeAdiantamento>(sql.ToString()).ToList();
        }

        public BandeiraCartao BuscarBandeiraPorNome(string bandeira)
        {
            // Both sides are lowered, so the brand name matches regardless of case.
            return _respositorioBase.BuscarPorQueryGerador<BandeiraCartao>($"lower(DS_BANDEIRA) = lower('{EscaparTexto(bandeira)}')");
        }

        public BandeiraCartao BuscarBandeiraPorCodigoSitef(string codigoBandeira)
        {
            // Exact match on the SiTef brand code, stored as text.
            return _respositorioBase.BuscarPorQueryGerador<BandeiraCartao>($"DS_CODIGO_SITEF = '{EscaparTexto(codigoBandeira)}'");
        }

        public FormaPagamento BuscarFormaPagamentoBandeira(TipoPagamentoCartao tipoOperacaoTef, string bandeira)
        {
            var sql = new StringBuilder();

            sql.AppendLine(RetornarSqlBuscaFormaPagamentoBandeira(tipoOperacaoTef));
            // The brand is lowered in C# and the column in SQL, so the match ignores case. A null
            // bandeira would fail at ToLower before any query runs.
            sql.AppendLine($"AND lower(TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS.DS_BANDEIRA) = '{EscaparTexto(bandeira.ToLower())}'");

            return _respositorioBase.BuscarPorQuery<FormaPagamento>(sql.ToString());
        }

        public FormaPagamento BuscarFormaPagamentoCodigoBandeira(TipoPagamentoCartao tipoOperacaoTef, int codigoBandeira)
        {
            var sql = new StringBuilder();

            sql.AppendLine(RetornarSqlBuscaFormaPagamentoBandeira(tipoOperacaoTef));
            // Filters on the form's brand code instead of the brand name.
            sql.AppendLine($"AND TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_BANDEIRA = {codigoBandeira}");

            return _respositorioBase.BuscarPorQuery<FormaPagamento>(sql.ToString());
        }

        public FormaPagamento BuscaFormaPagamentoPorCodigoBandeiraTef(TipoPagamentoCartao tipoOperacaoTef, string codigoBandeiraSitef, int codigoTipoPagamento, int codigoTipoPagamentoNfe, EstadoEnum estadoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine(RetornarSqlBuscaFormaPagamentoBandeira(tipoOperacaoTef));
            sql.AppendLine("AND DS_CODIGO_SITEF = '" + EscaparTexto(codigoBandeiraSitef) + "'");

            // Any value above -1, including 0, adds this filter, so pass -1 to skip it.
            if (codigoTipoPagamento > -1)
            {
                sql.AppendLine($"AND CD_TIPO_PAGAMENTO = '{codigoTipoPagamento}'");
            }

            // Only positive NF-e codes filter; 0 or less leaves the filter out.
            if (codigoTipoPagamentoNfe > 0)
            {
                sql.AppendLine($"AND NR_FORMA_PAGAMENTO_NFE = '{codigoTipoPagamentoNfe}'");
            }

            // A null result is replaced by a new, empty FormaPagamento, so callers never receive
            // null here.
            return _respositorioBase.BuscarPorQuery<FormaPagamento>(sql.ToString()) ?? new FormaPagamento();
        }

        private string RetornarSqlBuscaFormaPagamentoBandeira(TipoPagamentoCartao tipoOperacaoTef)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT " + new GeradorSql().GerarCamposControles<FormaPagamento>());
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS on TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS.CD_BANDEIRA = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_BANDEIRA");
            // PosTef checks X_TEF_POS, and every other type checks X_TEF. The text ends inside the
            // WHERE, so callers append AND conditions.
            sql.AppendLine("WHERE " + (tipoOperacaoTef == TipoPagamentoCartao.PosTef ? "X_TEF_POS" : "X_TEF") + " = 1");

            return sql.ToString();
        }

        public List<BandeiraCartao> BuscarBandeirasFormasPagamento(TipoPagamentoCartao tipoOperacaoTef, string filtro)
        {
            var sql = new StringBuilder();

            sql.AppendLine("Select " + new GeradorSql().GerarCamposControles<BandeiraCartao>());
            sql.AppendLine("from TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_BANDEIRA = TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS.CD_BANDEIRA");

            // Same TEF flag choice as RetornarSqlBuscaFormaPagamentoBandeira. Because of the inner
            // join, a brand used by several forms appears once per form.
            sql.AppendLine("WHERE " + (tipoOperacaoTef == TipoPagamentoCartao.PosTef ? "X_TEF_POS" : "X_TEF") + " = 1 AND");
            // Searches "name code", so brand 5 named Visa is matched as "Visa 5".
            sql.AppendLine(
                $"      DS_BANDEIRA + ' ' + Convert(varchar,TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS.CD_BANDEIRA) LIKE '%{EscaparTexto(filtro)}%'");

            return _respositorioBase.BuscarTodosPorQuery<BandeiraCartao>(sql.ToString()).ToList();
        }

        public BandeiraCartao BuscarBandeiraPorCodigo(int codigoBandeira)
        {
            return _respositorioBase.BuscarPorQueryGerador<BandeiraCartao>(codigoBandeira);
        }

        public decimal BuscarPercetualAdministradoraTefFormaPagamento(int codigoFormaPagamento, int quantidadeParcelas)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT VL_PERCENTUAL ");
            sql.AppendLine("FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO_INTERVALOS_PERCENTUAIS");
            sql.AppendLine($"WHERE CD_FORMA_PAGAMENTO = {codigoFormaPagamento} AND");
            // BETWEEN includes both ends. With ranges 1–3 and 4–12, a count of 3 falls in the
            // first range and 4 in the second.
            sql.AppendLine($"      {quantidadeParcelas} BETWEEN VL_INICIO_INTERVALO AND VL_FIM_INTERVALO");

            return _respositorioBase.BuscarPorQuery<decimal>(sql.ToString());
        }

        public TituloReceber ObterContasAReceber(int id)
        {
            return _respositorioBase.BuscarPorQueryGerador<TituloReceber>(id);
        }

        public ContaCorrente ObterContaCorrente(int CodigoContaCorrente)
        {
            return _respositorioBase.BuscarPorQueryGerador<ContaCorrente>(CodigoContaCorrente);
        }

        public IEnumerable<ContaCorrente> ObterContasCorrente(string filtro)
        {
            return _respositorioBase.BuscarTodosPorQueryGerador<ContaCorrente>(filtro);
        }

        public AnaliseCreditoContas ObterAnaliseCreditoContas(int CodigoAnaliseCredito)
        {
            return _respositorioBase.BuscarPorQueryGerador<AnaliseCreditoContas>(CodigoAnaliseCredito);
        }

        public Bacen ObterBacen(int codigoBacen)
        {
            return _respositorioBase.BuscarPorQueryGerador<Bacen>(codigoBacen);
        }

        public AnaliseCreditoContas ObterAnaliseCreditoConta(int codigoConta, int codigoEntidade)
        {
            return _respositorioBase.BuscarPorQueryGerador<AnaliseCreditoContas>($"CD_ID = {codigoConta} AND CD_ENTIDADE = {codigoEntidade}");
        }

        public DadosTituloBaixaRetorno BuscarDadosTituloReceberRetorno(long nossoNumero)
        {
            // Identifies the installment by its NR_NOSSO_NUMERO alone.
            return bcd.BuscarPorQuery<DadosTituloBaixaRetorno>(SqlBuscaDadosTitulosReceberRetorno() +
                                                               $"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_NOSSO_NUMERO = {nossoNumero}");
        }

        public DadosTituloBaixaRetorno BuscarDadosTituloReceberRetorno(long nossoNumero, int numeroParcela)
        {
            // This overload compares the long argument with the title's CD_LANCAMENTO and adds the
            // installment number.
            return bcd.BuscarPorQuery<DadosTituloBaixaRetorno>(SqlBuscaDadosTitulosReceberRetorno() +
                $"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = {nossoNumero} AND NR_PARCELA = {numeroParcela}");
        }

        public DadosTituloBaixaRetorno BuscarDadosTituloReceberRetorno(long nossoNumero, string numeroBacen, int codigoEmpresa)
        {
            // Adds the bank number and company. The bank comes through LEFT JOINs, so an
            // installment without an account or BACEN row fails the NR_BANCO test.
            return bcd.BuscarPorQuery<DadosTituloBaixaRetorno>(SqlBuscaDadosTitulosReceberRetorno() +
                $"WHERE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_NOSSO_NUMERO = {nossoNumero} AND NR_BANCO = '{EscaparTexto(numeroBacen)}' AND TBL_FINANCEIRO_TITULOS_ARECEBER.CD_EMPRESA = {codigoEmpresa}");
        }

        public int? BuscarNumeroParcela(long nossoNumero, int codigoLancamento)
        {
            return bcd.BuscarPorQuery<int?>(SqlBuscarNumeroParcela(nossoNumero, codigoLancamento));
        }

        /// <summary>
        /// Returns the installment number for a given nosso número within one launch;
        /// BuscarNumeroParcela reads it as int? .
        /// </summary>
        private string SqlBuscarNumeroParcela(long nossoNumero, int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("   NR_PARCELA")
                .AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS")
                .AppendLine($"WHERE NR_NOSSO_NUMERO = {nossoNumero} AND CD_LANCAMENTO = {codigoLancamento}")
                .ToString();
        }

        private string SqlBuscaDadosTitulosReceberRetorno()
        {
            var sql = new StringBuilder();

            // Column aliases come from nameof, so renaming a DadosTituloBaixaRetorno property
            // renames its alias as well.
            sql.AppendLine($"SELECT TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO as {nameof(DadosTituloBaixaRetorno.CodigoLancamento)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_NOSSO_NUMERO as {nameof(DadosTituloBaixaRetorno.NossoNumero)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_NOTA_FATURAMENTO as {nameof(DadosTituloBaixaRetorno.CodigoLancamentoNotaFaturamento)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE as {nameof(DadosTituloBaixaRetorno.CodigoCliente)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.VL_SALDO as {nameof(DadosTituloBaixaRetorno.ValorSaldo)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.VL_PARCELA_ORIGINAL_TITULO_AGRUPADO as {nameof(DadosTituloBaixaRetorno.ValorParcelaOriginalTituloAgrupado)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.X_BOLETO_AGRUPADO as {nameof(DadosTituloBaixaRetorno.BoletoAgrupado)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.NR_PARCELA as {nameof(DadosTituloBaixaRetorno.NumeroParcela)},");
            sql.AppendLine($"       TBL_FINANCEIRO_TITULOS_ARECEBER.NR_DOCUMENTO as {nameof(DadosTituloBaixaRetorno.NumeroDocumento)},");
            sql.AppendLine($"       TBL_ENTIDADES.DS_ENTIDADE as {nameof(DadosTituloBaixaRetorno.NomeCliente)}");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_LANCAMENTO");
            // LEFT JOINs keep installments that have no client, account or BACEN row. The text
            // ends before WHERE, and each caller appends its own condition.
            sql.AppendLine("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_CONTA_CORRENTE_BACEN ON TBL_FINANCEIRO_CONTA_CORRENTE.CD_BACEN = TBL_FINANCEIRO_CONTA_CORRENTE_BACEN.CD_BACEN");

            return sql.ToString();
        }

        public ContaCorrenteTransferencia ObterContaCorrenteTransferencia(int codigoTransferencias)
        {
            return bcd.BuscarPorQueryGerador<ContaCorrenteTransferencia>(codigoTransferencias);
        }

        public ContaCorrenteLancamentoDiario ObterContaCorrenteLancamentoDiario(int codigoLancamento)
        {
            return bcd.BuscarPorQueryGerador<ContaCorrenteLancamentoDiario>(codigoLancamento);
        }


        /// <summary>
        /// Returns the contract total, the sum of its installments and the form's verify flag in an
        /// untyped object. Grouping by the total and the flag gives one row per contract.
        /// </summary>
        public object VerificarParcelaMaiorTotal(int codigoContrato)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT VL_TOTAL_RCV AS TotalContrato, ");
            sql.AppendLine("       SUM(PARCELAS.VL_PARCELA) AS TotalParcelas, ");
            sql.AppendLine("       X_VERIFICA_PARCELAS AS VerificarParcelas ");
            sql.AppendLine("FROM TBL_CEREAIS_CONTRATOS CONTRATO ");
            sql.AppendLine("JOIN TBL_CEREAIS_CONTRATOS_PARCELAS PARCELAS ON PARCELAS.CD_CONTRATO = CONTRATO.CD_CONTRATO ");
            sql.AppendLine("JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO PAGAMENTO ON PAGAMENTO.CD_FORMA_PAGAMENTO = CONTRATO.CD_FORMA_PAGAMENTO ");
            sql.AppendLine($"WHERE CONTRATO.CD_CONTRATO = {codigoContrato} ");
            sql.AppendLine("GROUP BY X_VERIFICA_PARCELAS, ");
            sql.AppendLine("         VL_TOTAL_RCV ");

            return bcd.BuscarPorQuery<object>(sql.ToString());
        }

        public void ExcluirContaCorrente(int codigoConta)
        {
            var sql = new StringBuilder();

            // Removes one credit-analysis account row by its CD_ID.
            sql.AppendLine("DELETE TBL_ANALISE_CREDITO_CONTAS ");
            sql.AppendLine($"WHERE CD_ID = {codigoConta}");

            _respositorioBase.Query(sql.ToString());
        }

        public int ObterCodigoContaContabilFornecedor(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CONTA.CD_CONTA_CTB_FOR");
            sql.AppendLine("FROM TBL_ENTIDADES FORNECEDOR");
            sql.AppendLine("JOIN TBL_ENTIDADES_CONTA_CONTABEIS CONTA ON CONTA.CD_ENTIDADE = FORNECEDOR.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_FINANCEIRO_TITULOS_APAGAR APAGAR ON APAGAR.CD_FORNECEDOR = FORNECEDOR.CD_ENTIDADE");
            sql.AppendLine($"WHERE APAGAR.CD_LANCAMENTO = {codigoLancamento}");
            // Only entities flagged as suppliers return an accounting account code.
            sql.AppendLine("AND FORNECEDOR.X_FORNECEDOR = 1");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public CotacaoMoeda ObterUltimaCotacao(int codigoMoeda)
        {
            return bcd.BuscarPorQuery<CotacaoMoeda>(RetornarSqlPesquisaCotacaoAtual(codigoMoeda));
        }

        private string RetornarSqlPesquisaCotacaoAtual(int codigoMoeda)
        {
            var sql = new StringBuilder();

            // TOP 1 with descending DT_COTACAO picks the most recent quote for the currency.
            sql.AppendLine("SELECT TOP 1 ");
            sql.AppendLine(new GeradorSql().GerarCamposControles<CotacaoMoeda>());
            sql.AppendLine("FROM TBL_FINANCEIRO_MOEDAS_COTACAO");
            sql.AppendLine($"WHERE CD_MOEDA = {codigoMoeda} ");
            sql.AppendLine("ORDER BY DT_COTACAO DESC");

            return sql.ToString();
        }

        public FaturamentoConfiguracao ObterConfiguracoesFaturamento(int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();
            sql.AppendLine($"SELECT CD_CONTA_CORRENTE_DARF as {nameof(FaturamentoConfiguracao.CodigoContaCorrenteDarf)},");
            sql.AppendLine($"       CD_HISTORICO_CONTABIL_DARF as {nameof(FaturamentoConfiguracao.CodigoHistoricoContabilDarf)},");
            sql.AppendLine($"       CD_CONTA_CONTABIL_DARF as {nameof(FaturamentoConfiguracao.CodigoContaContabilDarf)}");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_CONFIGURACOES");
            // Only configurations that have a DARF current account set are read.
            sql.AppendLine("WHERE CD_CONTA_CORRENTE_DARF IS NOT NULL");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial}");

            return bcd.BuscarPorQuery<FaturamentoConfiguracao>(sql.ToString());
        }

        public Decimal BuscaValorDescontoPorConvenio(int numeroConvenio, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_FINANCEIRO_CONTA_CORRENTE.PR_DESC_BOLETO");
            sql.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE");
            sql.AppendLine("JOIN TBL_FINANCEIRO_BOLETOS_CONVENIOS ON TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONTA_CORRENTE = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            // Reads the boleto discount percentage from the agreement's current account,
            // restricted to company and branch.
            sql.AppendLine($"WHERE CD_CONVENIO = {numeroConvenio}");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial}");

            return bcd.BuscarPorQuery<decimal>(sql.ToString());
        }

        public int GravarLancamentoDiario(LancamentoDiario lancamentoDiario)
        {
            // Inserts the daily entry through the gateway's generator and returns that call's int
            // result.
            return _respositorioBase.InserirGerador(lancamentoDiario);

        }

        public LancamentoDiario ObterLancamentoDiario(int codigoLancamento)
        {
            return bcd.BuscarPorQueryGerador<LancamentoDiario>(
                $"CD_LANCAMENTO = {codigoLancamento}");
        }

        public TituloReceberBaixa ObterTituloAReceberBaixa(int codigoLancamento, int numeroParcela, int codigoItem)
        {
            // Settlements are identified by launch, installment and item together.
            return bcd.BuscarPorQueryGerador<TituloReceberBaixa>($"CD_LANCAMENTO = {codigoLancamento} AND NR_PARCELA = {numeroParcela} AND CD_ITEM = {codigoItem}");
        }

        public TituloPagarBaixa ObterTituloAPagarBaixa(int codigoLancamento, int numeroParcela, int codigoItem)
        {
            return bcd.BuscarPorQueryGerador<TituloPagarBaixa>($"CD_LANCAMENTO = {codigoLancamento} AND NR_PARCELA = {numeroParcela} AND CD_ITEM = {codigoItem}");
        }

        public TituloReceberBaixa ObterTituloAReceberBaixa(int codigoIdentificador)
        {
            return bcd.BuscarPorQueryGerador<TituloReceberBaixa>(codigoIdentificador);
        }

        public TituloPagarBaixa ObterTituloAPagarBaixa(int codigoIdentificador)
        {
            return bcd.BuscarPorQueryGerador<TituloPagarBaixa>(codigoIdentificador);
        }

        public string ObterCaixaPessoaSelecionado(int codigoCaixa)
        {
            var sql = new StringBuilder();

            // CONCAT treats NULL as an empty string, so a missing operator leaves the name blank
            // instead of nulling the text. Style 103 writes the opening date as dd/mm/yyyy.
            sql.AppendLine("SELECT CONCAT('Caixa: ', CAIXA.CD_CODIGO, ' - Operador: ', USUARIO.DS_USUARIO, ' - Data de Abertura: ', CONVERT(VARCHAR(10), CAIXA.DT_ABERTURA, 103)) AS DESCRICAO");
            sql.AppendLine("FROM TBL_FINANCEIRO_HISTORICO_CAIXA CAIXA");
            sql.AppendLine("LEFT JOIN TBL_USUARIOS USUARIO ON USUARIO.CD_CODUSUARIO = CAIXA.CD_USUARIO");
            sql.AppendLine($"WHERE CAIXA.CD_CODIGO = {codigoCaixa}");

            return bcd.BuscarPorQuery<string>(sql.ToString());
        }

        public Double BuscarValorInssTituloAPagarParcelas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Reads the INSS value from the launch's installments.
            sql.AppendLine("SELECT VL_VALOR_INSS");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");

            return bcd.BuscarPorQuery<Double>(sql.ToString());
        }

        public Double BuscarValorOutrasEntidadesTituloAPagarParcelas(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT VL_VALOR_OUTRAS_ENTIDADES");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");

            return bcd.BuscarPorQuery<Double>(sql.ToString());
        }

        public ContaCorrente ObterPercentualDiasDescontoBoleto(int codigoConvenio)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT PR_DESC_BOLETO as PorcentagemJurosBoleto,");
            sql.AppendLine("       NR_DIAS_DESCONTO_BOLETO as NumeroDiasDescontoBoleto");
            sql.AppendLine("FROM TBL_FINANCEIRO_BOLETOS_CONVENIOS");
            sql.AppendLine($"JOIN TBL_FINANCEIRO_CONTA_CORRENTE ON TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = TBL_FINANCEIRO_BOLETOS_CONVENIOS.CD_CONTA_CORRENTE");
            // Matched against NR_CONVENIO. Only the two selected columns are filled on the
            // returned ContaCorrente.
            sql.AppendLine($"WHERE NR_CONVENIO = {codigoConvenio}");

            return bcd.BuscarPorQuery<ContaCorrente>(sql.ToString());
        }

        public void InserirCopiaLancamento(NotaFiscal lancamento)
        {
            bcd.InserirGerador(lancamento);
        }

        public int ObterUltimoCodigoLancamento()
        {
            var sql = new StringBuilder();

            // Highest billing launch code, found by descending order and TOP 1.
            sql.AppendLine("SELECT TOP 1 CD_LANCAMENTO");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("ORDER BY CD_LANCAMENTO DESC");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public int ObterUltimoCodigoTituloReceber()
        {
            var sql = new StringBuilder();

            // Same approach for the highest receivable title code.
            sql.AppendLine("SELECT TOP 1 CD_LANCAMENTO");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("ORDER BY CD_LANCAMENTO DESC");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public IEnumerable<EntidadeAdiantamento> ObterEntidadeAdiantamento(Entidade entidade, int codigoEmpresa, int codigoFilial)
        {
            // The entity's client flag decides which advance flag is tested. Results are newest
            // first by launch date.
            return bcd.BuscarTodosPorQueryGerador<EntidadeAdiantamento>($"CD_ENTIDADE = {entidade.Codigo} AND {(entidade.Cliente ? "(X_ADTO_CLIENTE = 1)" : "(X_ADTO_FORNECEDOR = 1)")} AND (CD_EMPRESA = {codigoEmpresa}) AND (CD_FILIAL = {codigoFilial}) ORDER BY DT_LANCAMENTO DESC");
        }

        public int? ObterCodigoCaixaEmAberto(int codigoUsuario)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_CODIGO AS CodigoConta");
            sql.AppendLine("FROM TBL_FINANCEIRO_HISTORICO_CAIXA");
            sql.AppendLine($"WHERE CD_USUARIO = {codigoUsuario}");
            // A session is open while it has no closing date.
            sql.AppendLine("AND DT_FECHAMENTO IS NULL");

            return bcd.BuscarPorQuery<int?>(sql.ToString());
        }

        /// <summary>
        /// Obter saldo de uma conta corrente
        /// </summary>
        /// <param name="codigoContaCorrente">Código da Conta Corrente</param>
        /// <param name="filtro">Filtro a ser usado na cláusula WHERE</param>
        /// <returns>Saldo da conta corrente</returns>
        public double ObterSaldoContaCorrente(int codigoContaCorrente, string filtro, int codigoUsuario)
        {
            // Recalculates before reading, so the view reflects the procedure's latest run for
            // this user.
            RecalcularSaldoContaCorrente(codigoContaCorrente, codigoUsuario);

            var sql = new StringBuilder();

            // The caller's filter is wrapped in parentheses, so OR conditions inside it stay
            // grouped. Rows are ordered by account code.
            sql.AppendLine("SELECT (VL_ENTRADA - VL_SAIDA) AS VL_SALDO FROM DBO.SEL_FINANCEIRO_CONTA_CORRENTE_SALDOS WHERE (" + filtro + ")  ORDER BY CD_CONTA_CORRENTE");

            return bcd.BuscarPorQuery<double>(sql.ToString());
        }

        public int ObterCodigoFornecedor(int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Takes the supplier from the first matching row of the payable settlements view.
            sql.AppendLine("SELECT TOP 1 CD_FORNECEDOR");
            sql.AppendLine("FROM SEL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Metodo para recalcular o saldo de uma conta corrente
        /// </summary>
        /// <param name="codigoContaCorrente"></param>
        public void RecalcularSaldoContaCorrente(int codigoContaCorrente, int codigoUsuario)
        {
            // The cut-off date is tomorrow, as eight digits year-month-day. The interpolated {0}
            // and {1} are plain constants written as 0 and 1.
            bcd.ExecutarComando($"EXEC SP_CALCULA_SALDO_CONTA_CORRENTE {codigoUsuario}, '{DateTime.Now.AddDays(1):yyyyMMdd}', {0}, {codigoContaCorrente}, {0}, {0}, {1}");
        }

        public void DeletarFormasPagamentoMultiplas(int codigoFormaPagamentoMultipla)
        {
            // Deletes one multiple-payment row by CD_ID.
            bcd.ExecutarComando($"DELETE FROM TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS WHERE CD_ID = {codigoFormaPagamentoMultipla}");
        }

        public List<BD.Tabelas.LancamentoContabil> BuscarContabilidadeContasAPagarBaixas(int codigoLancamento, int codigoFilial, int numeroParcela, int codigoItemParcela, int codigoEntidade, int origem)
        {
            // Maps each row of the three-part query into LancamentoContabil objects.
            return bcd.BuscarTodosPorQuery<BD.Tabelas.LancamentoContabil>(
                RetornaSqlContabilidadeContasAPagarBaixas(codigoLancamento, codigoFilial,
                    numeroParcela, codigoItemParcela, codigoEntidade, origem)).ToList();
        }

        private string RetornaSqlContabilidadeContasAPagarBaixas(int codigoLancamento,
                                                                 int codigoFilial, int numeroParcela, int codigoItemParcela, int codigoEntidade, int origem)
        {
            // Stacks interest, fine and discount rows for one payable settlement with UNION ALL,
            // so all rows are kept. Each part reads its own view and labels its rows through
            // Texto. The origem argument becomes a constant column, and both emission and update
            // dates are set to the current time.
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("\tCD_LANCAMENTO AS CodigoLancamento,")
                .AppendLine("\tCD_ENTIDADE AS CodigoEntidade,")
                .AppendLine($"\t{origem} AS Origem,")
                .AppendLine("\tNR_PARCELA As NumeroParcela,")
                .AppendLine("\tCD_ITEM_PARCELA AS CodigoItemParcela,")
                .AppendLine("\tCD_EMPRESA AS CodigoEmpresa,")
                .AppendLine("\tCD_FILIAL AS CodigoFilial,")
                .AppendLine("\tCD_CONTA_DEBITO AS CodigoContaDebito,")
                .AppendLine("\tCD_CONTA_CREDITO AS CodigoContaCredito, ")
                .AppendLine("\tCD_HISTORICO AS CodigoHistorico, ")
                .AppendLine("\tDT_CONTABIL AS DataLancamento,")
                .AppendLine("\tNR_DOCUMENTO AS NumeroDocumento,")
                .AppendLine("\tVL_JURO AS Valor,")
                .AppendLine("\tDS_REFERENTE AS Referente,")
                .AppendLine("\tCD_USUARIOAT AS CodigoUsuario,")
                .AppendLine("\tNR_PARCELAS AS NumeroParcelas,")
                .AppendLine("\t'Juros Obtidos CP' AS Texto,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataEmissao,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataAtualizacao")
                .AppendLine("FROM")
                .AppendLine("\tSEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_JUROS")
                .AppendLine("WHERE")
                .AppendLine($"\tCD_LANCAMENTO = {codigoLancamento}")
                .AppendLine($"\tAND CD_FILIAL = {codigoFilial}")
                .AppendLine($"\tAND NR_PARCELA = {numeroParcela}")
                .AppendLine($"\tAND CD_ITEM_PARCELA = {codigoItemParcela}")
                .AppendLine($"\tAND CD_ENTIDADE = {codigoEntidade}")
                .AppendLine("")
                .AppendLine("UNION ALL")
                .AppendLine("")
                .AppendLine("SELECT")
                .AppendLine("\tCD_LANCAMENTO AS CodigoLancamento,")
                .AppendLine("\tCD_ENTIDADE AS CodigoEntidade,")
                .AppendLine($"\t{origem} AS Origem,")
                .AppendLine("\tNR_PARCELA As NumeroParcela,")
                .AppendLine("\tCD_ITEM_PARCELA AS CodigoItemParcela,")
                .AppendLine("\tCD_EMPRESA AS CodigoEmpresa,")
                .AppendLine("\tCD_FILIAL AS CodigoFilial,")
                .AppendLine("\tCD_CONTA_DEBITO AS CodigoContaDebito,")
                .AppendLine("\tCD_CONTA_CREDITO AS CodigoContaCredito,")
                .AppendLine("\tCD_HISTORICO AS CodigoHistorico,")
                .AppendLine("\tDT_CONTABIL AS DataLancamento,")
                .AppendLine("\tNR_DOCUMENTO AS NumeroDocumento,")
                .AppendLine("\tVL_MULTA AS Valor,")
                .AppendLine("\tDS_REFERENTE AS Referente,")
                .AppendLine("\tCD_USUARIOAT AS CodigoUsuario,")
                .AppendLine("\tNR_PARCELAS AS NumeroParcelas,")
                .AppendLine("\t'Multas Obtidas CP' AS Texto,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataEmissao,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataAtualizacao")
                .AppendLine("FROM")
                .AppendLine("\tSEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_MULTAS")
                .AppendLine("WHERE")
                .AppendLine($"\tCD_LANCAMENTO = {codigoLancamento}")
                .AppendLine($"\tAND CD_FILIAL = {codigoFilial}")
                .AppendLine($"\tAND NR_PARCELA = {numeroParcela}")
                .AppendLine($"\tAND CD_ITEM_PARCELA = {codigoItemParcela}")
                .AppendLine($"\tAND CD_ENTIDADE = {codigoEntidade}")
                .AppendLine("")
                .AppendLine("UNION ALL")
                .AppendLine("")
                .AppendLine("SELECT")
                .AppendLine("\tCD_LANCAMENTO AS CodigoLancamento,")
                .AppendLine("\tCD_ENTIDADE AS CodigoEntidade,")
                .AppendLine($"\t{origem} AS Origem,")
                .AppendLine("\tNR_PARCELA As NumeroParcela,")
                .AppendLine("\tCD_ITEM_PARCELA AS CodigoItemParcela,")
                .AppendLine("\tCD_EMPRESA AS CodigoEmpresa,")
                .AppendLine("\tCD_FILIAL AS CodigoFilial,")
                .AppendLine("\tCD_CONTA_DEBITO AS CodigoContaDebito,")
                .AppendLine("\tCD_CONTA_CREDITO AS CodigoContaCredito,")
                .AppendLine("\tCD_HISTORICO  AS CodigoHistorico,")
                .AppendLine("\tDT_CONTABIL AS DataLancamento,")
                .AppendLine("\tNR_DOCUMENTO AS NumeroDocumento,")
                .AppendLine("\tVL_DESCONTO AS Valor,")
                .AppendLine("\tDS_REFERENTE AS Referente,")
                .AppendLine("\tCD_USUARIOAT AS CodigoUsuario,")
                .AppendLine("\tNR_PARCELAS AS NumeroParcelas,")
                .AppendLine("\t'Descontos Obtidos CP' AS Texto,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataEmissao,")
                .AppendLine("\tCURRENT_TIMESTAMP AS DataAtualizacao")
                .AppendLine("FROM")
                .AppendLine("\tSEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_DESCONTOS")
                .AppendLine("WHERE")
                .AppendLine($"\tCD_LANCAMENTO = {codigoLancamento}")
                .AppendLine($"\tAND CD_FILIAL = {codigoFilial}")
                .AppendLine($"\tAND NR_PARCELA = {numeroParcela}")
                .AppendLine($"\tAND CD_ITEM_PARCELA = {codigoItemParcela}")
                .AppendLine($"\tAND CD_ENTIDADE = {codigoEntidade}")
                .AppendLine($"\t")
                .ToString();
        }

        public void InserirComissao(BD.Tabelas.Finaceiro.Comissao comissao, bool comissaoNegativa)
        {
            var sql = new StringBuilder();

            decimal valorComissao = comissao.ValorRecebimento;

            if (comissaoNegativa)
            {
                // Negative commissions store the received value with its sign flipped, so 150.50
                // is written as -150.50.
                valorComissao = comissao.ValorRecebimento * -1;
            }

            sql.AppendLine("INSERT INTO dbo.TBL_COMISSAO");
            sql.AppendLine(" (CD_EMPRESA, CD_FILIAL, CD_USUARIO,CD_VENDA,CD_LANCAMENTO_AGRUPADO,CD_VENDEDOR,");
            sql.AppendLine(" PR_COMISSAO,VL_RECEBIMENTO,CD_ENTIDADE,DT_LANCAMENTO,DT_BAIXA,DT_VENCIMENTO, ");
            sql.AppendLine(" NR_PARCELA,NR_DOCUMENTO,DS_OBS) ");
            sql.AppendLine(" VALUES ");
            sql.AppendLine($" ({comissao.CodigoEmpresa}, {comissao.CodigoFilial},{comissao.CodigoUsuario}, {comissao.CodigoVenda}, ");
            // Numbers are written with ToString and commas are replaced by dots, so a culture that
            // prints 12,5 still produces the SQL literal 12.5.
            sql.AppendLine($" {comissao.CodigoLancamento}, {comissao.CodigoVendedor}, {comissao.PercentualComissao.ToString().Replace(",", ".")}, {valorComissao.ToString().Replace(",", ".")} ,");
            sql.AppendLine($" {comissao.CodigoCliente}, '{comissao.DataLancamento}','{comissao.DataBaixa}', '{comissao.DataVencimento}' ,");
            // Document and observation are quoted with single quotes doubled.
            sql.AppendLine($" {comissao.NumeroParcela}, '{EscaparTexto(comissao.NumeroDocumento)}','{EscaparTexto(comissao.Observacao)}' )");

            _respositorioBase.ExecutarComando(sql.ToString());
        }

        public void AlterarComissao(BD.Tabelas.Finaceiro.Comissao comissao, bool comissaoNegativa, int codigoComissao)
        {
            var sql = new StringBuilder();

            decimal valorComissao = comissao.ValorRecebimento;

            if (comissaoNegativa)
            {
                valorComissao = comissao.ValorRecebimento * -1;
            }

            // Changes the same fields as the insert except the keys, for the row identified by
            // CD_ID, with the same sign and decimal rules.
            sql.AppendLine(" UPDATE dbo.TBL_COMISSAO SET ");
            sql.AppendLine(" PR_COMISSAO =  " + comissao.PercentualComissao.ToString().Replace(",", ".") + ",");
            sql.AppendLine(" VL_RECEBIMENTO = " + valorComissao.ToString().Replace(",", ".") + ", ");
            sql.AppendLine($" DT_LANCAMENTO = '{comissao.DataLancamento}',");
            sql.AppendLine($" DT_BAIXA  = '{comissao.DataBaixa}',");
            sql.AppendLine($" DT_VENCIMENTO = '{comissao.DataVencimento}',");
            sql.AppendLine($" NR_PARCELA  = {comissao.NumeroParcela},");
            sql.AppendLine(" NR_DOCUMENTO = '" + EscaparTexto(comissao.NumeroDocumento) + "',");
            sql.AppendLine(" DS_OBS  ='" + EscaparTexto(comissao.Observacao) + "'  ");
            sql.AppendLine($" WHERE  CD_ID = {codigoComissao}");

            _respositorioBase.ExecutarComando(sql.ToString());
        }

        public double ObterValorComissao(int codigoVenda, int codigoLancamentoAgrupado, int numeroParcela, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            // ISNULL returns 0 when the sale, grouped launch and installment have no commission
            // rows.
            sql.AppendLine($"SELECT ISNULL(SUM(VL_RECEBIMENTO),0)  FROM  dbo.TBL_COMISSAO   WHERE  CD_VENDA = {codigoVenda}");

            sql.AppendLine($" AND CD_LANCAMENTO_AGRUPADO = {codigoLancamentoAgrupado}");
            sql.AppendLine($" AND NR_PARCELA = {numeroParcela}");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            // Rounded to two places; Math.Round uses to-even for midpoints by default.
            return Math.Round(bcd.BuscarPorQuery<double>(sql.ToString()), 2);
        }

        public double ObterPercentualComissaoContasReceber(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            // Commission as a percentage of the note total. A commission of 50 on a total of 1000
            // gives 5, then rounding to two places.
            sql.AppendLine($"SELECT (VL_TOTAL_COMISSAO / VL_TOTAL)* {100} AS PR_COMISSAO FROM TBL_NOTAS_FATURAMENTO  WHERE CD_LANCAMENTO  = {codigoLancamento}  AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            return Math.Round(bcd.BuscarPorQuery<double>(sql.ToString()), 2);
        }

        public double ObterPercentualComissaoContasPagar(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            // Reads the same billing-note columns as ObterPercentualComissaoContasReceber.
            sql.AppendLine($"SELECT (VL_TOTAL_COMISSAO / VL_TOTAL)* {100} AS PR_COMISSAO FROM TBL_NOTAS_FATURAMENTO  WHERE CD_LANCAMENTO  = {codigoLancamento}  AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            return Math.Round(bcd.BuscarPorQuery<double>(sql.ToString()), 2);
        }

        public Dominio.Entidades.NotasFaturamento ObterVendaLancamentoComissao(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ");
            sql.AppendLine(new GeradorSql().GerarCamposControles<Dominio.Entidades.NotasFaturamento>());
            // The billing note must match launch, company and branch together.
            sql.AppendLine($"FROM TBL_NOTAS_FATURAMENTO  WHERE CD_LANCAMENTO  = {codigoLancamento}  AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            return bcd.BuscarPorQuery<Dominio.Entidades.NotasFaturamento>(sql.ToString());
        }

        public List<TituloReceber> ObterVendasLancamentosAgrupados(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ");
            sql.AppendLine(new GeradorSql().GerarCamposControles<TituloReceber>());
            // Returns the titles whose installments were grouped into the given launch, found
            // through CD_LANCAMENTO_AGRUPADO on the installments.
            sql.AppendLine($" FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE CD_LANCAMENTO IN (SELECT CD_LANCAMENTO FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS WHERE CD_LANCAMENTO_AGRUPADO  = {codigoLancamento}  AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial})");

            return bcd.BuscarTodosPorQuery<TituloReceber>(sql.ToString()).ToList();
        }

        public List<TituloReceber> ObterLancamentos(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ");
            sql.AppendLine(new GeradorSql().GerarCamposControles<TituloReceber>());
            // Same field list as above, for one launch restricted to company and branch.
            sql.AppendLine($" FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE CD_LANCAMENTO = {codigoLancamento}  AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            return bcd.BuscarTodosPorQuery<TituloReceber>(sql.ToString()).ToList();
        }

        public List<Dominio.Entidades.FinanceiroTitulosAReceberParcelas> ObterParcelasVendasLancamentosAgrupados(int codigoLancamentoAgrupado, int codigoVenda)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ");
            sql.AppendLine("CD_LANCAMENTO AS cdLancamento, NR_PARCELA AS nrParcela, CD_USUARIO AS cdUsuario, CD_USUARIOAT AS cdUsuarioat, DT_VENCIMENTO AS dtVencimento, VL_PARCELA AS vlParcela, VL_SALDO AS vlSaldo, NR_ATRASO AS nrAtraso, DT_CADASTRO AS dtCadastro, DT_ATUALIZACAO AS dtAtualizacao, CD_CONTA_CORRENTE AS cdContaCorrente, CD_CARTEIRA AS cdCarteira, CD_ID AS cdId, VL_TITULO_ORIGINAL AS vlTituloOriginal, VL_JUROS_CALCULADO AS vlJurosCalculado, VL_MULTA_CALCULADO AS vlMultaCalculado, VL_PARCELA_ORIGINAL AS vlParcelaOriginal, VL_DESCONTO_CALCULADO AS vlDescontoCalculado");
            // The subquery is compared with =, so it expects at most one receivable title per
            // sale. Only installments grouped into the given launch are returned.
            sql.AppendLine(" FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS " +
                           $" WHERE CD_LANCAMENTO_AGRUPADO  = {codigoLancamentoAgrupado} AND CD_LANCAMENTO = (SELECT CD_LANCAMENTO FROM TBL_FINANCEIRO_TITULOS_ARECEBER WHERE CD_NOTA_FATURAMENTO = {codigoVenda} )");

            return bcd.BuscarTodosPorQuery<Dominio.Entidades.FinanceiroTitulosAReceberParcelas>(sql.ToString()).ToList();
        }

        public void LimparAgrupamentosParcelasLancamentoOriginal(int codigoLancamentoAgrupado)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS ");
            // Ungroups every installment pointing at the grouped launch: the grouped flag goes
            // back to 0 and the link becomes NULL.
            sql.AppendLine("SET X_BOLETO_AGRUPADO = 0, CD_LANCAMENTO_AGRUPADO = NULL ");
            sql.AppendLine($"WHERE CD_LANCAMENTO_AGRUPADO = {codigoLancamentoAgrupado}");

            _respositorioBase.ExecutarComando(sql.ToString());
        }

        private static string EscaparTexto(object valor)
        {
            // Doubles each single quote so the value can sit inside a SQL literal; for example,
            // it's becomes it''s. A null value returns null, which interpolation writes as empty
            // text.
            return valor?.ToString().Replace("'", "''");
        }
    }
}
