/*
 * Reads financial records through the shared BancoContextoBase, and builds raw SQL text for the
 * commission report and for deleting API integration parcels. The records are payment forms and
 * their API links, receivable titles and parcels, received checks, currency quotes, wallets,
 * payable titles and financial settings. Most lookups are LINQ queries that filter by codes such
 * as filial or empresa and return either the first match (null when there is none) or a list.
 * BuscarCarteira and the two Obter methods use Single, so they throw unless exactly one row
 * matches. RetornaSqlBuscarComissoes produces the commission SELECT, which BuscarComissoes runs as
 * a query and InserirInformacaoRelatorioComissao wraps in a DELETE plus INSERT. The only state is
 * the context, so the calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.Entities.Financeiro;
using System.Linq.Expressions;
using System.Text;
using ConfiguracoesFinanceiro = Mivorio.Empresarial.BD.Tabelas.Finaceiro.ConfiguracoesFinanceiro;
using Carteira = Mivorio.Empresarial.BD.Tabelas.Finaceiro.Carteira;
using TituloPagar = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagar;
using TituloReceber = Mivorio.Empresarial.BD.Tabelas.TituloReceber;
using TituloReceberBaixa = Mivorio.Empresarial.BD.Tabelas.TituloReceberBaixa;
using TituloReceberParcela = Mivorio.Empresarial.BD.Tabelas.TituloReceberParcela;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    public class BuscaFinanceiroServico
    {
        #region Propriedades
        /// <summary>
        /// Every query and command in the class goes through this context; it is set once by the
        /// constructor and never replaced.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// The context is stored as given, with no null check, so a null argument only fails on the
        /// first query.
        /// </summary>
        public BuscaFinanceiroServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }
        #endregion Construtores

        #region Metodos
        /// <summary>
        /// Joins payment forms to their API integration rows and keeps the row whose API code,
        /// filial and empresa all match. It returns the joined payment form, or null when no
        /// integration row matches.
        /// </summary>
        public FormaPagamento BuscarFormaPagamentoFormaPagamentoIntegracoesApi(int codigoFormaPagamentoMercos, int codigoEmpresa, int codigoFilial)
        {
            return _contexto.FormaPagamentos
                .Join(_contexto.FormasPagamentoIntegracoesApi, formaPagamento => formaPagamento.Codigo,
                    integracao => integracao.CodigoFormaPagamento,
                    (formaPagamento, integracao) => new { formaPagamento, integracao })
                .Where(h => h.integracao.CodigoFormaPagamentoApi == codigoFormaPagamentoMercos)
                .Where(h => h.integracao.CodigoFilial == codigoFilial)
                .Where(h => h.integracao.CodigoEmpresa == codigoEmpresa)
                .Select(h => h.formaPagamento).FirstOrDefault();
        }

        /// <summary>
        /// Looks up the API link for a payment form in one filial, or returns null when there is
        /// none.
        /// </summary>
        public FormaPagamentoIntegracaoApi BuscarFormaPagamentoIntegracoesApi(int codigoFormaPagamento, int codigoFilial)
        {
            return _contexto.FormasPagamentoIntegracoesApi.Where(formaPagamento => formaPagamento.CodigoFormaPagamento == codigoFormaPagamento && formaPagamento.CodigoFilial == codigoFilial).FirstOrDefault();
        }

        /// <summary>
        /// Takes the first active payment form the database yields; no ordering is applied, and
        /// with no active form the result is null.
        /// </summary>
        public FormaPagamento BuscarPrimeiraFormaPagamentoRegistrada()
        {
            return _contexto.FormasPagamento.Where(formaPagamento => formaPagamento.Ativo == true).FirstOrDefault();
        }

        public FormaPagamento BuscarFormaPagamentoId(int codigoFormaPagamento)
        {
            return _contexto.FormasPagamento.Where(formaPagamento => formaPagamento.Codigo == codigoFormaPagamento).FirstOrDefault();
        }

        /// <summary>
        /// The SelectMany with an inner Where acts as an inner join from payment form to flag
        /// through CodigoBandeira. A form with no matching flag row, or an unknown form code, gives
        /// null.
        /// </summary>
        public FormaPagamentoBandeira BuscarBandeiraFormaPagamento(int codigoFormaPagamento)
        {
            return _contexto.FormasPagamento
                .SelectMany(formaPagamento => _contexto.FormasPagamentoBandeiras.Where(x => x.Codigo == formaPagamento.CodigoBandeira), (formaPagamento, bandeira) => new { formaPagamento, bandeira })
                .Where(x => x.formaPagamento.Codigo == codigoFormaPagamento)
                .Select(x => x.bandeira)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns every integration parcel of one lancamento in a filial; the overload below
        /// narrows this to a single parcel number.
        /// </summary>
        public List<TitulosAReceberParcelasIntegracoesApi> BuscarTituloAReceberParcelasIntegracaoApi(int codigoLancamento, int codigoFilial)
        {
            return _contexto.TitulosAReceberParcelasIntegracaoApi.Where(parcelas => parcelas.CodigoLancamento == codigoLancamento && parcelas.CodigoFilial == codigoFilial).ToList();
        }

        /// <summary>
        /// Same filter as the list overload plus NumeroParcela; it returns null when that parcel
        /// has no integration row.
        /// </summary>
        public TitulosAReceberParcelasIntegracoesApi BuscarTituloAReceberParcelasIntegracaoApi(int codigoLancamento, int numeroParcela, int codigoFilial)
        {
            return _contexto.TitulosAReceberParcelasIntegracaoApi.Where(parcelas => parcelas.CodigoLancamento == codigoLancamento && parcelas.NumeroParcela == numeroParcela && parcelas.CodigoFilial == codigoFilial).FirstOrDefault();
        }

        /// <summary>
        /// Joins titles to their parcels and keeps the open ones: parcels with a positive saldo
        /// whose title belongs to the entity and filial, moves the credit limit and is not a
        /// grouped boleto. Each row is mapped by PopularBuscaLimiteCreditoDisponivel, so the result
        /// lists open parcels rather than a single limit value.
        /// </summary>
        public List<DadosRetornarTitulosAReceberMercos> BuscarLimiteCreditoDisponivel(int codigoEntidade, int codigoFilial)
        {
            return _contexto.DuplicatasParcelasAReceber
                .Join(_contexto.DuplicatasParcelasAReceberParcela, titulos => titulos.Codigo, parcelas => parcelas.CodigoTituloReceber,
                (titulos, parcelas) => new { titulos, parcelas })
                .Where(h => h.titulos.CodigoEntidade == codigoEntidade
                        && h.titulos.CodigoFilial == codigoFilial
                        && h.titulos.MovimentaLimiteCredito == true
                        && h.titulos.EhBoletoAgrupado == false
                        && h.parcelas.ValorSaldo > 0)
                .Select(h => PopularBuscaLimiteCreditoDisponivel(h.titulos, h.parcelas)).ToList();
        }

        public List<ChequeRecebido> BuscarChequesRecebido(int codigoCliente)
        {
            return _contexto.ChequeRecebidos.Where(cheques => cheques.CodigoCliente == codigoCliente).ToList();
        }

        /// <summary>
        /// Orders the quotes of one currency by DataCotacao descending, so the first row is the
        /// most recent quote; a currency with no quote gives null.
        /// </summary>
        public CotacaoMoeda BuscarCotacaoMoeda(int codigoMoeda)
        {
            return _contexto.CotacaoMoedas.Where(cotacao => cotacao.Codigo == codigoMoeda)
                 .OrderByDescending(x => x.DataCotacao)
                 .FirstOrDefault();
        }

        /// <summary>
        /// Returns the financial settings of one filial, or null when none are registered.
        /// </summary>
        public ConfiguracoesFinanceiro BuscarConfiguracaoFinanceiro(int codigoFilial)
        {
            return _contexto.ConfiguracoesFinanceiro
                .Where(configuracoes => configuracoes.CodigoFilial == codigoFilial)
                .FirstOrDefault();
        }

        /// <summary>
        /// Joins parcels to their titles and returns all parcels whose title points to the given
        /// billing note; an unknown note gives an empty list.
        /// </summary>
        public List<TituloReceberParcela> BuscarParcelasNotaFaturamento(int codigoNotaFaturamento)
        {
            return _contexto.DuplicatasParcelasAReceberParcela.Join(_contexto.DuplicatasParcelasAReceber, parcelas => parcelas.CodigoTituloReceber, titulos => titulos.Codigo,
                (parcelas, titulos) => new { parcelas, titulos })
                .Where(h => h.titulos.CodigoNotaFaturamento == codigoNotaFaturamento)
                .Select(h => h.parcelas).ToList();
        }

        /// <summary>
        /// The code is compared with three title columns: billing note, other notes, and the
        /// title's own code. Any one of them matching is enough. The due date of the first row the
        /// database yields is returned, and with no match the result is default(DateTime).
        /// </summary>
        public DateTime BuscarDataVencimentoParcelaFaturamento(int codigoLancamento)
        {
            return _contexto.DuplicatasParcelasAReceberParcela.Join(_contexto.DuplicatasParcelasAReceber, parcelas => parcelas.CodigoTituloReceber,
                titulos => titulos.Codigo, (parcelas, titulos) => new { parcelas, titulos }).Where(h => h.titulos.CodigoNotaFaturamento == codigoLancamento
                                                                                        || h.titulos.CodigoOutrasNotas == codigoLancamento || h.titulos.Codigo == codigoLancamento).Select(h => h.parcelas.DataVencimento).FirstOrDefault();
        }
        /// <summary>
        /// Both bounds are inclusive. With dataInicial 1st and dataFinal 31st, a parcel due on the
        /// 31st is returned, and parcels of every filial of the entity are included.
        /// </summary>
        public List<TituloReceberParcela> BuscarParcelasEntidadePeriodo(int codigoEntidade, DateTime dataInicial, DateTime dataFinal)
        {
            return _contexto.DuplicatasParcelasAReceber.Join(_contexto.DuplicatasParcelasAReceberParcela, titulo => titulo.Codigo,
                parcela => parcela.CodigoTituloReceber, (titulo, parcela) => new { titulo, parcela })
                .Where(h => h.titulo.CodigoEntidade == codigoEntidade && h.parcela.DataVencimento >= dataInicial
                            && h.parcela.DataVencimento <= dataFinal)
                .Select(h => h.parcela).ToList();
        }

        /// <summary>
        /// Single throws when the wallet code matches no row or more than one.
        /// </summary>
        public Carteira BuscarCarteira(int codigoCarteira)
        {
            return _contexto.Carteiras.Where(carteira => carteira.Codigo == codigoCarteira).Single();
        }

        /// <summary>
        /// Matches on document number together with the registering user; Single throws unless
        /// exactly one payable title fits both.
        /// </summary>
        public TituloPagar ObterTituloAPagarPorNumeroDocumento(string numeroDocumento, int codigoUsuario)
        {
            return _contexto.TituloPagar.Where(titulo => titulo.NumeroDocumento == numeroDocumento && titulo.CodigoUsuarioCadastrou == codigoUsuario).Single();
        }

        /// <summary>
        /// Same rule as the payable lookup, but over receivable titles and their CodigoUsuario
        /// column; zero or several matches throw.
        /// </summary>
        public TituloReceber ObterTituloAReceberPorNumeroDocumento(string numeroDocumento, int codigoUsuario)
        {
            return _contexto.DuplicatasParcelasAReceber.Where(titulo => titulo.NumeroDocumento == numeroDocumento && titulo.CodigoUsuario == codigoUsuario).Single();
        }

        /// <summary>
        /// Runs the SELECT built by RetornaSqlBuscarComissoes and maps each row to Comissao.
        /// </summary>
        public List<Comissao> BuscarComissoes(DadosFiltrosFaturamentoAgrupado filtros)
        {
            return _contexto.ExecutarComando<Comissao>(RetornaSqlBuscarComissoes(filtros)).ToList();
        }

        /// <summary>
        /// Executes the DELETE plus INSERT text as one command, refilling the report table for the
        /// logged user, empresa and filial.
        /// </summary>
        public void InserirInformacaoRelatorioComissao(DadosFiltrosFaturamentoAgrupado filtros)
        {
            _contexto.ExecutarComando(RetornarSqlInsercaoDadoRelatorioComissao(filtros));
        }

        /// <summary>
        /// Removes integration parcels for the listed lancamento codes with a single DELETE ... IN
        /// statement.
        /// </summary>
        public void ExcluirIntegracoesApi(List<int> codigosLancamentos)
        {
            _contexto.ExecutarComando(RetornaSqlExcluirIntegracoesApi(codigosLancamentos));
        }
        #endregion Metodos

        #region Métodos Privados
        /// <summary>
        /// Fills the minimum parcel value from the wallet only when the form has none (zero or
        /// negative) and a wallet is given. For example, 0 with a wallet of 50 becomes 50, while 30
        /// stays 30. The same instance is changed and returned.
        /// </summary>
        private FormaPagamento PopularObterFormasPagamentoFilial(FormaPagamento formaPagamento, Carteira carteira)
        {
            formaPagamento.ValorMinimoParcela = ((formaPagamento.ValorMinimoParcela <= 0) && (carteira != null))
                                                                ? carteira.ValorMInimoPedidos : formaPagamento.ValorMinimoParcela;
            return formaPagamento;
        }

        /// <summary>
        /// Builds the full receivable row from a title, its parcel, an optional settlement and an
        /// optional integration parcel. Both Codigo and CodigoParcela receive the parcel code.
        /// </summary>
        private DadosRetornarTitulosAReceberMercos PopularBuscarTodosTitulosAReceber(TituloReceber titulo, TituloReceberParcela parcela,
            TituloReceberBaixa baixa, TitulosAReceberParcelasIntegracoesApi parcelaIntegracaoApi)
        {
            return new DadosRetornarTitulosAReceberMercos
            {
                CodigoParcela = parcela.Codigo,
                CodigoTituloReceber = parcela.CodigoTituloReceber,
                CodigoEntidade = titulo.CodigoEntidade,
                NumeroParcela = parcela.NumeroParcela,
                DataAtualizacao = parcela.DataAtualizacao,
                Codigo = parcela.Codigo,
                DataVencimento = parcela.DataVencimento,
                Valor = parcela.Valor,
                NumeroDocumento = titulo.NumeroDocumento,
                Observacao = parcela.Observacao,
                ValorSaldo = parcela.ValorSaldo,
                DataAtualizacaoBaixa = baixa?.DataAtualizacao,
                DataPagamento = baixa?.DataPagamento,
                PdfBoleto = parcela.PdfBoleto,
                ParcelaIntegracaoApi = parcelaIntegracaoApi,
                CodigoLancamentoAgrupado = parcela.CodigoLancamentoAgrupado,
                IsBoletoAgrupado = parcela.IsBoletoAgrupado
            };
        }

        /// <summary>
        /// Only parcel and document fields are filled here; entity, settlement and integration
        /// fields keep their defaults.
        /// </summary>
        private DadosRetornarTitulosAReceberMercos PopularBuscaLimiteCreditoDisponivel(TituloReceber titulo, TituloReceberParcela parcela)
        {
            return new DadosRetornarTitulosAReceberMercos
            {
                CodigoTituloReceber = parcela.CodigoTituloReceber,
                NumeroParcela = parcela.NumeroParcela,
                DataAtualizacao = parcela.DataAtualizacao,
                Codigo = parcela.Codigo,
                DataVencimento = parcela.DataVencimento,
                Valor = parcela.Valor,
                NumeroDocumento = titulo.NumeroDocumento,
                Observacao = parcela.Observacao,
                ValorSaldo = parcela.ValorSaldo
            };
        }

        /// <summary>
        /// Produces one script, run as a single command: first clear the caller's previous rows,
        /// then insert the current commission selection.
        /// </summary>
        private string RetornarSqlInsercaoDadoRelatorioComissao(DadosFiltrosFaturamentoAgrupado filtros)
        {
            var sql = new StringBuilder();
            // The DELETE is scoped to the logged user, empresa and filial, so rows of other users
            // or filiais stay in the table.
            sql.AppendLine($"DELETE FROM TMP_REL_COMPROVANTE_COMISSAO WHERE CD_USUARIO = {filtros.CodigoUsuarioLogado} AND CD_EMPRESA = {filtros.CodigoEmpresa} AND CD_FILIAL = {filtros.CodigoFilial}");
            // The INSERT has no VALUES clause; its 19 columns are filled by position from the 19
            // columns of the appended SELECT, so adding or reordering a column in one list means
            // changing the other.
            sql.AppendLine("INSERT INTO TMP_REL_COMPROVANTE_COMISSAO (CD_ID, CD_EMPRESA, CD_FILIAL, CD_USUARIO, CD_LANCAMENTO_AGRUPADO, CD_VENDA, CD_ENTIDADE, DS_CLIENTE, CD_VENDEDOR, DS_VENDEDOR, DT_BAIXA, DT_LANCAMENTO, DT_VENCIMENTO, PR_COMISSAO, VL_RECEBIMENTO, NR_PARCELA, NR_DOCUMENTO, DS_OBS, VL_COMISSAO)");
            sql.AppendLine(RetornaSqlBuscarComissoes(filtros));
            return sql.ToString();
        }

        /// <summary>
        /// The SELECT always limits the rows to one empresa and filial. Client and seller filters
        /// are added only for codes above zero, and a date range only when both dates are set.
        /// </summary>
        private string RetornaSqlBuscarComissoes(DadosFiltrosFaturamentoAgrupado filtros)
        {
            var sql = new StringBuilder();
            sql.AppendLine("    SELECT TBL_COMISSAO.CD_ID, ");
            sql.AppendLine("    TBL_COMISSAO.CD_EMPRESA, ");
            sql.AppendLine("    TBL_COMISSAO.CD_FILIAL, ");
            sql.AppendLine("    TBL_COMISSAO.CD_USUARIO, ");
            sql.AppendLine("    TBL_COMISSAO.CD_LANCAMENTO_AGRUPADO,  ");
            sql.AppendLine("    TBL_COMISSAO.CD_VENDA, ");
            sql.AppendLine("    TBL_COMISSAO.CD_ENTIDADE,  ");
            // Client and seller names both come from TBL_ENTIDADES, joined twice under the aliases
            // CLIENTES and VENDEDORES.
            sql.AppendLine("    CLIENTES.DS_ENTIDADE AS CLIENTE,");
            sql.AppendLine("    TBL_COMISSAO.CD_VENDEDOR, ");
            sql.AppendLine("    VENDEDORES.DS_ENTIDADE AS VENDEDOR, ");
            sql.AppendLine("    TBL_COMISSAO.DT_BAIXA, ");
            sql.AppendLine("    TBL_COMISSAO.DT_LANCAMENTO,");
            sql.AppendLine("    TBL_COMISSAO.DT_VENCIMENTO, ");
            // Percent and received value are passed through dbo.ArredondamentoABNT with 2 places
            // and then cast to NUMERIC(15,2).
            sql.AppendLine("     CAST(dbo.ArredondamentoABNT(TBL_COMISSAO.PR_COMISSAO , 2)AS NUMERIC(15,2))  AS PR_COMISSAO, ");
            sql.AppendLine("     CAST(dbo.ArredondamentoABNT(TBL_COMISSAO.VL_RECEBIMENTO , 2)AS NUMERIC(15,2))  AS VL_RECEBIMENTO, ");
            sql.AppendLine("    TBL_COMISSAO.NR_PARCELA, ");
            sql.AppendLine("    TBL_COMISSAO.NR_DOCUMENTO, ");
            sql.AppendLine("    TBL_COMISSAO.DS_OBS, ");
            // The commission is percent divided by 100 times the received value, rounded the same
            // way. For example, 5 percent of 200.00 gives 10.00.
            sql.AppendLine("     CAST(dbo.ArredondamentoABNT(TBL_COMISSAO.PR_COMISSAO /100 * VL_RECEBIMENTO , 2)AS NUMERIC(15,2))  AS VL_COMISSAO ");
            sql.AppendLine("    FROM TBL_COMISSAO ");
            // LEFT JOIN keeps commission rows whose client or seller has no entity row; the name
            // column is then NULL.
            sql.AppendLine("    LEFT JOIN TBL_ENTIDADES CLIENTES ON TBL_COMISSAO.CD_ENTIDADE = CLIENTES.CD_ENTIDADE ");
            sql.AppendLine("    LEFT JOIN TBL_ENTIDADES VENDEDORES ON TBL_COMISSAO.CD_VENDEDOR = VENDEDORES.CD_ENTIDADE ");
            // This fixed condition lets every later filter start with AND, whichever of them are
            // present.
            sql.AppendLine("    WHERE TBL_COMISSAO.CD_ID > 0");
            sql.AppendLine($"   AND TBL_COMISSAO.CD_EMPRESA = {filtros.CodigoEmpresa}");
            sql.AppendLine($"   AND  TBL_COMISSAO.CD_FILIAL = {filtros.CodigoFilial}");
            if (filtros.CodigoCliente > 0)
            {
                sql.AppendLine($"  AND TBL_COMISSAO.CD_ENTIDADE = {filtros.CodigoCliente}");
            }
            if (filtros.CodigoVendedor > 0)
            {
                sql.AppendLine($"  AND TBL_COMISSAO.CD_VENDEDOR = {filtros.CodigoVendedor}");
            }
            // With either date missing, no date condition is added and every date is included.
            if (filtros.DataInicio != null && filtros.DataFim != null)
            {
                // TipoData picks the column: "1" settlement date, "2" lancamento date, "3" due
                // date. Any other value adds no date filter, even when both dates are set. BETWEEN
                // includes both ends.
                if (filtros.TipoData == "1")
                {
                    sql.AppendLine("  AND  TBL_COMISSAO.DT_BAIXA BETWEEN '" + EscaparValorSql(filtros.DataInicio) + "' AND '" + EscaparValorSql(filtros.DataFim) + "' ");
                }
                if (filtros.TipoData == "3")
                {
                    sql.AppendLine("  AND TBL_COMISSAO.DT_VENCIMENTO BETWEEN '" + EscaparValorSql(filtros.DataInicio) + "' AND '" + EscaparValorSql(filtros.DataFim) + "' ");
                }
                if (filtros.TipoData == "2")
                {
                    sql.AppendLine("  AND TBL_COMISSAO.DT_LANCAMENTO BETWEEN '" + EscaparValorSql(filtros.DataInicio) + "' AND '" + EscaparValorSql(filtros.DataFim) + "' ");
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// Turns a value into SQL literal text: null becomes an empty string and each single quote
        /// is doubled, so a'b becomes a''b. Dates come from ToString, so their text follows the
        /// current culture.
        /// </summary>
        private static string EscaparValorSql(object valor)
        {
            var texto = valor == null ? string.Empty : valor.ToString();
            return texto.Replace("'", "''");
        }

        private string RetornaSqlExcluirIntegracoesApi(List<int> codigosLancamentos)
        {
            // The codes are joined with commas, so [10, 11] becomes "... CD_LANCAMENTO IN (10,
            // 11)".
            return "DELETE FROM TBL_TITULOS_ARECEBER_PARCELAS_INTEGRACOES_API WHERE CD_LANCAMENTO IN (" + string.Join(", ", codigosLancamentos) + ")";
        }
        #endregion Métodos Privados
    }


}
