/*
 * Gives the billing services one place to read and write invoices, other notes, orders, quotes,
 * service orders, PDV sales and their payments, installments, card data, tax settings and related
 * records. Every member goes through the single IRepositorioBase held by the class. Each call
 * either uses generated SQL keyed on a code or a filter (the ...Gerador calls and GeradorSql) or
 * sends SQL text built here with string.Format, StringBuilder or interpolation. Many public
 * methods take an OrigemPagamento and switch on it to pick the entity type, table or key column
 * for that kind of launch; origins they do not list throw NotImplementedException, return a
 * default or do nothing. Text values that the class quotes as SQL literals go through
 * EscaparTexto, while numeric codes are formatted straight into the statements. The class keeps no
 * state besides the repository, and the one call sequence it enforces itself is the disable,
 * update and re-enable of a trigger in AtualizarContasAReceberFaturamento.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Mapper;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.Entities.Compras;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Orcamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Faturamento.Pedido;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Faturamento.OrdemServico;
using Mivorio.Empresarial.Entities.Faturamento.Ordem_de_Servico;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Cte;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Armamento;
using DadosItensFaturamentoAgrupado = Mivorio.Empresarial.Entities.Faturamento.DadosItensFaturamentoAgrupado;
using Enumeradores = Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    /// <summary>
    /// Holds nothing but _repositorioBase, so one instance can serve any sequence of calls. What a
    /// single-row read returns when nothing matches is decided by IRepositorioBase, not by this
    /// class.
    /// </summary>
    public class FaturamentoRepositorio
    {
        /// <summary>
        /// Every query and command of the class is sent through this repository; it is set once in
        /// a constructor and never replaced.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;

        /// <summary>
        /// Takes whatever RepositorioBaseEmpresarial.ObterInstancia returns, so callers need no
        /// setup.
        /// </summary>
        public FaturamentoRepositorio()
        {
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        /// <summary>
        /// Lets a caller supply its own repository, such as a test double; a null argument is
        /// stored as is and only fails when a method dereferences it.
        /// </summary>
        public FaturamentoRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }
        /// <summary>
        /// Key lookup through the generated select; ObterEntidade&lt;T&gt; below does the same for
        /// any type.
        /// </summary>
        public Entidade BuscarEntidadeLancamento(int codigoEntidade)
        {
            return _repositorioBase.BuscarPorQueryGerador<Entidade>(codigoEntidade);
        }

        /// <summary>
        /// Sums VL_VALOR of the launch's rows in the named payment table; ISNULL turns the NULL of
        /// an empty sum into 0, so a launch with no payments yields 0. The table name is placed
        /// into FROM as given, so it must name a table that has VL_VALOR and CD_LANCAMENTO.
        /// </summary>
        public decimal ObterTotalPagamentoEfetuado(string tabela, int codigoLancamento)
        {
            var sql = string.Format(@"SELECT ISNULL(SUM(VL_VALOR), 0) FROM {0} WHERE CD_LANCAMENTO = {1}", tabela, codigoLancamento);
            return _repositorioBase.BuscarPorQuery<decimal>(sql);
        }

        /// <summary>
        /// The string is a WHERE condition handed to the generator, here selecting the company's
        /// tax settings row.
        /// </summary>
        public Imposto BuscarImposto(int codigoEmpresa)
        {
           return _repositorioBase.BuscarPorQueryGerador<Imposto>(string.Format(@"CD_EMPRESA = {0}", codigoEmpresa));
        }
        
        /// <summary>
        /// Returns the CME's CSLL percentage exactly as stored; nothing here divides it by 100.
        /// </summary>
        public decimal BuscarCSLL(int codigoCME)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(string.Format(@"SELECT NR_PERCENTUAL_CSLL_PRODUTO FROM TBL_CME WHERE CD_CME = {0}", codigoCME));
        }

        public decimal BuscarIRRF(int codigoCME)
        {
            // Unlike BuscarCSLL, a row only qualifies when X_IRRF = 1, so a CME that does not
            // withhold IRRF produces no row and the caller gets whatever the repository returns
            // for an empty result.
            return _repositorioBase.BuscarPorQuery<decimal>(string.Format(@"SELECT NR_PERCENTUAL_IRRF_PRODUTO FROM TBL_CME WHERE CD_CME = {0} AND X_IRRF = 1", codigoCME));
        }

        /// <summary>
        /// Reads the raw X_IRRF flag of the CME, the same flag that gates BuscarIRRF above.
        /// </summary>
        public bool BuscarRetemIRRF(int codigoCME)
        {
            return _repositorioBase.BuscarPorQuery<bool>(string.Format(@"SELECT X_IRRF FROM TBL_CME WHERE CD_CME = {0}", codigoCME));
        }

        /// <summary>
        /// Per-client flag from TBL_ENTIDADES; it is read separately from the CME flags.
        /// </summary>
        public bool BuscarClienteRetemIRRF(int codigoCliente)
        {
            return _repositorioBase.BuscarPorQuery<bool>(string.Format(@"SELECT X_RETEM_IRRF FROM TBL_ENTIDADES WHERE CD_ENTIDADE = {0}", codigoCliente));
        }

        /// <summary>
        /// Generic key lookup with no constraint on T; the generator decides the table from the
        /// type.
        /// </summary>
        public T ObterEntidade<T>(int codigo)
        {
            return _repositorioBase.BuscarPorQueryGerador<T>(codigo);
        }

        /// <summary>
        /// Billing settings are kept per company and branch, so both codes are needed;
        /// ObterConfiguracao further down runs the same query.
        /// </summary>
        public FaturamentoConfiguracao ObterConfiguracoesNotasFaturamento(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<FaturamentoConfiguracao>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        public ConfiguracaoPedido ObterConfiguracoesPedido(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoPedido>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Returns the order settings of every company and branch whose DS_CHAVE_API is filled, or
        /// an empty list when none has a key.
        /// </summary>
        public List<ConfiguracaoPedido> ObterConfiguracoesPedidoEcommerce()
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<ConfiguracaoPedido>("DS_CHAVE_API IS NOT NULL").ToList();
        }

        /// <summary>
        /// The type argument decides what the generator selects, so each IConfiguracaoEntrega
        /// implementation is read with the same company and branch filter.
        /// </summary>
        public T ObterConfiguracoesEntrega<T>(int codigoEmpresa, int codigoFilial) where T : IConfiguracaoEntrega
        {
            return _repositorioBase.BuscarPorQueryGerador<T>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        public ConfiguracaoOrcamento ObterConfiguracoesOrcamento(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoOrcamento>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Purchase settings share the company and branch key used by the other configuration
        /// lookups.
        /// </summary>
        public ConfiguracoesCompras ObterConfiguracoesEntrada(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracoesCompras>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Filter-based read of a form of payment; ObterFormaPagamento(int) gets the same row
        /// through a key lookup.
        /// </summary>
        public FormaPagamento ObterConfiguracoesFormaPagamento(int codigoFormaPagamento)
        {
            return _repositorioBase.BuscarPorQueryGerador<FormaPagamento>(string.Format(@"CD_FORMA_PAGAMENTO = {0}", codigoFormaPagamento));
        }

        public Veiculo ObterVeiculo(string placa)
        {
            var sqlGerador = new GeradorSql();
            
            // The plate is quoted into the filter after EscaparTexto doubles any apostrophe.
            return _repositorioBase.BuscarPorQuery<Veiculo>(sqlGerador.GerarSqlSelecaoControles<Veiculo>("NR_PLACA = '" + EscaparTexto(placa) + "'"));
        }

        /// <summary>
        /// Marks the sale invoice's NFSE as cancelled by setting X_CANCELAMENTO_NFSE and the NFSE
        /// status column in one UPDATE; no row is deleted.
        /// </summary>
        public void CancelarNotaFiscalVenda(int codigoLancamento)
        {
            _repositorioBase.ExecutarComando(string.Format(@"UPDATE DBO.TBL_NOTAS_FATURAMENTO SET X_CANCELAMENTO_NFSE = 1, CD_STATUS_NFSE = 5 WHERE CD_LANCAMENTO = {0}", codigoLancamento));
        }

        /// <summary>
        /// Builds the select for the key with GerarSqlSelecao and runs it with BuscarPorQuery,
        /// instead of the BuscarPorQueryGerador path used by ObterLancamento&lt;T&gt;.
        /// </summary>
        public T ObterLancamentoFiscal<T>(int codigoLancamento) where T : ILancamentoFiscal
        {
            var sqlGerador = new GeradorSql();
            return _repositorioBase.BuscarPorQuery<T>(sqlGerador.GerarSqlSelecao<T>(codigoLancamento));
        }

        /// <summary>
        /// Reads as int? so a NULL authorizing-user column can come back as null instead of 0.
        /// </summary>
        public int? ObterCodigoUsuarioAutorizouOrcamento(int codigoOrcamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine(string.Format(@"SELECT CD_USUARIO_AUTORIZOU FROM TBL_ORCAMENTOS WHERE CD_ORCAMENTO = {0}", codigoOrcamento));

            return _repositorioBase.BuscarPorQuery<int?>(sql.ToString());
        }

        /// <summary>
        /// Writes a boleto link and its external id onto one installment, matched by title code and
        /// installment number, while the table's update trigger is switched off.
        /// </summary>
        public void AtualizarContasAReceberFaturamento(int codigoContasAReceber, string boletoId, string linkBoleto, int numeroParcela)
        {
            // The trigger is disabled before the UPDATE so it does not fire for this change; being
            // a table-level ALTER, it stays off until the ENABLE in the finally block runs.
            _repositorioBase.ExecutarComando("ALTER TABLE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS DISABLE TRIGGER TRG_TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS_REGATUALIZAR");
            try
            {
                // The format arguments put the link first and the boleto id second, the reverse of
                // the parameter order; both are escaped because they are quoted literals.
                _repositorioBase.ExecutarComando(string.Format(@"UPDATE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS SET DS_LINK_BOLETO = '{0}' , CD_ID_PEDIDO_MUNDIPAGG = '{1}' WHERE CD_LANCAMENTO = {2} AND NR_PARCELA = {3}", EscaparTexto(linkBoleto), EscaparTexto(boletoId), codigoContasAReceber, numeroParcela));
            }
            finally
            {
                // Re-enabling in finally brings the trigger back even when the UPDATE throws; if
                // the ENABLE itself throws, its exception replaces the one from the update.
                _repositorioBase.ExecutarComando("ALTER TABLE TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS ENABLE TRIGGER TRG_TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS_REGATUALIZAR");
            }
        }

        /// <summary>
        /// The receivable installment that an invoice's installment became: its title, number,
        /// amount and "nosso número"; null when the invoice has no such installment.
        /// </summary>
        public DadosContasAReceberFaturamento ObterDadosContasAReceberFaturamento(int codigoLancamento, int numeroParcela)
        {
            // Goes from invoice to installment through the receivable title whose
            // CD_NOTA_FATURAMENTO is the invoice code, so @codigo here is the invoice launch, not
            // the title.
            return ObterDadosContasAReceber("JOIN TBL_FINANCEIRO_TITULOS_ARECEBER TITULO ON TITULO.CD_LANCAMENTO = PARCELA.CD_LANCAMENTO WHERE TITULO.CD_NOTA_FATURAMENTO = @codigo", codigoLancamento, numeroParcela);
        }

        /// <summary>
        /// The same data for an installment of a receivable title.
        /// </summary>
        public DadosContasAReceberFaturamento ObterDadosContasAReceber(int codigoTituloReceber, int numeroParcela)
        {
            // Here @codigo is matched against the installment's own CD_LANCAMENTO, which is the
            // receivable title code.
            return ObterDadosContasAReceber("WHERE PARCELA.CD_LANCAMENTO = @codigo", codigoTituloReceber, numeroParcela);
        }

        private DadosContasAReceberFaturamento ObterDadosContasAReceber(string filtro, int codigo, int numeroParcela)
        {
            // NR_NOSSO_NUMERO is cast to BIGINT to fill NossoNumero; FirstOrDefault gives null
            // when no row matches and the first row when several do.
            return _repositorioBase.BuscarTodosPorQuery<DadosContasAReceberFaturamento>(
                "SELECT CAST(PARCELA.NR_NOSSO_NUMERO AS BIGINT) AS NossoNumero, PARCELA.CD_LANCAMENTO AS CodigoContasAReceber, " +
                "PARCELA.NR_PARCELA AS NumeroParcela, PARCELA.VL_PARCELA AS ValorParcela " +
                "FROM TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS PARCELA " + filtro + " AND PARCELA.NR_PARCELA = @numeroParcela",
                new { codigo, numeroParcela }).FirstOrDefault();
        }

        /// <summary>
        /// Plain key lookup for any launch type; unlike the OrigemPagamento overload it applies no
        /// value adjustments.
        /// </summary>
        public T ObterLancamento<T>(int codigoLancamento) where T : ILancamentoBase
        {
            return _repositorioBase.BuscarPorQueryGerador<T>(codigoLancamento);
        }

        public bool PagamentoPossuiCarteiraDigital(int codigoPagamento)
        {
            var sql = new StringBuilder();
            // iif yields 1 when the payment's form of payment has a digital wallet number and 0
            // when it is NULL, which is what the bool read relies on.
            sql.AppendLine("SELECT iif(NR_CARTEIRA_DIGITAL IS NULL, 0, 1)");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            sql.AppendLine(string.Format(@"WHERE CD_PAGAMENTO = {0}", codigoPagamento));
                                            
            return _repositorioBase.BuscarPorQuery<bool>(sql.ToString());
        }

        /// <summary>
        /// Maps the origin to its entity type and loads the launch by code. OutrasNotas and
        /// OrdemServico results have Valor rewritten before return (see TratarLancamentoOutrasNotas
        /// and TratarLancamentoOrdemServico), so callers of this overload get net values that
        /// ObterLancamento&lt;T&gt; would not give.
        /// </summary>
        public ILancamentoEntidade ObterLancamento(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return ObterLancamento<NotaFiscal>(codigoLancamento);
                case OrigemPagamento.Orcamento:
                    return ObterLancamento<Entities.Faturamento.Orcamento.Orcamento>(codigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    var outrasNotas = ObterLancamento<Entities.Faturamento.OutrasNotas.OutrasNotas>(codigoLancamento);
                    return TratarLancamentoOutrasNotas(outrasNotas);
                case OrigemPagamento.Pedido:
                    return ObterLancamento<Pedido>(codigoLancamento);
                case OrigemPagamento.Contrato:
                    return ObterLancamento<ContratoRcv>(codigoLancamento);
                case OrigemPagamento.OrdemServico:
                    var ordemServico = ObterLancamento<OrdemServico>(codigoLancamento);
                    return TratarLancamentoOrdemServico(ordemServico);
                // A receivable installment has no launch entity of its own, so one is assembled
                // from the installment and its title.
                case OrigemPagamento.ContasAReceberParcela:
                    return ObterLancamentoTituloReceberParcela(codigoLancamento);
                case OrigemPagamento.Pdv:
                    return ObterLancamento<Pdv>(codigoLancamento);
                case OrigemPagamento.PreVenda:
                    return ObterLancamento<Entities.Faturamento.PreVenda.PreVenda>(codigoLancamento);
                case OrigemPagamento.NotaCompra:
                    return ObterLancamento<Entities.Faturamento.NotaCompra.NotaCompra>(codigoLancamento);
                case OrigemPagamento.Cte:
                    return ObterLancamento<TransporteConhecimentoFrete>(codigoLancamento);
                // Any origin not listed above throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// filtro is a WHERE condition passed unchanged to the generator.
        /// </summary>
        public IEnumerable<T> ObterLancamentos<T>(string filtro) where T : ILancamentoBase
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<T>(filtro);
        }

        /// <summary>
        /// Handles only six origins; Pdv, PreVenda, NotaCompra, Cte and ContasAReceberParcela,
        /// which the single-launch overload accepts, throw here. No value adjustment is made to
        /// OutrasNotas or OrdemServico results.
        /// </summary>
        public IEnumerable<ILancamentoEntidade> ObterLancamentos(OrigemPagamento origemPagamento, string filtro)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return ObterLancamentos<NotaFiscal>(filtro);
                case OrigemPagamento.Orcamento:
                    return ObterLancamentos<Entities.Faturamento.Orcamento.Orcamento>(filtro);
                case OrigemPagamento.OutrasNotas:
                    return ObterLancamentos<Entities.Faturamento.OutrasNotas.OutrasNotas>(filtro);
                case OrigemPagamento.Pedido:
                    return ObterLancamentos<Pedido>(filtro);
                case OrigemPagamento.Contrato:
                    return ObterLancamentos<ContratoRcv>(filtro);
                case OrigemPagamento.OrdemServico:
                    return ObterLancamentos<OrdemServico>(filtro);
                default:
                    throw new NotImplementedException();
            }
        }

        public T ObterMovimentacao<T>(int codigoLancamento) where T : IMovimentacao
        {
            return _repositorioBase.BuscarPorQueryGerador<T>(codigoLancamento);
        }

        /// <summary>
        /// Stock balance of one lot: all entries minus all exits in the lot kardex for the
        /// material, lot, company and branch. Example: entries 10 and 5, exits 4 give 15 − 4 = 11;
        /// with no matching rows the difference is NULL and ISNULL returns 0.
        /// </summary>
        public int BuscarQuantidadeLote(int codigoFilial, int codigoEmpresa, int codigoMaterial, int codigoLote)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"SELECT ISNULL(SUM(NR_ENTRADA) - SUM(NR_SAIDA), 0) ");
            sql.AppendLine(@"FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES ");
            sql.AppendLine(string.Format(@"WHERE CD_MATERIAL = {0} ", codigoMaterial));
            sql.AppendLine(string.Format(@"  AND CD_LOTE = {0} ", codigoLote));
            sql.AppendLine(string.Format(@"  AND CD_EMPRESA = {0} ", codigoEmpresa));
            sql.AppendLine(string.Format(@"  AND CD_FILIAL = {0} ", codigoFilial));
            // Only kardex rows whose CD_ORIGEM is one of these two codes enter the balance; rows
            // of any other origin are ignored.
            sql.AppendLine(@"  AND CD_ORIGEM IN (2, 43) ");

            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }
        
        /// <summary>
        /// Purchase note items are keyed by CD_ENTRADA, the purchase launch code.
        /// </summary>
        public IEnumerable<NotaCompraItem> ObterComprasItens(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<NotaCompraItem>(string.Format(@"CD_ENTRADA = {0}", codigoLancamento));
        }

        /// <summary>
        /// Adds up every line of the material on the note, so a material repeated on several lines
        /// is counted once in total.
        /// </summary>
        public int BuscarQuantidadeItensOutrasNotas(int codigoLancamento, int codigoMaterial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SUM(NR_QUANTIDADE)");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine(string.Format("WHERE CD_NOTA = {0}", codigoLancamento));
            sql.AppendLine(string.Format("  AND CD_MATERIAL = {0}", codigoMaterial));

            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Contract settings read with the same company and branch filter as the other
        /// configuration lookups.
        /// </summary>
        public ConfiguracaoContrato ObterConfiguracaoCereais(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoContrato>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// itens is inserted as is inside IN( ), so it must already be a comma-separated list of
        /// order codes. Example: "5,8,13" gives CD_PEDIDO IN(5,8,13).
        /// </summary>
        public IEnumerable<PedidoItem> BuscarTabelaPrecoItens(string itens)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<PedidoItem>("CD_PEDIDO IN(" + itens + ")");
        }

        /// <summary>
        /// An order can have several e-commerce data rows; all are returned.
        /// </summary>
        public IEnumerable<PedidoDadosEcommerce> BuscarPedidoEcommerce(int codigoPedido)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<PedidoDadosEcommerce>(string.Format("CD_PEDIDO = {0}", codigoPedido));
        }

        /// <summary>
        /// Commission percentage of one material in one price table.
        /// </summary>
        public decimal ObterValorComissaoTabelaPrecoItem(int codigoTabelaPreco, int codigoMaterial)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(string.Format("SELECT PR_COMISSAO FROM TBL_TABELA_PRECOS_ITENS WHERE CD_TABELA_PRECO = {0} AND CD_MATERIAL = {1}", codigoTabelaPreco, codigoMaterial));
        }

        private ILancamentoEntidade TratarLancamentoOrdemServico(OrdemServico ordemServico)
        {
            // Mutates the object just loaded: Valor loses the item, service and header discounts.
            // Example: Valor 1000 with discounts 50, 30 and 20 becomes 900.
            ordemServico.Valor -= (ordemServico.ValorDescontoItens + ordemServico.ValorDescontoServicos + ordemServico.ValorDesconto);
            return ordemServico;
        }

        /// <summary>
        /// Loads the installment, then its title through CodigoTituloReceber, and builds a
        /// TituloReceberParcelaPagamentoDTEF: company, branch, entity, form of payment and notes
        /// come from the title; value, wallet and cadastro date come from the installment.
        /// </summary>
        private ILancamento ObterLancamentoTituloReceberParcela(int codigoLancamento)
        {
            var parcela = _repositorioBase.BuscarPorQueryGerador<TituloReceberParcela>(codigoLancamento);
            var tituloReceber = _repositorioBase.BuscarPorQueryGerador<TituloReceber>(parcela.CodigoTituloReceber);

            // CodigoCarteira reads .Value, so an installment without a wallet throws
            // InvalidOperationException; the document number is the installment code as text, the
            // status is Ativo and the discount 0.
            return new TituloReceberParcelaPagamentoDTEF
            {
                Codigo = codigoLancamento,
                CodigoCarteira = parcela.CodigoCarteira.Value,
                CodigoEmpresa = tituloReceber.CodigoEmpresa,
                CodigoEntidade = tituloReceber.CodigoEntidade,
                CodigoFilial = tituloReceber.CodigoFilial,
                CodigoFormaPagamento = tituloReceber.CodigoFormaPagamento,
                DataEmissao = parcela.DataCadastro,
                NumeroDocumento = parcela.Codigo.ToString(),
                Observacao = tituloReceber.Observacao,
                Valor = parcela.Valor,
                OrigemLancamento = OrigemPagamento.ContasAReceberParcela,
                Status = Utilitarios.Enums.Faturamento.EStatusLancamento.Ativo,
                ValorDesconto = 0
            };
        }

        private Entities.Faturamento.OutrasNotas.OutrasNotas TratarLancamentoOutrasNotas(Entities.Faturamento.OutrasNotas.OutrasNotas outrasNotas)
        {
            // Subtracts the Funrural, Senar and royalty amounts and adds the FCP total from
            // ObterValorTotalFcpOutrasNotas, which costs one more query. Example: Valor 1000,
            // Funrural 15, Senar 2, royalty 3, FCP 10 gives 1000 − 20 + 10 = 990.
            outrasNotas.Valor +=  -(outrasNotas.ValorFunrural + outrasNotas.ValorSenar + outrasNotas.ValorRoyaltie) + ObterValorTotalFcpOutrasNotas(outrasNotas.Codigo);
            return outrasNotas;
        }

        public decimal ObterValorTotalFcpOutrasNotas(int codigoNota)
        {
            var sql = new StringBuilder();
            // Only items whose CME has X_ICMS_TOTAL_NF = 1 contribute their VL_FCP_ICMS; the rest
            // add 0, and COALESCE turns a note with no items into 0. Example: items with FCP 4
            // (flag on) and 6 (flag off) give 4.
            sql.AppendLine("SELECT COALESCE(SUM(CASE WHEN X_ICMS_TOTAL_NF = 1 THEN VL_FCP_ICMS ELSE 0 END),0)");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS ");
            sql.AppendLine("INNER JOIN TBL_CME ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine(string.Format("WHERE CD_NOTA = {0}", codigoNota));
            return _repositorioBase.BuscarPorQuery<decimal>(sql.ToString());
        }

        /// <summary>
        /// VL_FCP_ST total over a sale invoice's items; ISNULL gives 0 for an invoice without
        /// items. Reached through ObterValorFcpSubstituicaoLancamentoFiscal.
        /// </summary>
        private decimal ObterValorFcpSubstituicaoNotaFiscal(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(
                string.Format(@"SELECT ISNULL(SUM(VL_FCP_ST), 0) FROM TBL_NOTAS_FATURAMENTO_ITENS WHERE CD_LANCAMENTO = {0}",
                    codigoLancamento));
        }

        /// <summary>
        /// Same sum for other notes, whose items are keyed by CD_NOTA instead of CD_LANCAMENTO.
        /// </summary>
        private decimal ObterValorFcpSubstituicaoOutrasNotas(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(
                string.Format(@"SELECT ISNULL(SUM(VL_FCP_ST), 0) FROM TBL_NOTAS_EMITIDAS_ITENS WHERE CD_NOTA = {0}",
                    codigoLancamento));
        }

        /// <summary>
        /// Updates the payment row matched by CD_PAGAMENTO = pagamento.Codigo with GeradorSql's
        /// controls-based update.
        /// </summary>
        public void AtualizarPagamentoLancamento(IPagamento pagamento)
        {
            _repositorioBase.Query(new GeradorSql().GerarSqlAlteracaoControles((object)pagamento, string.Format(@"CD_PAGAMENTO = {0}", pagamento.Codigo)));
        }

        /// <summary>
        /// Despite the name, answers whether at least one payment row exists, using COUNT(*) &gt; 0
        /// for invoices and other notes; every other origin returns true without any query.
        /// </summary>
        public bool BuscarQuantidadePagamento(int codigoLancamento, OrigemPagamento origemPagamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return _repositorioBase.BuscarPorQuery<int>(
                        string.Format(@"SELECT COUNT(*) FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO  WHERE CD_LANCAMENTO = {0}", codigoLancamento)) > 0;
                case OrigemPagamento.OutrasNotas:
                    return _repositorioBase.BuscarPorQuery<int>(
                        string.Format(@"SELECT COUNT(*) FROM TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO  WHERE CD_LANCAMENTO = {0}", codigoLancamento)) > 0;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Despite the name, returns the launch header's VL_TOTAL for invoices and other notes;
        /// every other origin gives 0.
        /// </summary>
        public decimal BuscarQuantidadePagamentosSemParcelas(int codigoLancamento, OrigemPagamento origemPagamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return _repositorioBase.BuscarPorQuery<decimal>(
                    string.Format(@"SELECT VL_TOTAL FROM TBL_NOTAS_FATURAMENTO WHERE CD_LANCAMENTO ={0}", codigoLancamento));
                case OrigemPagamento.OutrasNotas:
                    return _repositorioBase.BuscarPorQuery<decimal>(
                    string.Format(@"SELECT VL_TOTAL FROM TBL_NOTAS_EMITIDAS WHERE CD_NOTA = {0}", codigoLancamento));
            }

            return 0;
        }

        /// <summary>
        /// Lists purchase entry notes of the company and branch (see RetornaSqlNotasFiscais),
        /// narrowed by filtro when it is not empty.
        /// </summary>
        public List<DadosNotaFiscal> ObterNotasFiscais(int codigoEmpresa, int codigoFilial, string filtro = "")
        {
            return _repositorioBase.BuscarTodosPorQuery<DadosNotaFiscal>(RetornaSqlNotasFiscais(filtro, codigoEmpresa,codigoFilial)).ToList();
        }

        /// <summary>
        /// Lists other notes of the company and branch whose document type has CD_OPERACAO = 1,
        /// with the same optional filter.
        /// </summary>
        public List<DadosNotaFiscal> ObterOutrasNotas(int codigoEmpresa, int codigoFilial, string filtro = "")
        {
            return _repositorioBase.BuscarTodosPorQuery<DadosNotaFiscal>(RetornaSqlOutrasNotas(filtro, codigoEmpresa, codigoFilial)).ToList();
        }

        /// <summary>
        /// Picks the payment row type for the origin and delegates to BuscarPagamentosLancamento,
        /// which returns the rows mapped to Pagamento. Contrato, NotaCompra, PreVenda and
        /// ContasAReceberParcela throw.
        /// </summary>
        public List<Pagamento> BuscarPagamentos(OrigemPagamento origem, Enumeradores.TipoPagamento tipoPagamento, int codigoLancamento)
        {
            switch (origem)
            {
                case OrigemPagamento.Orcamento:
                    return BuscarPagamentosLancamento<PagamentoOrcamento>(tipoPagamento, codigoLancamento);
                case OrigemPagamento.Pedido:
                    return BuscarPagamentosLancamento<PagamentoPedido>(tipoPagamento, codigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    return BuscarPagamentosLancamento<PagamentoOutrasNotas>(tipoPagamento, codigoLancamento);
                case OrigemPagamento.NotaFiscal:
                    return BuscarPagamentosLancamento<PagamentoNotaFiscal>(tipoPagamento, codigoLancamento);
                case OrigemPagamento.OrdemServico:
                    return BuscarPagamentosLancamento<PagamentoOrdemServico>(tipoPagamento, codigoLancamento);
                case OrigemPagamento.Pdv:
                    return BuscarPagamentosLancamento<PagamentoPdv>(tipoPagamento, codigoLancamento);
                // Cte payments are read as TransporteConhecimentoFrete rows, which
                // BuscarPagamentosLancamento keys by CD_CONHECIMENTO.
                case OrigemPagamento.Cte:
                    return BuscarPagamentosLancamento<TransporteConhecimentoFrete>(tipoPagamento, codigoLancamento);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Deletes every stored payment of the launch from the origin's payment table; origins not
        /// listed, such as Pdv or Cte, are left untouched without an error.
        /// </summary>
        public void RemoverPagamentos(OrigemPagamento origem, int codigoLancamento)
        {
            switch (origem)
            {
                case OrigemPagamento.Pedido:
                    ExcluirFormaPagamentoRegistrada("TBL_PEDIDOS_FORMAS_PAGAMENTO", codigoLancamento);
                    break;
                case OrigemPagamento.NotaFiscal:
                    ExcluirFormaPagamentoRegistrada("TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO", codigoLancamento);
                    break;
                case OrigemPagamento.Orcamento:
                    ExcluirFormaPagamentoRegistrada("TBL_ORCAMENTOS_FORMAS_PAGAMENTO", codigoLancamento);
                    break;
                case OrigemPagamento.OutrasNotas:
                    ExcluirFormaPagamentoRegistrada("TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO", codigoLancamento);
                    break;
                case OrigemPagamento.OrdemServico:
                    ExcluirFormaPagamentoRegistrada("TBL_ORDEM_SERVICO_FORMAS_PAGAMENTO", codigoLancamento);
                    break;
            }
        }

        /// <summary>
        /// Reads rows of TPagamento and maps each to Pagamento with Mapear. The type picks the key
        /// column and how tipoPagamento is used: Pdv and Cte ignore it, invoices apply a type rule
        /// and drop cancelled card payments, and other types filter by it unless it is Outros.
        /// </summary>
        public List<Pagamento> BuscarPagamentosLancamento<TPagamento>(Enumeradores.TipoPagamento tipoPagamento, int codigoLancamento) where TPagamento : IPagamento
        {
            // Types are compared exactly, so a subclass of one of these payment types falls
            // through to the generic branch.
            if (typeof(TPagamento) == typeof(PagamentoPdv))
            {
                return _repositorioBase.BuscarTodosPorQueryGerador<TPagamento>(string.Format(@"CD_PDV = {0}", codigoLancamento))
                    .Select(x => x.Mapear<Pagamento, TPagamento>()).ToList();
            }
            else if (typeof(TPagamento) == typeof(TransporteConhecimentoFrete))
            {
                return _repositorioBase.BuscarTodosPorQueryGerador<TPagamento>(string.Format(@"CD_CONHECIMENTO = {0}", codigoLancamento))
                    .Select(x => x.Mapear<Pagamento, TPagamento>()).ToList();
            }
            else if (typeof(TPagamento) == typeof(PagamentoNotaFiscal))
            {
                // For any type except Outros, VerificaTipoPagamentoNotasVenda runs first, one
                // extra query. If it returns 2 and Cheques was asked, the condition is
                // NR_TIPO_PAGAMENTO = 2; otherwise it is the enum's integer value, and Outros adds
                // none. Example: launch 7 with Dinheiro gives "CD_LANCAMENTO = 7 AND
                // NR_TIPO_PAGAMENTO = n", where n is (int)Dinheiro.
                var tipoPagamentosFiltro = tipoPagamento == Enumeradores.TipoPagamento.Outros ? string.Empty 
                    : VerificaTipoPagamentoNotasVenda(codigoLancamento) == 2 && tipoPagamento == Enumeradores.TipoPagamento.Cheques ? "AND NR_TIPO_PAGAMENTO = 2" 
                    : string.Format(@"AND NR_TIPO_PAGAMENTO = {0}", (int)tipoPagamento);

                var filtro = string.Format(@"CD_LANCAMENTO = {0} {1}", codigoLancamento, tipoPagamentosFiltro);
                var resultado = _repositorioBase.BuscarTodosPorQueryGerador<TPagamento>(filtro).Select(x => x.Mapear<Pagamento, TPagamento>()).ToList();

                // Card payments with a cancellation date are removed after the read, so the list
                // can be shorter than the stored rows.
                resultado = RemoverPagamentosCartoesCancelados(resultado);
                return resultado;
            }
            else
            {
                // Path taken from BuscarPagamentos for quotes, orders, other notes and service
                // orders: CD_LANCAMENTO plus an optional type condition, none when the type is
                // Outros.
                return _repositorioBase
                .BuscarTodosPorQueryGerador<TPagamento>(string.Format(@"CD_LANCAMENTO = {0}  {1}", codigoLancamento,
                    tipoPagamento == Enumeradores.TipoPagamento.Outros ? string.Empty : string.Format(@"AND NR_TIPO_PAGAMENTO = {0}", (int) tipoPagamento)))
                .Select(x => x.Mapear<Pagamento, TPagamento>()).ToList();
            }
        }

        /// <summary>
        /// The table name is placed in the statement unchanged, so it must be a table keyed by
        /// CD_LANCAMENTO.
        /// </summary>
        public void ExcluirFormaPagamentoRegistrada(string tabela, int codigoLancamento)
        {
            _repositorioBase.ExecutarComando(string.Format(@"DELETE FROM {0} WHERE CD_LANCAMENTO = {1}", tabela, codigoLancamento));
        }
        
        public void AlterarParcela(IPagamentoParcela parcela)
        {
            _repositorioBase.Alterar(parcela);
        }

        public void AlterarPagamento(IPagamento pagamento)
        {
            _repositorioBase.Alterar(pagamento);
        }

        /// <summary>
        /// Inserts through the generator and returns the integer InserirGerador yields.
        /// </summary>
        public int CadastrarPagamento(IPagamento pagamento)
        {
            return _repositorioBase.InserirGerador(pagamento);
        }

        /// <summary>
        /// Creates one payment for the whole invoice by reading the header as payment data,
        /// converting it and inserting it. Returns 0 when no data comes back, otherwise the value
        /// from InserirGerador.
        /// </summary>
        public int InserirPagamentoNotaFiscal(int codigoLancamento, int codigoUsuario)
        {
            var pagamentoNotaFiscal = PopularPagamentoNotaFiscal(BuscarNotaFiscal(codigoLancamento, codigoUsuario));

            if (pagamentoNotaFiscal == null)
            {
                return 0;
            }

            return _repositorioBase.InserirGerador(pagamentoNotaFiscal);
        }

        public void AtualizarStatusFaturamento(string nomeTabela, string nomeColuna, int codigoLancamento, int codigoStatus)
        {
            _repositorioBase.ExecutarComando(PopularAtualizacaoStatusFaturamento(nomeTabela, nomeColuna, codigoLancamento, codigoStatus));
        }

        /// <summary>
        /// Builds an UPDATE on dbo plus the given table that sets CD_STATUS and stamps DT_EMISSAO
        /// for the row whose named column equals the code. Example: ("TBL_PEDIDOS", "CD_PEDIDO",
        /// 12, 3) gives UPDATE DBO.TBL_PEDIDOS SET CD_STATUS = 3, DT_EMISSAO = … WHERE (CD_PEDIDO =
        /// 12).
        /// </summary>
        private string PopularAtualizacaoStatusFaturamento(string nomeTabela, string nomeColuna, int codigoLancamento, int codigoStatus)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE DBO." + nomeTabela);
            sql.AppendLine(string.Format("SET CD_STATUS = {0},", codigoStatus));
            // CONVERT style 112 produces an eight-character yyyymmdd string, so the emission date
            // becomes today with no time of day.
            sql.AppendLine("    DT_EMISSAO = CONVERT(CHAR(8), GETDATE(), 112)");
            sql.AppendLine(string.Format("WHERE ({0} = {1})", nomeColuna, codigoLancamento));

            return sql.ToString();
        }

        private List<TPagamento> RemoverPagamentosCartoesCancelados<TPagamento>(List<TPagamento> formaPagamento) where TPagamento : IPagamento
        {
            // Null or empty input is returned unchanged, which also keeps an empty IN () list out
            // of the SQL below.
            if (formaPagamento == null || !formaPagamento.Any())
            {
                return formaPagamento;
            }

            // Payment codes are joined into a comma list, such as 11,12,13, for the IN clause.
            var codigosPagamentos = formaPagamento.Select(x => x.Codigo).ToList();
            var codigosPagamentosFiltro = string.Join(",", codigosPagamentos);

            var sqlCancelados = "SELECT CD_PAGAMENTO AS CodigoPagamento FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO WHERE DT_CANCELAMENTO IS NOT NULL AND CD_PAGAMENTO IN (" + codigosPagamentosFiltro +")";
            // Untyped read: each row is dynamic and is read through its CodigoPagamento alias.
            IEnumerable<dynamic> cancelados = _repositorioBase.BuscarTodosPorQuery(sqlCancelados);
            // A null result counts as no cancelled payments.
            var idsCancelados = cancelados?.Select(x => (int)x.CodigoPagamento).ToList() ?? new List<int>();

            // Keeps the input order and drops every payment whose code has a cancellation date.
            // Example: 11, 12, 13 with 12 cancelled leaves 11 and 13.
            return formaPagamento.Where(x => !idsCancelados.Contains(x.Codigo)).ToList();
        }

        #region | SQL Nota Fiscal

        /// <summary>
        /// Null input gives null, which InserirPagamentoNotaFiscal turns into a 0 return.
        /// </summary>
        private PagamentoNotaFiscal PopularPagamentoNotaFiscal(DadosPagamentoNotaFiscal dadosPagamentoNotaFiscal)
        {
            if (dadosPagamentoNotaFiscal == null)
            {
                return null;
            }

            // The payment is typed as Cheques and its Valor is the invoice total minus the
            // administrator share from DescontarValorOperadoraTEFTituloReceber; the other fields
            // are copied as read.
            return new PagamentoNotaFiscal()
            {
                CodigoCarteira = dadosPagamentoNotaFiscal.CodigoCarteira,
                CodigoFormaPagamento = dadosPagamentoNotaFiscal.CodigoFormaPagamento,
                CodigoLancamento = dadosPagamentoNotaFiscal.CodigoLancamento,
                CodigoUsuario = dadosPagamentoNotaFiscal.CodigoUsuario,
                CodigoUsuarioAtualizou = dadosPagamentoNotaFiscal.CodigoUsuarioAt,
                Valor = dadosPagamentoNotaFiscal.Valor - DescontarValorOperadoraTEFTituloReceber(dadosPagamentoNotaFiscal),
                ValorMoeda = dadosPagamentoNotaFiscal.ValorMoeda,
                DataAtualizacao = dadosPagamentoNotaFiscal.DataAtualizacao,
                DataCadastro = dadosPagamentoNotaFiscal.DataCadastro,
                TipoPagamento = Enumeradores.TipoPagamento.Cheques
            };
        }

        /// <summary>
        /// The administrator's percentage is taken off only when the form of payment exists and has
        /// GerarContasReceberEntidadeTefNotaFiscal set; otherwise 0 comes back and the payment
        /// keeps the full total. Example: Valor 200 and PercentualAdministradoraCartao 3 give 6, so
        /// the stored payment is 194.
        /// </summary>
        private decimal DescontarValorOperadoraTEFTituloReceber(DadosPagamentoNotaFiscal dadosPagamentoNotaFiscal)
        {
            var formaPagamento = ObterFormaPagamento(dadosPagamentoNotaFiscal.CodigoFormaPagamento);

            if (formaPagamento != null)
            {
                if (!formaPagamento.GerarContasReceberEntidadeTefNotaFiscal)
                {
                    return 0;
                }
                return (dadosPagamentoNotaFiscal.Valor * formaPagamento.PercentualAdministradoraCartao) / 100;

            }
            return 0;
        }

        #endregion

        public int InserirPagamentoOutrasNotas(int codigoLancamento, int codigoUsuario)
        {
            // Loads the note with the generic ObterLancamento<T>, so Valor is the stored header
            // value, without the Funrural, Senar, royalty and FCP adjustment that the
            // OrigemPagamento overload applies.
            var pagamentoOutrasNotas = ObterPagamentoOutrasNotas(ObterLancamento<Entities.Faturamento.OutrasNotas.OutrasNotas>(codigoLancamento), codigoUsuario);

            if (pagamentoOutrasNotas == null)
            {
                return 0;
            }

            return _repositorioBase.InserirGerador(pagamentoOutrasNotas);
        }

        /// <summary>
        /// Builds one Cheques-typed payment for the whole note, marked as using the header's form
        /// of payment. Both user fields are codigoUsuario, both dates are the local current time
        /// and ValorMoeda is 0; a null note gives null.
        /// </summary>
        private PagamentoOutrasNotas ObterPagamentoOutrasNotas(Entities.Faturamento.OutrasNotas.OutrasNotas dadosOutrasNotas, int codigoUsuario)
        {
            if (dadosOutrasNotas == null)
            {
                return null;
            }

            return new PagamentoOutrasNotas()
            {
                CodigoLancamento = dadosOutrasNotas.Codigo,
                TipoPagamento = Enumeradores.TipoPagamento.Cheques,
                CodigoFormaPagamento = dadosOutrasNotas.CodigoFormaPagamento,
                Valor = dadosOutrasNotas.Valor,
                ValorMoeda = 0,
                CodigoUsuario = codigoUsuario,
                CodigoUsuarioAtualizou = codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                UtilizouFormaPagamentoCabecalho = true,
                CodigoCarteira = dadosOutrasNotas.CodigoCarteira,
            };
        }

        #region | SQL Nota Fiscal

        /// <summary>
        /// Runs the SQL from RetornarSqlNotaFaturamento; the user code is written into the selected
        /// columns, not read from the table.
        /// </summary>
        public DadosPagamentoNotaFiscal BuscarNotaFiscal(int codigoLancamento, int codigoUsuario)
        {
            return _repositorioBase.BuscarPorQuery<DadosPagamentoNotaFiscal>(RetornarSqlNotaFaturamento(codigoLancamento, codigoUsuario));
        }

        /// <summary>
        /// Inserts the invoice through the generator and returns InserirGerador's integer.
        /// </summary>
        public int CadastrarNotaFsical(NotaFiscal notaFiscal)
        {
            return _repositorioBase.InserirGerador(notaFiscal);
        }
        #endregion

        public int CadastrarParcelaPagamento(IPagamentoParcela parcela)
        {
            return _repositorioBase.InserirGerador(parcela);
        }

        /// <summary>
        /// SELECT 1 shows whether some other note was imported from this invoice; the result is
        /// read as bool.
        /// </summary>
        public bool BuscarExistenciaNotaImportada(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<bool>(string.Format(@"SELECT 1 FROM TBL_NOTAS_EMITIDAS WHERE CD_NOTA_FATURAMENTO_IMPORTADA = {0}", codigoLancamento));
        }

        /// <summary>
        /// Sums VL_ENTRADA of the advance payments tied to this outgoing launch in the view.
        /// </summary>
        public decimal BuscarValorAdiantamento(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(string.Format(@"SELECT SUM(VL_ENTRADA) FROM SEL_ENTIDADES_PAGAMENTOS_ANTECIPADOS WHERE CD_LCTO_SAIDA = {0}", codigoLancamento));        
        }

        /// <summary>
        /// Code of the other note imported from this invoice, counting only rows with CD_STATUS =
        /// 2.
        /// </summary>
        public int BuscarCodigoNotaImportada(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<int>(string.Format(@"SELECT CD_NOTA FROM TBL_NOTAS_EMITIDAS WHERE CD_NOTA_FATURAMENTO_IMPORTADA = {0} And (CD_STATUS = 2)", codigoLancamento));        
        }

        public void ExcluirPagamento(IPagamento pagamento)
        {
            var sql = new GeradorSql().GerarSqlExclusao(pagamento);
            _repositorioBase.Query(sql);
        }

        public void ExcluirTodasParcelasPagamento(IPagamento pagamento, OrigemPagamento? origem = null)
        {
            // Deletes all installments of the payment in one generated statement: the first
            // installment goes to ExcluirGerador together with a filter that matches every row
            // carrying the payment's code. For Cte the key column is CD_CONHECIMENTO instead of
            // CD_PAGAMENTO.
            _repositorioBase.ExcluirGerador(pagamento.Parcelas.FirstOrDefault(), string.Format(@"{0} = {1}", origem == OrigemPagamento.Cte ? "CD_CONHECIMENTO" : "CD_PAGAMENTO", pagamento.Codigo));
        }

        public void ExcluirParcelaPagamento(IPagamentoParcela parcela)
        {
            _repositorioBase.ExcluirGerador(parcela);
        }

        public TRetorno ObterPagamento<TRetorno>(int codigoPagamento) where TRetorno:IPagamento
        {
            return _repositorioBase.BuscarPorQueryGerador<TRetorno>(codigoPagamento);
        }

        /// <summary>
        /// ContasAReceberParcela goes through the settlement join in
        /// BuscarParcelaPeloCodigoPagamentoContaAReceber, where codigoPagamento is a settlement id.
        /// Cte matches CD_CONHECIMENTO, and any other or null origin matches CD_PAGAMENTO.
        /// </summary>
        public List<TRetorno> ObterParcelasPagamento<TRetorno>(int codigoPagamento, OrigemPagamento? origem = null) where TRetorno : IPagamentoParcela
        {
            if (origem == OrigemPagamento.ContasAReceberParcela)
            {
                return BuscarParcelaPeloCodigoPagamentoContaAReceber<TRetorno>(codigoPagamento);
            }

            var campoTabela = origem == OrigemPagamento.Cte ? "CD_CONHECIMENTO" : "CD_PAGAMENTO";
            var filtro = string.Format(@"{0} = {1}", campoTabela, codigoPagamento);
            return _repositorioBase.BuscarTodosPorQueryGerador<TRetorno>(filtro).ToList();
        }

        /// <summary>
        /// Maps the origin to an installment type and key column and delegates to
        /// RetornarParcelasLancamento. Orcamento and OrdemServico do not forward parcelaPaga, so
        /// they return only installments without a payment whatever the flag is.
        /// </summary>
        public List<PagamentoParcela> RetornarParcelas(OrigemPagamento origem, int codigoLancamento, bool parcelaPaga = false)
        {
            switch (origem)
            {
                case OrigemPagamento.Orcamento:
                    return RetornarParcelasLancamento<PagamentoParcelaOrcamento>("CD_ORCAMENTO", codigoLancamento);
                case OrigemPagamento.Pedido:
                    return RetornarParcelasLancamento<PagamentoParcelaPedido>("CD_PEDIDO", codigoLancamento, parcelaPaga );
                case OrigemPagamento.OutrasNotas:
                    return RetornarParcelasLancamento<PagamentoParcelaOutrasNotas>("CD_NOTA", codigoLancamento, parcelaPaga);
                case OrigemPagamento.NotaFiscal:
                    return RetornarParcelasLancamento<PagamentoParcelaNotaFiscal>("CD_LANCAMENTO", codigoLancamento, parcelaPaga);
                case OrigemPagamento.OrdemServico:
                    return RetornarParcelasLancamento<PagamentoParcelaOrdemServico>("CD_ORDEM", codigoLancamento);
                case OrigemPagamento.NotaCompra:
                    return RetornarParcelasLancamento<PagamentoCompraParcela>("CD_ENTRADA", codigoLancamento, parcelaPaga);
                case OrigemPagamento.Cte:
                    return RetornarParcelasLancamento<TransportesConhecimentoFreteParcelas>("CD_CONHECIMENTO", codigoLancamento, parcelaPaga);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// With parcelaPaga false only rows where CD_PAGAMENTO IS NULL come back, meaning
        /// installments not yet tied to a payment; true returns all of them. Example: ("CD_PEDIDO",
        /// 42, false) gives "CD_PEDIDO = 42 AND CD_PAGAMENTO IS NULL". Rows are mapped to
        /// PagamentoParcela.
        /// </summary>
        public List<PagamentoParcela> RetornarParcelasLancamento<TPagamentoParcela>(string campoTabela, int codigoLancamento, bool parcelaPaga = false) where TPagamentoParcela : IPagamentoParcela
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<TPagamentoParcela>
                (string.Format(@"{0} = {1} {2}", campoTabela, codigoLancamento, parcelaPaga ? "" : "AND CD_PAGAMENTO IS NULL"))
                .Select(x => x.Mapear<PagamentoParcela, TPagamentoParcela>()).ToList();
        }

        /// <summary>
        /// All installments of an invoice, kept as PagamentoParcelaNotaFiscal without mapping and
        /// without the payment filter.
        /// </summary>
        public List<PagamentoParcelaNotaFiscal> RetornarParcelasNotaFiscal(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<PagamentoParcelaNotaFiscal>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento)).ToList();
        }

        /// <summary>
        /// Same as RetornarParcelasLancamento with parcelaPaga false, but without the
        /// IPagamentoParcela constraint on the type.
        /// </summary>
        public List<PagamentoParcela> BuscarParcelas<TPagamentoParcela>(string campoTabela, int codigoLancamento)
        {
            return
                _repositorioBase.BuscarTodosPorQueryGerador<TPagamentoParcela>(string.Format(@"{0} = {1} AND CD_PAGAMENTO IS NULL", campoTabela, codigoLancamento))
                    .Select(x => x.Mapear<PagamentoParcela, TPagamentoParcela>()).ToList();
        }

        /// <summary>
        /// Installment intervals defined for a form of payment.
        /// </summary>
        public List<IntervaloFormaPagamento> ObterIntervalosFormaPagamento(int codigoFormaPagamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<IntervaloFormaPagamento>(string.Format(@"CD_FORMA_PAGAMENTO = {0}", codigoFormaPagamento)).ToList();
        }

        /// <summary>
        /// Same query as ObterConfiguracoesNotasFaturamento.
        /// </summary>
        public FaturamentoConfiguracao ObterConfiguracao(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<FaturamentoConfiguracao>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Key lookup; the overload taking a TipoPagamento also requires the type condition.
        /// </summary>
        public FormaPagamento ObterFormaPagamento(int codigoFormaPagamento)
        {
            return _repositorioBase.BuscarPorQueryGerador<FormaPagamento>(codigoFormaPagamento);
        }

        public PagamentoCartaoNotaFiscal BuscarFormaPagamentoCartaoPorPagamento(int codigo)
        {
            return _repositorioBase.BuscarPorQueryGerador<PagamentoCartaoNotaFiscal>(string.Format(@"CD_PAGAMENTO = {0}", codigo));
        }

        /// <summary>
        /// Card details of every card payment on the invoice, reached through the invoice's
        /// payments; cancelled cards are included, with DataCancelamento filled.
        /// </summary>
        public List<PagamentoCartaoNotaFiscal> BuscarFormasPagamentoCartaoPorLancamento(int codigo)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_CODIGO AS Codigo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_PAGAMENTO AS CodigoPagamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.NR_TIPO_PAGAMENTO_CARTAO AS TipoPagamentoCartao,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DT_CADASTRO AS DataCadastro,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DT_ATUALIZACAO AS DataAtualizacao,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_USUARIO AS CodigoUsuario,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_USUARIOAT AS CodigoUsuarioAtualizo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_NSU AS Nsu,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_RECIBO_OPERADORA AS ReciboOperadora,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_BANDEIRA AS Bandeira,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_NOME AS Nome,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_NUMERO_CARTAO AS NumeroCartao,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DS_NSU_HOST AS NsuHost,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.DT_CANCELAMENTO AS DataCancelamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.NR_PARCELAS AS NumeroParcelas,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.NR_TIPO_CARTAO AS TipoCartao,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_ID_PAGAMENTO_STONE AS CodigoIdPagamentoStone");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO ON TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_PAGAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_PAGAMENTO");
            sql.AppendLine(string.Format("WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {0}", codigo));
            return _repositorioBase.BuscarTodosPorQuery<PagamentoCartaoNotaFiscal>(sql.ToString()).ToList();
        }

        /// <summary>
        /// Forms of payment that have a digital wallet number.
        /// </summary>
        public List<FormaPagamento> ObterFormasPagamentoCarteiraDigital()
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<FormaPagamento>("NR_CARTEIRA_DIGITAL IS NOT NULL").ToList();
        }

        /// <summary>
        /// Returns the form only if it also meets the condition from RetornarFiltroFormaPagamento,
        /// so a code of another type finds no row.
        /// </summary>
        public FormaPagamento ObterFormaPagamento(int codigoFormaPagamento, Enumeradores.TipoPagamento tipoPagamento)
        {
            return _repositorioBase.BuscarPorQueryGerador<FormaPagamento>(string.Format(@"CD_FORMA_PAGAMENTO = {0} and {1} ", codigoFormaPagamento, RetornarFiltroFormaPagamento(tipoPagamento)));
        }

        public List<FormaPagamento> ObterFormasPagamentos(string textoPesquisa, Enumeradores.TipoPagamento tipoPagamento)
        {
            var sqlGerador = new GeradorSql();
            // Searches the text "code - description", so "10" matches code 10, code 110 or any
            // description containing 10; the type condition is joined with AND.
            return _repositorioBase.BuscarTodosPorQuery<FormaPagamento>(sqlGerador.GerarSqlSelecaoControles<FormaPagamento>("CONVERT(VARCHAR,CD_FORMA_PAGAMENTO) + ' - ' + DS_FORMA_PAGAMENTO LIKE '%" + EscaparTexto(textoPesquisa) + "%' and " + RetornarFiltroFormaPagamento(tipoPagamento))).ToList();
        }

        /// <summary>
        /// CD_FORMA_PAGAMENTO &gt; 0 leaves out code 0 and any negative codes.
        /// </summary>
        public List<FormaPagamento> ObterFormasPagamentos()
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<FormaPagamento>("CD_FORMA_PAGAMENTO > 0").Cast<FormaPagamento>().ToList();
        }

        public List<FormaPagamento> ObterListaFormaPagamento(List<int> codigos, Enumeradores.TipoPagamento tipoPagamento)
        {
            // Builds an OR list of codes in parentheses. Example: [3, 7] gives
            // "(CD_FORMA_PAGAMENTO = 3 OR CD_FORMA_PAGAMENTO = 7) and " followed by the type
            // condition. An empty list drops both the list and the "and", so every form of that
            // type is returned.
            var idsFiltro = codigos.Count > 0 ? "(" + string.Join(" OR ", codigos.Select(x => string.Format("CD_FORMA_PAGAMENTO = {0}", x))) + ")" : string.Empty;
            return _repositorioBase.BuscarTodosPorQueryGerador<FormaPagamento>(idsFiltro + " " + (codigos.Count > 0 ? "and" : string.Empty) + " " + RetornarFiltroFormaPagamento(tipoPagamento)).ToList();
        }
        
        /// <summary>
        /// Joins the launch's traveller quota with its products and the entity name; the launch
        /// code arrives as a string and is quoted in the filter.
        /// </summary>
        public DadosRelatorioCotaViajante ObterDadosRelatorioCotaViajante(string codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_COTA as CodigoCota,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_LANCAMENTO as CodigoLancamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_ENTIDADE as CodigoEntidade,");
            sql.AppendLine("	   TBL_ENTIDADES.DS_ENTIDADE as NomeEntidade,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DT_ULTIMA_VENDA as DataUltimaVenda,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.VL_SALDO_COTA as ValorSaldo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.DS_NOME_VIAJANTE as NomeViajante,");
            sql.AppendLine("	   TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.CD_PRODUTO as CodigoProduto,");
            sql.AppendLine("	   TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.NR_QUANTIDADE as Quantidade,");
            // Products 1 to 4 get fixed labels and any other code gets the fallback label.
            sql.AppendLine("	   CASE when CD_PRODUTO = 1 then 'Bebida Alcóolica'");
            sql.AppendLine("	        when CD_PRODUTO = 2 then 'Cigarro'");
            sql.AppendLine("			when CD_PRODUTO = 3 then 'Fumo'");
            sql.AppendLine("			when CD_PRODUTO = 4 then 'Charuto ou Cigarrilha'");
            sql.AppendLine("       ELSE");
            sql.AppendLine("            'Não informado na documentação'");
            sql.AppendLine("       END DescricaoProduto");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE");
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS ON TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE_PRODUTOS.CD_COTA = TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_COTA");
            sql.AppendLine("JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_ENTIDADE");
            sql.AppendLine("WHERE TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE.CD_LANCAMENTO = '" + EscaparTexto(codigoLancamento) + "'");

            return _repositorioBase.BuscarPorQuery<DadosRelatorioCotaViajante>(sql.ToString());
        }
        
        /// <summary>
        /// Turns a payment type into a WHERE fragment on the form-of-payment table. The card type
        /// matches either TEF flag, Outros uses CD_TIPO_PAGAMENTO &gt;= 0 so every non-negative
        /// type passes, and an unlisted type throws.
        /// </summary>
        private string RetornarFiltroFormaPagamento(Enumeradores.TipoPagamento tipoPagamento)
        {
            switch (tipoPagamento)
            {
                case Enumeradores.TipoPagamento.CartaoCreditoEDebito:
                    return (@"(X_TEF = 1 OR X_TEF_POS = 1)");
                case Enumeradores.TipoPagamento.Cheques:
                    return (@"CD_TIPO_PAGAMENTO = 1");
                case Enumeradores.TipoPagamento.Dinheiro:
                    return (@"CD_TIPO_PAGAMENTO = 0");
                case Enumeradores.TipoPagamento.Outros:
                    return (@"CD_TIPO_PAGAMENTO >= 0");
                case Enumeradores.TipoPagamento.Convenios:
                    return (@"CD_TIPO_PAGAMENTO = 2");
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Number of product lines on a sale invoice.
        /// </summary>
        public int QuantidadeItens(int codigoNota)
        {
            return _repositorioBase.BuscarPorQuery<int>(string.Format("SELECT COUNT(*) FROM TBL_NOTAS_FATURAMENTO_ITENS WHERE CD_LANCAMENTO = {0}", codigoNota));
        }

        #region | Consultas Utilizadas para Fechamento de Caixa 
        /// <summary>
        /// codigoIdPagamento is a settlement row id (BAIXA.CD_ID); the join on title code and
        /// installment number returns the installments that settlement paid, with columns aliased
        /// to TRetorno's property names.
        /// </summary>
        public List<TRetorno> BuscarParcelaPeloCodigoPagamentoContaAReceber<TRetorno>(int codigoIdPagamento) where TRetorno : IPagamentoParcela
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("	PARCELA.CD_ID AS Codigo,");
            sql.AppendLine("	PARCELA.CD_LANCAMENTO AS CodigoTituloReceber,");
            sql.AppendLine("	PARCELA.CD_CARTEIRA AS CodigoCarteira,");
            sql.AppendLine("	PARCELA.NR_PARCELA AS NumeroParcela,");
            sql.AppendLine("	PARCELA.NR_ATRASO AS NrAtraso,");
            sql.AppendLine("	PARCELA.DT_VENCIMENTO AS DataVencimento,");
            sql.AppendLine("	PARCELA.VL_PARCELA AS Valor,");
            sql.AppendLine("	PARCELA.VL_PARCELA_MOEDA AS ValorMoeda,");
            sql.AppendLine("	PARCELA.VL_COMISSAO_PARCELA AS ValorComissao,");
            sql.AppendLine("	PARCELA.VL_SALDO AS ValorSaldo,");
            sql.AppendLine("	PARCELA.CD_USUARIO AS CodigoUsuario,");
            sql.AppendLine("	PARCELA.CD_USUARIOAT AS CodigoUsuarioAtualizou,");
            sql.AppendLine("	PARCELA.CD_CONVENIO AS Convenio,");
            sql.AppendLine("	PARCELA.DT_CADASTRO AS DataCadastro,");
            sql.AppendLine("	PARCELA.DT_ATUALIZACAO AS DataAtualizacao,");
            sql.AppendLine("	PARCELA.CD_CAIXA AS CodigoCaixa,");
            sql.AppendLine("	PARCELA.CD_ID_PEDIDO_MUNDIPAGG AS PedidoMundipaggId,");
            sql.AppendLine("	PARCELA.NR_NOSSO_NUMERO AS NossoNumero,");
            sql.AppendLine("	PARCELA.DS_LINK_BOLETO AS LinkBoleto");
            sql.AppendLine("FROM");
            sql.AppendLine("	TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS AS PARCELA");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS AS BAIXA ON PARCELA.CD_LANCAMENTO = BAIXA.CD_LANCAMENTO AND PARCELA.NR_PARCELA = BAIXA.NR_PARCELA");
            sql.AppendLine(string.Format("WHERE BAIXA.CD_ID = {0}", codigoIdPagamento));

            return _repositorioBase.BuscarTodosPorQuery<TRetorno>(sql.ToString()).ToList();
        }
        #endregion

        public void AtualizarNumeroReceitaReceituario(int codigoLancamento, string numeroReceita, ConfiguracaoReceitaCrea receitaCrea, bool origemOutrasNotas)
        {
            var sql = new StringBuilder();

            sql.AppendLine(@"UPDATE TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine(@"SET NR_RECEITA = '" + EscaparTexto(numeroReceita) + @"',");
            sql.AppendLine(@"     NR_ART = '" + EscaparTexto(receitaCrea.NumeroArt) + @"',");
            sql.AppendLine(@"     DS_SERIE = '" + EscaparTexto(receitaCrea.NumeroSerie) + @"'");
            // The key column is CD_LANCAMENTO for sales and CD_LANCAMENTO_OUTRAS when
            // origemOutrasNotas is true; the three texts above are escaped literals.
            sql.AppendLine(@"WHERE CD_LANCAMENTO" + (origemOutrasNotas?"_OUTRAS":string.Empty) + " = " + codigoLancamento);
            
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Sets the purchase order status directly, without the emission-date stamp of
        /// AtualizarStatusFaturamento.
        /// </summary>
        public void AtualizarStatusOrdemCompra(int codigoOrdemCompra, int codigoStatus)
        {
            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_COMPRAS_ORDEM_COMPRA");
            sql.AppendLine(string.Format("SET CD_STATUS = {0}", codigoStatus));
            sql.AppendLine(string.Format("WHERE CD_ORDEM_COMPRA = {0}", codigoOrdemCompra));
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// The items table is the header table plus "_ITENS", joined on the header key and then to
        /// authorized forms of payment and materials. Example for NotaFiscal: FROM
        /// TBL_NOTAS_FATURAMENTO_ITENS joined to TBL_NOTAS_FATURAMENTO on CD_LANCAMENTO. An item
        /// authorized for two forms appears in two rows.
        /// </summary>
        public List<DadosProdutosFormaPagamentoAutorizada> ObterProdutosFormaPagamentoAutorizada(OrigemPagamento origem, int codigoLancamento)
        {
            var informacoesTabela = ObterInformacoesTabelaLancamento(origem);

            var sql = new StringBuilder();
            sql.AppendLine("SELECT " + informacoesTabela.Item1 + "_ITENS.CD_ITEM AS CodigoItem,");
            // Pre-sale items name the material column CD_PRODUTO and every other origin uses
            // CD_MATERIAL; the same choice is repeated in both joins below.
            sql.AppendLine(informacoesTabela.Item1 + "_ITENS." + (origem == OrigemPagamento.PreVenda ? "CD_PRODUTO" : "CD_MATERIAL") + " AS CodigoMaterial, ");
            sql.AppendLine("TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            sql.AppendLine("TBL_MATERIAIS_FORMA_PAGAMENTO_AUTORIZADAS.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento");
            sql.AppendLine("FROM " + informacoesTabela.Item1 + "_ITENS ");
            sql.AppendLine("INNER JOIN " + informacoesTabela.Item1 + " ON " + informacoesTabela.Item1 + "." + informacoesTabela.Item2 + " = " + informacoesTabela.Item1 + "_ITENS." + informacoesTabela.Item2);
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_FORMA_PAGAMENTO_AUTORIZADAS ON TBL_MATERIAIS_FORMA_PAGAMENTO_AUTORIZADAS.CD_MATERIAL = " + informacoesTabela.Item1 + "_ITENS." + (origem == OrigemPagamento.PreVenda ? "CD_PRODUTO" : "CD_MATERIAL") + " ");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = " + informacoesTabela.Item1 + "_ITENS." + (origem == OrigemPagamento.PreVenda ? "CD_PRODUTO" : "CD_MATERIAL"));
            sql.AppendLine(string.Format("WHERE {0}.{1} = {2}", informacoesTabela.Item1, informacoesTabela.Item2, codigoLancamento));

            return _repositorioBase.BuscarTodosPorQuery<DadosProdutosFormaPagamentoAutorizada>(sql.ToString()).ToList();
        }
        
        /// <summary>
        /// The LEFT JOINs keep the payment row even when its form has no TEF entity, and the
        /// CPF/CNPJ then comes back NULL; both codes arrive as strings and are quoted.
        /// </summary>
        public string ObterCpfCnpjPorLancamento(string codigoLancamento, string codigoPagamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_ENTIDADE_TEF");
            sql.AppendLine("WHERE CD_LANCAMENTO = '" + EscaparTexto(codigoLancamento) + "' AND CD_PAGAMENTO = '" + EscaparTexto(codigoPagamento) + "'");
            return _repositorioBase.BuscarPorQuery<string>(sql.ToString());
        }

        /// <summary>
        /// Header table and key column for each origin; unlisted origins get two empty strings,
        /// which the callers build into their SQL as they are.
        /// </summary>
        private Tuple<string, string> ObterInformacoesTabelaLancamento(OrigemPagamento origemPagamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.Orcamento:
                    return new Tuple<string, string>("TBL_ORCAMENTOS", "CD_ORCAMENTO");
                case OrigemPagamento.NotaFiscal:
                    return new Tuple<string, string>("TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO");
                case OrigemPagamento.OrdemServico:
                    return new Tuple<string, string>("TBL_ORDEM_SERVICO", "CD_ORDEM");
                case OrigemPagamento.Pedido:
                    return new Tuple<string, string>("TBL_PEDIDOS", "CD_PEDIDO");
                case OrigemPagamento.PreVenda:
                    return new Tuple<string, string>("TBL_PDV_PRE_VENDA", "CD_PRE_VENDA");
                case OrigemPagamento.OutrasNotas:
                    return new Tuple<string, string>("TBL_NOTAS_EMITIDAS", "CD_NOTA");
                case OrigemPagamento.Pdv:
                    return new Tuple<string, string>("TBL_PDV", "CD_PDV");
                default:
                    return new Tuple<string, string>(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Key lookup of a document type.
        /// </summary>
        public TipoDocumento BuscarTipoDocumento(int codigoTipoDocumento)
        {
            return _repositorioBase.BuscarPorQueryGerador<TipoDocumento>(codigoTipoDocumento);
        }

        /// <summary>
        /// Inserts through the generator and returns its integer; the referenced-note method below
        /// instead runs a generated INSERT and returns nothing.
        /// </summary>
        public int GravarNotaFiscalProdutorReferenciado(NotaFiscalProdutorReferenciado notaReferenciada)
        {
            return _repositorioBase.InserirGerador(notaReferenciada);
        }

        public void GravarNotaFiscalReferenciada(NotaFiscalReferenciada notaReferenciada)
        {
            _repositorioBase.ExecutarComando(new GeradorSql().GerarSqlInsercaoControles(notaReferenciada));
        }

        /// <summary>
        /// VL_FCP_ST sum for invoices or other notes only; other origins throw.
        /// </summary>
        public decimal ObterValorFcpSubstituicaoLancamentoFiscal(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return ObterValorFcpSubstituicaoNotaFiscal(codigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    return ObterValorFcpSubstituicaoOutrasNotas(codigoLancamento);
                default:
                    throw new NotImplementedException();
            }
        }

        public int? ObterCodigoConvenio(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    // Only invoices are supported, and a missing invoice gives null through ?.
                    // rather than an exception.
                    return ObterNotaFiscal(codigoLancamento)?.CodigoConvenio;
                default:
                    throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Card data of one payment for invoices or other notes; other origins return null instead
        /// of throwing.
        /// </summary>
        public IPagamentoCartao BuscarPagamentoCartao(OrigemPagamento origemPagamento, int codigoPagamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return BuscarPagamentoCartao<PagamentoCartaoNotaFiscal>(codigoPagamento);
                case OrigemPagamento.OutrasNotas:
                    return BuscarPagamentoCartao<PagamentoCartaoOutrasNotas>(codigoPagamento);
                default:
                    return null;
            }
        }

        /// <summary>
        /// One generic lookup by CD_PAGAMENTO, typed as the origin's card row.
        /// </summary>
        private IPagamentoCartao BuscarPagamentoCartao<TFormaPagamentoCartao>(int codigoPagamento) where TFormaPagamentoCartao : IPagamentoCartao
        {
            return _repositorioBase.BuscarPorQueryGerador<TFormaPagamentoCartao>
                    (string.Format(@"CD_PAGAMENTO = {0}", codigoPagamento));
        }

        /// <summary>
        /// The WHERE clause is appended straight to the generated SELECT text, whereas
        /// BuscarImposto passes its condition to the generator.
        /// </summary>
        public Imposto ObterConfiguacoesImpostoEmpresa(int codigoEmpresa)
        {
            return _repositorioBase.BuscarPorQuery<Imposto>(new GeradorSql().GerarSqlSelecaoControles<Imposto>() + string.Format(@"WHERE CD_EMPRESA = {0}", codigoEmpresa));
        }

        /// <summary>
        /// Count of order types with this code.
        /// </summary>
        public int BuscarQuantidadeTipoPedido(int codigoTipoPedido)
        {
            var sql = new StringBuilder();
            sql.AppendLine("select count(*) ");
            sql.AppendLine("from TBL_TIPO_PEDIDO");
            sql.AppendLine(string.Format("where CD_TIPO_PEDIDO = {0}", codigoTipoPedido));
            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public Pedido BuscarPesoLiquidoBrutoPedido(int codigoPedido)
        {
            var sql = new StringBuilder();

            // Each item's material weight times its quantity, summed per weight. Example: 3 units
            // of 1.5 gross and 2 units of 2.0 gross give 8.5. Grouping by the order's CD_FRETE
            // yields one row, and Pedido is reused with only the aliased properties filled.
            sql.AppendLine("SELECT SUM(TBL_MATERIAIS.NR_PESO_BRUTO * TBL_PEDIDOS_ITENS.NR_QUANTIDADE) AS ValorPesoBruto, ");
            sql.AppendLine("       SUM(TBL_MATERIAIS.NR_PESO_LIQUIDO * TBL_PEDIDOS_ITENS.NR_QUANTIDADE) AS ValorPesoLiquido, ");
            sql.AppendLine("       TBL_PEDIDOS.CD_FRETE AS CodigoFrete ");
            sql.AppendLine("FROM TBL_PEDIDOS_ITENS ");
            sql.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_PEDIDOS_ITENS.CD_MATERIAL ");
            sql.AppendLine("JOIN TBL_PEDIDOS ON TBL_PEDIDOS.CD_PEDIDO = TBL_PEDIDOS_ITENS.CD_PEDIDO ");
            sql.AppendLine(string.Format("WHERE TBL_PEDIDOS_ITENS.CD_PEDIDO = {0} ", codigoPedido));
            sql.AppendLine("GROUP BY TBL_PEDIDOS.CD_FRETE ");

            return _repositorioBase.BuscarPorQuery<Pedido>(sql.ToString());
        }

        /// <summary>
        /// Generated update of the order; AtualizarItemPedido does the same for one PedidoItem.
        /// </summary>
        public void AtualizarPedido(Pedido pedido)
        {
            _repositorioBase.Query(new GeradorSql().GerarSqlAlteracaoControlesIgnorandoPadrao(pedido));
        }

        public void AtualizarItemPedido(PedidoItem item)
        {
            _repositorioBase.Query(new GeradorSql().GerarSqlAlteracaoControlesIgnorandoPadrao(item));
        }

        /// <summary>
        /// Reads VL_RETENCOES from the NFSE view as a double, not a decimal.
        /// </summary>
        public double RetornarTotalRetencoes(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine(string.Format(@"SELECT VL_RETENCOES AS TotalRetencao FROM SEL_NFSE_FATURAMENTO WHERE CD_LANCAMENTO = {0}", codigoLancamento));
            return _repositorioBase.BuscarPorQuery<double>(sql.ToString());
        }

        /// <summary>
        /// True only when the client has both X_DESCONTA_RETENCAO_TOTAL_NF and X_RETEM_ISS set.
        /// </summary>
        public bool RetornarDeveDescontarRetencao(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine(string.Format(@"SELECT CASE WHEN X_DESCONTA_RETENCAO_TOTAL_NF = 1 AND X_RETEM_ISS = 1 THEN 1 ELSE 0 END DESCONTAR FROM TBL_ENTIDADES CLIENTE JOIN SEL_NFSE_FATURAMENTO NFSE ON NFSE.CD_ENTIDADE = CLIENTE.CD_ENTIDADE WHERE NFSE.CD_LANCAMENTO = {0}", codigoLancamento));
            return _repositorioBase.BuscarPorQuery<bool>(sql.ToString());
        }
        
        /// <summary>
        /// Generic update; with the default empty filtro the generator decides the row condition,
        /// while AlterarConfiguracaoPedido passes its own.
        /// </summary>
        public void AtualizarEntidade<T>(T entidade, string filtro = "")
        {
            _repositorioBase.Query(new GeradorSql().GerarSqlAlteracaoControlesIgnorandoPadrao(entidade, filtro));
        }

        public void AtualizarObservacaoNota(string observacao, int codigoLancamento)
        {
            // Appends text to DS_OBS and trims the old text to keep the total under 1500
            // characters. SUBSTRING from position 0 returns length − 1 characters, so with a
            // 100-character note at most 1399 old characters stay, giving 1499. A NULL DS_OBS
            // becomes a single space followed by the new text, and nothing separates old and new
            // text.
            _repositorioBase.ExecutarComando(string.Format("UPDATE DBO.TBL_NOTAS_FATURAMENTO SET DS_OBS = iif(DS_OBS IS NULL, ' ', SUBSTRING(DS_OBS, 0, 1500 - {0})) + '{1}' WHERE CD_LANCAMENTO = {2}", observacao.Length, EscaparTexto(observacao), codigoLancamento));
        }

        /// <summary>
        /// Order settings are updated by company and branch rather than by key.
        /// </summary>
        public void AlterarConfiguracaoPedido(ConfiguracaoPedido configuracao)
        {
            AtualizarEntidade(configuracao, string.Format("CD_EMPRESA = {0} AND CD_FILIAL = {1}", configuracao.CodigoEmpresa, configuracao.CodigoFilial));
        }

        /// <summary>
        /// Adds the six retained-tax sums of a purchase entry; ISNULL gives 0 when the entry has no
        /// retained rows.
        /// </summary>
        public decimal RetornarValorTotalImpostosEntrada(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"SELECT ISNULL(SUM(VL_INSS) + SUM(VL_ISSQN) + SUM(VL_IRRF) + SUM(VL_PIS) + SUM(VL_COFINS) + SUM(VL_CSLL),0) AS VL_RETIDO");
            sql.AppendLine(@"FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO");
            sql.AppendLine(string.Format(@"WHERE CD_ENTRADA = {0}",codigoLancamento));
            return _repositorioBase.BuscarPorQuery<decimal>(sql.ToString());
        }

        /// <summary>
        /// Cancels by setting X_CANCELADO = 1 instead of deleting; the service-order and pre-sale
        /// methods below do the same on their item tables.
        /// </summary>
        public void CancelarItemOrcamento(int codigoOrcamento, int codigoItem)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"UPDATE TBL_ORCAMENTOS_ITENS");
            sql.AppendLine(@"SET X_CANCELADO = 1");
            sql.AppendLine(string.Format(@"WHERE CD_ORCAMENTO = {0}", codigoOrcamento));
            sql.AppendLine(string.Format(@"  AND CD_ITEM = {0}", codigoItem));
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        public void CancelarItemOrdemServico(int codigoOrdem, int codigoItem)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"UPDATE TBL_ORDEM_SERVICO_ITENS");
            sql.AppendLine(@"SET X_CANCELADO = 1");
            sql.AppendLine(string.Format(@"WHERE CD_ORDEM = {0}", codigoOrdem));
            sql.AppendLine(string.Format(@"  AND CD_ITEM = {0}", codigoItem));
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        public void CancelarItemPreVenda(int codigoPrevenda, int codigoItem)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"UPDATE TBL_PDV_PRE_VENDA_ITENS");
            sql.AppendLine(@"SET X_CANCELADO = 1");
            sql.AppendLine(string.Format(@"WHERE CD_PRE_VENDA = {0}", codigoPrevenda));
            sql.AppendLine(string.Format(@"  AND CD_ITEM = {0}", codigoItem));
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        public int RetornarCodigoRais(int codigoLancamento, int codigoRais)
        {
            var sql = new StringBuilder();
            sql.AppendLine(@"SELECT CASE");
            // The first matching WHEN wins. If the provider city's code differs from codigoRais it
            // is returned at once; otherwise the service material's city, then the invoice's
            // service city, then the client's city are tried, each if above 0, and finally the
            // provider city. Example: codigoRais 100 and provider 200 give 200; provider 100 and
            // material city 300 give 300.
            sql.AppendLine(string.Format(@"           WHEN TBL_ENDERECO_CIDADES.CD_RAIS <> '{0}' THEN TBL_ENDERECO_CIDADES.CD_RAIS", codigoRais));
            sql.AppendLine( @"           WHEN ISNULL(ENDERECO_SERVICO.CD_RAIS, 0) > 0 THEN ENDERECO_SERVICO.CD_RAIS");
            sql.AppendLine( @"           WHEN ISNULL(ENDERECO_NF.CD_RAIS, 0) > 0 THEN ENDERECO_NF.CD_RAIS");
            sql.AppendLine( @"           WHEN ISNULL(ENDERECO_TOMADOR.CD_RAIS, 0) > 0 THEN ENDERECO_TOMADOR.CD_RAIS");
            sql.AppendLine( @"           ELSE TBL_ENDERECO_CIDADES.CD_RAIS");
            sql.AppendLine( @"       END AS CodigoMunicipio");
            sql.AppendLine( @"FROM  TBL_NOTAS_FATURAMENTO");
            // INNER JOIN on the service lines means an invoice without services gives no row.
            sql.AppendLine( @"INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine( @"INNER JOIN TBL_MATERIAIS ON  TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO");
            sql.AppendLine( @"INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine( @"INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_NOTAS_FATURAMENTO.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL");
            sql.AppendLine( @"       AND TBL_NOTAS_FATURAMENTO.CD_EMPRESA = TBL_EMPRESAS_FILIAIS.CD_EMPRESA ");
            sql.AppendLine( @"INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_PRESTADOR ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES_PRESTADOR.CD_ENTIDADE");
            sql.AppendLine( @"INNER JOIN TBL_EMPRESAS ON TBL_NOTAS_FATURAMENTO.CD_EMPRESA = TBL_EMPRESAS.CD_EMPRESA ");
            sql.AppendLine( @"INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES_PRESTADOR.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE");
            sql.AppendLine( @"INNER JOIN TBL_ENDERECO_CIDADES AS ENDERECO_TOMADOR ON TBL_ENTIDADES.CD_CIDADE = ENDERECO_TOMADOR.CD_CIDADE");
            sql.AppendLine( @"LEFT OUTER JOIN TBL_ENDERECO_CIDADES AS ENDERECO_SERVICO ON TBL_MATERIAIS.CD_MUNICIPIO_SERVICO = ENDERECO_SERVICO.CD_CIDADE");
            sql.AppendLine( @"LEFT OUTER JOIN TBL_ENDERECO_CIDADES AS ENDERECO_NF ON TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO = ENDERECO_NF.CD_CIDADE");
            sql.AppendLine(string.Format(@"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {0}", codigoLancamento));

            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// FCP and ICMS totals over other-note items whose CME has X_ICMS_TOTAL_NF = 1.
        /// </summary>
        public DadosIcmsItens RetornarValorTotalIcmsItens(int codigoLancamento){
            var sql = new StringBuilder();
            sql.AppendLine(@"SELECT SUM(VL_FCP_ICMS) AS ValorTotalFcp, SUM(VL_ICMS) AS ValorTotal");
            sql.AppendLine(@"FROM TBL_NOTAS_EMITIDAS_ITENS ");
            sql.AppendLine(@"INNER JOIN TBL_CME ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine(string.Format(@"WHERE CD_NOTA = {0} AND X_ICMS_TOTAL_NF = 1",codigoLancamento));
            return _repositorioBase.BuscarPorQuery<DadosIcmsItens>(sql.ToString());
        }

        public void AtualizarValorTotalNota(int codigolancamento,decimal valorTotal){
            
            // The decimal is formatted with the current culture and any comma is turned into a dot
            // so SQL reads a number, e.g. 1234,56 becomes 1234.56.
            _repositorioBase.Query(string.Format(@"UPDATE TBL_NOTAS_EMITIDAS SET VL_TOTAL = {0} WHERE CD_NOTA = {1} ",valorTotal.ToString().Replace(",","."),codigolancamento));
        }
        
        /// <summary>
        /// Reads X_TRANSFERENCIA of the note's document type through a LEFT JOIN.
        /// </summary>
        public bool RetornarDocumentoTransferencia(int codigoLancamento){
            var sql = new StringBuilder();
            sql.AppendLine(@"SELECT TBL_TIPO_DOCUMENTOS.X_TRANSFERENCIA");
            sql.AppendLine(@"FROM TBL_NOTAS_EMITIDAS ");
            sql.AppendLine(@"LEFT JOIN TBL_TIPO_DOCUMENTOS on TBL_TIPO_DOCUmentos.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine(string.Format(@"WHERE CD_NOTA = {0}",codigoLancamento));
            return _repositorioBase.BuscarPorQuery<bool>(sql.ToString());
        }

        /// <summary>
        /// Import declaration number, registration date, addition and the lot's tax-suspension due
        /// date for a material and lot on the company's and branch's other notes. The inner joins
        /// mean items without a declaration or addition give no row.
        /// </summary>
        public DadosDiNotasEmitidas RetornarInformacoesObservacaoItemOutrasNotas(int codigoFilial, int codigoEmpresa, int codigoMaterial, int codigoLote)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.NR_DOCUMENTO_DI AS DocumentoDI,");
            sql.AppendLine("       dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.DT_REGISTRO_DI AS DataRegistroDI,");
            sql.AppendLine("       dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO_ADICOES.NR_ADICAO AS Adicao,");
            sql.AppendLine("       dbo.TBL_LOTES.DT_VENCIMENTO_SUSPENSAO_TRIBUTOS AS DataVencimento");
            sql.AppendLine("FROM dbo.TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS ON dbo.TBL_NOTAS_EMITIDAS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_NOTA");
            sql.AppendLine("AND dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM = dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_ITEM_NF");
            sql.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO_ADICOES ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO_ADICOES.CD_NOTA");
            sql.AppendLine("AND dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM = dbo.TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO_ADICOES.CD_ITEM_NF");
            sql.AppendLine("INNER JOIN dbo.TBL_LOTES ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE = dbo.TBL_LOTES.CD_LOTE");
            sql.AppendLine(string.Format("WHERE (dbo.TBL_NOTAS_EMITIDAS.CD_FILIAL = {0})",codigoFilial));
            sql.AppendLine(string.Format("  AND (dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA = {0})",codigoEmpresa));
            sql.AppendLine(string.Format("  AND (dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = {0})",codigoMaterial));
            sql.AppendLine(string.Format("  AND (dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE = {0})", codigoLote));
            
            return _repositorioBase.BuscarPorQuery<DadosDiNotasEmitidas> (sql.ToString());
        }

        /// <summary>
        /// Returns the document type's CD_OPERACAO, not its code.
        /// </summary>
        public int RetornarCodigoTipoDocumento(int codigoDocumento)
        {
            var sql = new StringBuilder();
            sql.AppendLine(string.Format(@"SELECT CD_OPERACAO FROM TBL_TIPO_DOCUMENTOS WHERE CD_TIPODOCUMENTO = {0}",codigoDocumento));
            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Active payments for invoices or other notes only; other origins throw.
        /// </summary>
        public List<Pagamento> BuscarPagamentosAtivos(OrigemPagamento origem, int codigoLancamento)
        {
            switch (origem)
            {
                case OrigemPagamento.NotaFiscal:
                    return BuscarPagamentosAtivosNotasFaturamento(codigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    return BuscarPagamentosAtivosOutrasNotas(codigoLancamento);
                default:
                    throw new NotImplementedException();
            }
        }

        public List<Pagamento> BuscarPagamentosAtivosNotasFaturamento(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.VL_VALOR AS Valor");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO ON TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO.CD_PAGAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_PAGAMENTO");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));
            // The LEFT JOIN leaves DT_CANCELAMENTO NULL for payments with no card row, so this
            // keeps every non-card payment and only the card payments that were not cancelled.
            // Only the form of payment and the value are read.
            sql.AppendLine("  AND DT_CANCELAMENTO IS NULL");
            return _repositorioBase.BuscarTodosPorQuery<Pagamento>(sql.ToString()).ToList();
        }

        /// <summary>
        /// Same query over the other-note payment and card tables.
        /// </summary>
        public List<Pagamento> BuscarPagamentosAtivosOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            sql.AppendLine("       TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO.VL_VALOR AS Valor");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO ON TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO.CD_PAGAMENTO = TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO.CD_PAGAMENTO");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));
            sql.AppendLine("  AND DT_CANCELAMENTO IS NULL");
            return _repositorioBase.BuscarTodosPorQuery<Pagamento>(sql.ToString()).ToList();
        }

        public List<OrdemServicoMateriaPrima> ObterMateriaPrimaOrdemServico(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<OrdemServicoMateriaPrima>(string.Format(@"CD_ORDEM = {0}", codigoLancamento)).ToList();
        }

        /// <summary>
        /// Narrows the raw materials to those linked to one material of the order.
        /// </summary>
        public List<OrdemServicoMateriaPrima> ObterMateriaPrimaOrdemServico(int codigoLancamento, int codigoMaterialVinculado)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<OrdemServicoMateriaPrima>(string.Format(@"CD_ORDEM = {0} AND CD_MATERIAL_VINCULADO = {1}", codigoLancamento, codigoMaterialVinculado)).ToList();
        }

        public int GravarOrdemServicoMateriaPrima(OrdemServicoMateriaPrima materiaPrima)
        {
            return _repositorioBase.InserirGerador(materiaPrima);
        }

        /// <summary>
        /// Next sequence number as row count plus one: 3 rows give 4 and no rows give 1.
        /// </summary>
        public int ObterCodigoUltimoLancamentoMateriaPrima(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<int>(string.Format(@"SELECT COUNT(1) + 1 FROM TBL_ORDEM_SERVICO_MATERIA_PRIMA WHERE CD_ORDEM = {0}", codigoLancamento));
        }

        /// <summary>
        /// Loads the Cme by key and returns its DeduzirIcmsDesonerado flag.
        /// </summary>
        public bool RetornarDeduzirIcmsDesoneradoNatureza(int codigoNatureza)
        {
            return _repositorioBase.BuscarPorQueryGerador<Cme>(codigoNatureza).DeduzirIcmsDesonerado;
        }

        /// <summary>
        /// Runs the stored procedure with the launch code as its only argument.
        /// </summary>
        public void ExecutarTotalizaNotaFaturamento(int codigoLancamento)
        {
            _repositorioBase.ExecutarComando(string.Format(@"SP_TOTAL_NOTAS_FATURAMENTO {0}", codigoLancamento));
        }

        /// <summary>
        /// Stamps the user and the database server's current time on the invoice.
        /// </summary>
        public void AtualizarUsuarioAlterouNotaFiscal(int codigoLancamento, int codigoUsuario)
        {
            _repositorioBase.ExecutarComando(string.Format(@"UPDATE TBL_NOTAS_FATURAMENTO SET CD_USUARIOAT = {0}, DT_ATUALIZACAO = GETDATE() where CD_LANCAMENTO = {1}", codigoUsuario, codigoLancamento));
        }

        #region | Inserção de Número de Série

        /// <summary>
        /// Serial numbers of one item line, matched by launch, material and CD_ITEM_NF.
        /// </summary>
        public IEnumerable<NotaFiscalItensNumeroSerie> ObterNotaFiscalItensNumeroSerie(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<NotaFiscalItensNumeroSerie>(string.Format(@"CD_LANCAMENTO = {0} AND CD_MATERIAL = {1} AND CD_ITEM_NF = {2}", codigoLancamento, codigoMaterial, codigoItem));
        }

        #endregion | Inserção de Número de Série

        #region | Configurações de Nfse

        /// <summary>
        /// NFSE settings, kept per company and branch.
        /// </summary>
        public ConfiguracaoNfse ObterConfiguracaoNfse(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoNfse>(string.Format(@"CD_EMPRESA = {0} AND CD_FILIAL = {1}",
                codigoEmpresa, codigoFilial));
        }

        #endregion

        /// <summary>
        /// All three codes must match, so only that item line of that material is deleted.
        /// </summary>
        public void RemoverNotaFaturamentoItem(int codigoLancamento, int codigoItem, int codigoMaterial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("DELETE");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));
            sql.AppendLine(string.Format("  AND CD_ITEM = {0}", codigoItem));
            sql.AppendLine(string.Format("  AND CD_MATERIAL = {0}", codigoMaterial));
            _repositorioBase.ExecutarComando(sql.ToString());
        }

        public NotaFiscal ObterNotaFiscal(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQueryGerador<NotaFiscal>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento));
        }

        public int ObterQuantidadeRegistroArmamento(int codigoCliente, int codigoMaterial, string numeroSerie)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT COALESCE(");
            sql.AppendLine("                  (SELECT CASE");
            // Result codes: -1 when the client has no registration for the material and serial; 0
            // when one exists with material, serial, registration, both copies and a validity not
            // before today; otherwise the material code itself. Example: material 55 whose
            // validity has passed gives 55.
            sql.AppendLine("                              WHEN (COALESCE(CD_MATERIAL, '') = ''");
            sql.AppendLine("                                    OR COALESCE(NR_SERIE, '') = ''");
            sql.AppendLine("                                    OR COALESCE(DS_REGISTRO, '') = ''");
            sql.AppendLine("                                    OR (COALESCE(DT_VALIDADE_REGISTRO, '') = '' OR CONVERT(DATE, DT_VALIDADE_REGISTRO) < CONVERT(DATE, GETDATE()))");
            sql.AppendLine("                                    OR COALESCE(IM_COPIA_REGISTRO, '') = ''");
            sql.AppendLine("                                    OR COALESCE(IM_COPIA_DOCUMENTO_IDENTIFICACAO, '') = '') THEN CD_MATERIAL");
            sql.AppendLine("                              ELSE 0");
            sql.AppendLine("                          END AS VALIDAR");
            sql.AppendLine("                   FROM TBL_REGISTRO_ARMAMENTO");
            sql.AppendLine(string.Format("                   WHERE CD_CLIENTE = {0}", codigoCliente));
            sql.AppendLine(string.Format("                     AND CD_MATERIAL = {0}", codigoMaterial));
            // The serial is a quoted, escaped literal; COALESCE supplies the -1 when the subquery
            // finds no row.
            sql.AppendLine("                     AND NR_SERIE = '" + EscaparTexto(numeroSerie) + "'), -1) AS TOTAL");
            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Sums item quantity per CME, material, lot, warehouse and branch, reporting a NULL lot or
        /// warehouse as 0; the result is read as a single DadosItensFaturamentoAgrupado.
        /// </summary>
        public DadosItensFaturamentoAgrupado ObterItensFaturamentoAgrupado(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SUM(TBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE) as Quantidade,");
            sql.AppendLine("      CD_CME as CodigoCme,");
            sql.AppendLine("	   CD_MATERIAL as CodigoMaterial,");
            sql.AppendLine("	   ISNULL(CD_LOTE, 0) as CodigoLote,");
            sql.AppendLine("	   ISNULL(CD_ALMOXARIFADO, 0) as CodigoAlmoxarifado,");
            sql.AppendLine("	   CD_FILIAL as CodigoFilial");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO");
            sql.AppendLine(string.Format("WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = {0}", codigoLancamento));
            sql.AppendLine("GROUP BY CD_CME, CD_MATERIAL, CD_LOTE, CD_ALMOXARIFADO, CD_FILIAL");

            return _repositorioBase.BuscarPorQuery<DadosItensFaturamentoAgrupado>(sql.ToString());
        }

        /// <summary>
        /// Same grouping over other-note items, keyed by CD_NOTA.
        /// </summary>
        public DadosItensFaturamentoAgrupado ObterItensNotasEmitidasAgrupado(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SUM(TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE) as Quantidade,");
            sql.AppendLine("      CD_CME as CodigoCme,");
            sql.AppendLine("\t   CD_MATERIAL as CodigoMaterial,");
            sql.AppendLine("\t   ISNULL(CD_LOTE, 0) as CodigoLote,");
            sql.AppendLine("\t   ISNULL(CD_ALMOXARIFADO, 0) as CodigoAlmoxarifado,");
            sql.AppendLine("\t   CD_FILIAL as CodigoFilial");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sql.AppendLine(string.Format("WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = {0}", codigoLancamento));
            sql.AppendLine("GROUP BY CD_CME, CD_MATERIAL, CD_LOTE, CD_ALMOXARIFADO, CD_FILIAL");
            
            return _repositorioBase.BuscarPorQuery<DadosItensFaturamentoAgrupado>(sql.ToString());
        }

        /// <summary>
        /// Reads X_DIGITACAO_RETROATIVA from the series that the invoice points to through
        /// CD_SERIE_NF.
        /// </summary>
        public bool ValidaNotaFiscalRetroativo(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT X_DIGITACAO_RETROATIVA");
            sql.AppendLine("FROM TBL_EMPRESAS_FILIAIS_SERIE_NOTAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_NOTAS_FATURAMENTO.CD_SERIE_NF");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));

            return _repositorioBase.BuscarPorQuery<bool>(sql.ToString());
        }

        /// <summary>
        /// Highest launch code in the invoice table.
        /// </summary>
        public int ObterUltimoRegistroNotaFiscal()
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT MAX(CD_LANCAMENTO) FROM TBL_NOTAS_FATURAMENTO");
            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        public Pedido ObterPedido(int codigoPedido)
        {
            return _repositorioBase.BuscarPorQueryGerador<Pedido>(codigoPedido);
        }

        /// <summary>
        /// Gross value of an other note as the sum of its item totals.
        /// </summary>
        public decimal ObterValorBrutoOutrasNotas(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<decimal>(string.Format(@"SELECT SUM(VL_TOTAL) FROM TBL_NOTAS_EMITIDAS_ITENS WHERE Cd_NOTA = {0}", codigoLancamento));
        }
        
        public decimal ObterValorBrutoNotaVenda(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SUM(VL_TOTAL) AS ValorBruto");
            sql.AppendLine("FROM");
            sql.AppendLine("  (SELECT VL_TOTAL");
            sql.AppendLine("   FROM TBL_NOTAS_FATURAMENTO_SERVICOS");
            sql.AppendLine(string.Format("   WHERE CD_LANCAMENTO = {0}",codigoLancamento));
            // UNION ALL keeps equal values from the two tables, which UNION would merge. Example:
            // a service of 100 and items of 100 and 50 give 250; UNION would give 150.
            sql.AppendLine("   UNION ALL SELECT VL_TOTAL");
            sql.AppendLine("   FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine(string.Format("   WHERE CD_LANCAMENTO = {0} ) AS TotalGeral;", codigoLancamento));

            return _repositorioBase.BuscarPorQuery<decimal>(sql.ToString());
        }

        /// <summary>
        /// Product lines of the invoice; ObterServicos below returns its service lines.
        /// </summary>
        public IEnumerable<NotaFiscalItem> ObterItens(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<NotaFiscalItem>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento));
        }

        public IEnumerable<NotaFiscalServicoItem> ObterServicos(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<NotaFiscalServicoItem>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento));
        }

        public string RetornarSqlNotaFaturamento(int codigoLancamento, int codigoUsuario)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_CARTEIRA AS CodigoCarteira,");
            sql.AppendLine("       CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            sql.AppendLine("       CD_LANCAMENTO AS CodigoLancamento,");
            // The user code is emitted as a constant column under both user aliases; ValorMoeda is
            // a literal 0.00 and both dates are the server's GETDATE().
            sql.AppendLine(string.Format(@"      {0} AS CD_USUARIO,", codigoUsuario));
            sql.AppendLine(string.Format(@"	     {0} AS CD_USUARIOAT,", codigoUsuario));
            sql.AppendLine("       VL_TOTAL AS Valor,");
            sql.AppendLine("       0.00 AS ValorMoeda,");
            sql.AppendLine("       GETDATE() AS DataAtualizacao,");
            sql.AppendLine("       GETDATE() DataCadastro");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine(string.Format(@"WHERE CD_LANCAMENTO = {0}", codigoLancamento));

            return sql.ToString();
        }

        /// <summary>
        /// Reads the external card payment id of an invoice card row by payment code; the PDV
        /// variant below filters the multiple-payments table by CD_PDV.
        /// </summary>
        public string BuscarCodigoWebHookStone(int codigoPagamento)
        {
            return _repositorioBase.BuscarPorQuery<string>(string.Format(@"SELECT CD_ID_PAGAMENTO_STONE FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO WHERE CD_PAGAMENTO = {0}", codigoPagamento));
        }

        public string BuscarCodigoWebHookStonePDV(int codigoPagamento)
        {
            return _repositorioBase.BuscarPorQuery<string>(string.Format(@"SELECT CD_ID_PAGAMENTO_STONE FROM TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS WHERE CD_PDV = {0}", codigoPagamento));
        }

        public void AtualizarPagamentoCartaoPdv(PagamentoCartaoNotaFiscal pagamentoCartao)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS ");
            // The row is found by the external payment id. The brand goes to DS_BANDEIRA_MFE and
            // the card type's integer value to DS_OPERACAO_TEF; NsuHost is not written here,
            // unlike AtualizarPagamentoCartao.
            sql.AppendLine($@"SET DS_BANDEIRA_MFE = '{EscaparTexto(pagamentoCartao.Bandeira)}', DS_OPERACAO_TEF = {((int)pagamentoCartao.TipoCartao)},");
            sql.AppendLine($@"DS_NSU = '{EscaparTexto(pagamentoCartao.Nsu)}', NR_PARCELAS = {pagamentoCartao.NumeroParcelas} ");
            sql.AppendLine("WHERE CD_ID_PAGAMENTO_STONE = '" + EscaparTexto(pagamentoCartao.CodigoIdPagamentoStone) + "'");

            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Same update for invoice card rows, also writing DS_NSU_HOST and NR_TIPO_CARTAO; every
        /// row that carries the external id is updated.
        /// </summary>
        public void AtualizarPagamentoCartao(PagamentoCartaoNotaFiscal pagamentoCartao)
        {
            var sql = new StringBuilder();
            
            sql.AppendLine("UPDATE TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO ");
            sql.AppendLine($@"SET DS_BANDEIRA = '{EscaparTexto(pagamentoCartao.Bandeira)}', NR_TIPO_CARTAO = {((int)pagamentoCartao.TipoCartao)},");
            sql.AppendLine($@"DS_NSU = '{EscaparTexto(pagamentoCartao.Nsu)}', DS_NSU_HOST = '{EscaparTexto(pagamentoCartao.NsuHost)}', NR_PARCELAS = {pagamentoCartao.NumeroParcelas} ");
            sql.AppendLine("WHERE CD_ID_PAGAMENTO_STONE = '" + EscaparTexto(pagamentoCartao.CodigoIdPagamentoStone) + "'");

            _repositorioBase.ExecutarComando(sql.ToString());
        }
        public RegistroArmamento ObterValidacaoRegistroArmamento(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_REGISTRO_ARMAMENTO.NR_SERIE as NumeroSerie,");
            sql.AppendLine("       TBL_REGISTRO_ARMAMENTO.DS_REGISTRO as DescricaoRegistro,");
            sql.AppendLine("       TBL_REGISTRO_ARMAMENTO.DT_VALIDADE_REGISTRO as DataValidadeRegistro");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("JOIN TBL_REGISTRO_ARMAMENTO ON TBL_NOTAS_FATURAMENTO.CD_CLIENTE = TBL_REGISTRO_ARMAMENTO.CD_CLIENTE");
            // The item's CD_REGISTRO_ARMAMENTO is matched to the registration's CD_MATERIAL, along
            // with the invoice's client.
            sql.AppendLine("AND TBL_NOTAS_FATURAMENTO_ITENS.CD_REGISTRO_ARMAMENTO = TBL_REGISTRO_ARMAMENTO.CD_MATERIAL");
            sql.AppendLine(string.Format("WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {0}", codigoLancamento));

            return _repositorioBase.BuscarPorQuery<RegistroArmamento>(sql.ToString());
        }

        public CotaViajante ObterCotaViajante(string numeroCpf)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1 CD_ID as Codigo,");
            sql.AppendLine("           NR_CPF as NumeroCpf,");
            sql.AppendLine("           DT_CONSULTA as DataConsulta,");
            sql.AppendLine("           DT_ULTIMA_VENDA as DataUltimaVenda,");
            sql.AppendLine("           VL_SALDO_COTA as ValorSaldo,");
            sql.AppendLine("           NR_QUANTIDADE as Quantidade,");
            sql.AppendLine("           CD_USUARIO as CodigoUsuario,");
            sql.AppendLine("           CD_USUARIOAT as CodigoUsuarioAtualizacao,");
            sql.AppendLine("           DT_CADASTRO as DataCadastro,");
            sql.AppendLine("           DT_CADASTROAT as DataAtualizacao");
            sql.AppendLine("FROM TBL_COTA_VIAJANTE");
            sql.AppendLine("WHERE NR_CPF = '" + EscaparTexto(numeroCpf) + "'");
            // TOP 1 with CD_ID descending picks the newest quota row for the CPF.
            sql.AppendLine("ORDER BY CD_ID DESC");

            return _repositorioBase.BuscarPorQuery<CotaViajante>(sql.ToString());
        }

        public void AtualizarQuantidadeVolume(int codigolancamento, int codigoEmpresa, int codigoFilial, decimal quantidadeVolume, OrigemPagamento origem)
        {
            var informacoesTabela = ObterInformacoesTabelaLancamento(origem);
            var sql = new StringBuilder();
            // Table and key come from ObterInformacoesTabelaLancamento; the volume quantity is
            // written with a dot as decimal separator, e.g. 2,5 becomes 2.5.
            sql.AppendLine("UPDATE " + informacoesTabela.Item1 + " SET NR_QUANTIDADE = " + quantidadeVolume.ToString().Replace(",", "."));
            sql.AppendLine(string.Format(@"WHERE {0} = {1}", informacoesTabela.Item2, codigolancamento));
            sql.AppendLine(string.Format(@"AND CD_EMPRESA = {0}", codigoEmpresa));
            sql.AppendLine(string.Format(@"AND CD_FILIAL = {0}", codigoFilial));

            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Invoice whose CD_PEDIDO is the given order.
        /// </summary>
        public NotaFiscal ObterStatusNotaFiscalVinculadaPedido(int codigoPedido)
        {
            return _repositorioBase.BuscarPorQueryGerador<NotaFiscal>(string.Format(@"CD_PEDIDO = {0}", codigoPedido));
        }

        #region Notas Faturamento

        /// <summary>
        /// Reads the summary columns of RetornaSqlNotasFaturamento from the SEL_NOTAS_FATURAMENTO
        /// view.
        /// </summary>
        public DadosNotasFaturamento ObterNotasFaturamento(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<DadosNotasFaturamento>(RetornaSqlNotasFaturamento(codigoLancamento));
        }

        #endregion

        #region Devolução Automática

        #region Operações na tabela: TMP_DEVOLUCOES_AUTOMATICAS
        public DadosDevolucoesAutomaticas ObterDevolucoesAutomaticas(int codigo)
        {
            return _repositorioBase.BuscarPorQueryGerador<DadosDevolucoesAutomaticas>(codigo);
        }

        /// <summary>
        /// Work rows are kept per user, so the list covers one launch for one user; updates match
        /// on CD_ID.
        /// </summary>
        public List<DadosDevolucoesAutomaticas> ObterDevolucoesAutomaticas(int codigoLancamento, int codigoUsuario)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<DadosDevolucoesAutomaticas>(string.Format(@"CD_LANCAMENTO = {0} AND CD_USUARIO = {1}", codigoLancamento,codigoUsuario)).ToList();
        }

        public void AtualizarDevolucoesAutomaticas(DadosDevolucoesAutomaticas dadosDevolucoesAutomaticas)
        {
            _repositorioBase.Query(new GeradorSql().GerarSqlAlteracaoControles(dadosDevolucoesAutomaticas, string.Format(@"CD_ID  = {0}", dadosDevolucoesAutomaticas.Codigo)));
        }

        /// <summary>
        /// Deletes every row of the user, for all launches.
        /// </summary>
        public void LimparDevolucoesAutomaticas(int codigoUsuario)
        {
            _repositorioBase.ExecutarComando(string.Format(@"DELETE FROM TMP_DEVOLUCOES_AUTOMATICAS WHERE CD_USUARIO = {0}", codigoUsuario));
        }

        public void InserirDevolucoesAutomaticas(DadosDevolucoesAutomaticas dadosDevolucoesAutomaticas)
        {
            _repositorioBase.Inserir(new GeradorSql().GerarSqlInsercaoControles(dadosDevolucoesAutomaticas));
        }
        #endregion


        #region Operações na tabela: TBL_NOTAS_FATURAMENTO_ITENS
        /// <summary>
        /// Runs the caller's complete SQL unchanged.
        /// </summary>
        public List<DadosNotaItens> ObterNotasItens(string consulta)
        {
            return _repositorioBase.BuscarTodosPorQuery<DadosNotaItens>(consulta).ToList();
        }

        public List<PagamentoParcelaNotaFiscal> ObterPagamentoParcelaNotaFiscal(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<PagamentoParcelaNotaFiscal>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento)).ToList();
        }

        /// <summary>
        /// Writes the installment count onto the invoice header.
        /// </summary>
        public void AtualizarQuantidadeDeParcelas(int codigo, decimal quantidade)
        {
            _repositorioBase.ExecutarComando(string.Format("UPDATE DBO.TBL_NOTAS_FATURAMENTO SET NR_PARCELAS = {0} WHERE CD_LANCAMENTO = {1}", quantidade,codigo));
        }
        #endregion


        /// <summary>
        /// Inserts the installment; the integer returned by InserirGerador is discarded.
        /// </summary>
        public void AdicionarParcela(TituloReceberParcela dadosParcela)
        {
            _repositorioBase.InserirGerador(dadosParcela);
        }
        #endregion

        #region | Logica Outras Notas
        public PdvSelecaoTituloReceber ObterPdvTituloReceberSelecionado(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQueryGerador<PdvSelecaoTituloReceber>(string.Format(@"CD_LANCAMENTO = {0}", codigoLancamento));
        }

        /// <summary>
        /// Several PDV sales can share a fiscal coupon number, so the one with the highest code is
        /// returned, or the default when none matches.
        /// </summary>
        public Pdv ObterLancamentoPdvPorNumeroCupomFiscal(int numeroCupomFiscal)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<Pdv>(string.Format(@"NR_CUPOM_FISCAL = {0}", numeroCupomFiscal)).OrderByDescending(x => x.Codigo).FirstOrDefault();
        }

        /// <summary>
        /// Referenced notes of an other note, keyed by CD_NOTA.
        /// </summary>
        public IEnumerable<NotaFiscalReferenciada> ObterNotasReferenciadas(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<NotaFiscalReferenciada>(string.Format(@"CD_NOTA = {0}",codigoLancamento));
        }
        /// <summary>
        /// Builds a select of the referenced NF-e columns for one note.
        /// </summary>
        private string RetornaSqlNotasReferenciadas(int codigoNota)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CD_NOTA, NR_DOCUMENTO, NR_CHAVE_NFE, DS_UF, DT_EMISSAO, NR_CNPJ, DS_MODALIDADE, NR_SERIE ");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA");
            sql.AppendLine(string.Format("WHERE TBL_NOTAS_EMITIDAS_NFE_REFERENCIADA.CD_NOTA =  {0}",codigoNota));

            return sql.ToString();
        }

        private string RetornaSqlNotasFiscais(string filtro,int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT 'Nota de Compra' AS Origem,");
            sql.AppendLine("       CD_ENTRADA AS CodigoLancamento,");
            sql.AppendLine("       CONVERT(INT,NR_DOCUMENTO) AS NumeroDocumento,");
            sql.AppendLine("       DT_EMISSAO AS DataEmissao,");
            sql.AppendLine("       TBL_ENTIDADES.NR_CPFCNPJ AS NumeroCpfCnpj,");
            sql.AppendLine("       TBL_ENTIDADES.DS_ENTIDADE AS Nome");
            sql.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR = TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine(string.Format("WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA = {0}",codigoEmpresa));
            sql.AppendLine(string.Format("  AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL = {0}",codigoFilial));
            // Despite the method name, the rows are purchase entry notes labelled 'Nota de
            // Compra'. A non-empty filtro is escaped and matched with LIKE against both the entry
            // code and the document number, while an empty one adds only a blank line.
            sql.AppendLine(String.IsNullOrEmpty(filtro) ? "" : "AND (CD_ENTRADA LIKE '%" + EscaparTexto(filtro) + "%' OR NR_DOCUMENTO LIKE '%" + EscaparTexto(filtro) + "%')");
            return sql.ToString();
        }
        
        private string RetornaSqlOutrasNotas(string filtro, int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT 'Outras Notas' AS Origem,");
            sql.AppendLine("       CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("       NR_DOCUMENTO AS NumeroDocumento,");
            sql.AppendLine("       DT_EMISSAO AS DataEmissao,");
            sql.AppendLine("       TBL_ENTIDADES.NR_CPFCNPJ AS NumeroCpfCnpj,");
            sql.AppendLine("       TBL_ENTIDADES.DS_ENTIDADE AS Nome");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS ON TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO = TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_NOTAS_EMITIDAS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            // Only notes whose document type has CD_OPERACAO = 1 are listed; the optional filter
            // below works as in RetornaSqlNotasFiscais.
            sql.AppendLine("WHERE CD_OPERACAO = 1");
            sql.AppendLine(string.Format("  AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {0}",codigoEmpresa));
            sql.AppendLine(string.Format("  AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {0}",codigoFilial));
            sql.AppendLine(String.IsNullOrEmpty(filtro) ? "" : "AND (CD_NOTA LIKE '%" + EscaparTexto(filtro) + "%' OR NR_DOCUMENTO LIKE '%" + EscaparTexto(filtro) + "%')");
            return sql.ToString();
        }

        /// <summary>
        /// Summary fields for one invoice, read from the view rather than the base table.
        /// </summary>
        private string RetornaSqlNotasFaturamento(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT NR_DOCUMENTO AS NumeroDocumento,");
            sql.AppendLine("       DT_EMISSAO AS Emissao,");
            sql.AppendLine("       VL_TOTAL AS Total,");
            sql.AppendLine("       DS_CLIENTE AS Cliente,");
            sql.AppendLine("       NR_CPFCNPJ_CLIENTE AS CPFCNPJCliente,");
            sql.AppendLine("       DS_OBS AS Observacao,");
            sql.AppendLine("       NR_CPFCNPJ_FILIAL AS CPFCNPJFilial,");
            sql.AppendLine("       DS_FILIAL AS Filial,");
            sql.AppendLine("       NR_TELEFONE_FILIAL AS TelefoneFilial,");
            sql.AppendLine("       NR_SERIE_DANFE AS NumeroSerieDanfe");
            sql.AppendLine("FROM SEL_NOTAS_FATURAMENTO");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}",codigoLancamento));

            return sql.ToString();
        }

        /// <summary>
        /// Selects NR_TIPO_PAGAMENTO of the invoice's payment rows, for
        /// VerificaTipoPagamentoNotasVenda.
        /// </summary>
        private string RetornaSqlVeficaLancamentoTipoPagamentoOutros(int codigoLancamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT NR_TIPO_PAGAMENTO FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO");
            sql.AppendLine(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));

            return sql.ToString();
        }

        /// <summary>
        /// Reads the invoice's stored payment type as an int; BuscarPagamentosLancamento compares
        /// it with 2.
        /// </summary>
        private int VerificaTipoPagamentoNotasVenda(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<int>(RetornaSqlVeficaLancamentoTipoPagamentoOutros(codigoLancamento));
        }

        /// <summary>
        /// Doubles each apostrophe so the text can sit inside a single-quoted SQL literal, e.g.
        /// d'agua becomes d''agua. Convert.ToString returns an empty string for a null object, so
        /// null ends up as an empty literal.
        /// </summary>
        private static string EscaparTexto(object valor)
        {
            return Convert.ToString(valor)?.Replace("'", "''");
        }
        #endregion
    }
}
