/*
 * Builds SQL text for accounting lookups and runs it through the inherited bcd helper. The lookups
 * cover single records by code, closed periods, a supplier's account code, per-account item
 * totals, cost-versus-budget sums and cumulative tax retentions. Most methods either pass a WHERE
 * fragment to BuscarPorQueryGerador/BuscarTodosPorQueryGerador, or build a full statement in a
 * StringBuilder whose column aliases map onto the target type. Values go into the SQL by string
 * interpolation. The code strings are parsed to numbers and the CPF/CNPJ has its quotes doubled
 * first, while filtros and column names go in as given.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.ConfiguracoesEmpresa;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class ContabilidadeRepositorio : RepositorioBasico
    {
        public ContabilidadeRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        public TabelaContabil ObterTabelaContabil(int codigoTabela)
        {
            return bcd.BuscarPorQueryGerador<TabelaContabil>(codigoTabela);
        }

        public IEnumerable<ConfiguracaoPeriodoContabil> ObterConfiguracoesPeriodoContabilPeriodoFechado(int codigoEmpresa, int codigoFilial)
        {
            // Only rows with X_PERIODO_FECHADO = 1 for the given company and branch are returned;
            // an empty sequence means none match.
            return bcd.BuscarTodosPorQueryGerador<ConfiguracaoPeriodoContabil>(string.Format("CD_EMPRESA = {0} AND CD_FILIAL = {1} AND X_PERIODO_FECHADO = 1", codigoEmpresa, codigoFilial));
        }

        public ModeloRateio ObterModeloRateioPorCodigo(string codigoModelo)
        {
            // The code string is parsed and reformatted before it enters the filter, so " 0042"
            // becomes CD_MODELO = 42; text that is not an integer throws before any SQL is run.
            return bcd.BuscarPorQueryGerador<ModeloRateio>("CD_MODELO = " + ConverterCodigoNumerico(codigoModelo));
        }

        public HistoricoContabil ObterHistoricoContabilPorCodigo(string codigoHistorico)
        {
            return bcd.BuscarPorQueryGerador<HistoricoContabil>("CD_HISTORICO = " + ConverterCodigoNumerico(codigoHistorico));
        }

        /// <summary>
        /// Round-trips the text through long with invariant culture. Surrounding spaces and a
        /// leading sign are accepted, anything else raises FormatException, values outside the long
        /// range raise OverflowException and null raises ArgumentNullException. The result holds
        /// only digits and an optional minus sign.
        /// </summary>
        private static string ConverterCodigoNumerico(string codigo)
        {
            return long.Parse(codigo, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public Cme ObterCme(int codigoCme)
        {
            // Builds the select of the control columns with the CD_CME filter and runs it as a
            // plain query; the next lookup follows the same pattern.
            return bcd.BuscarPorQuery<Cme>(new GeradorSql().GerarSqlSelecaoControles<Cme>(string.Format("CD_CME = {0}", codigoCme)));
        }

        public ClassificacaoTributaria ObterClassificacaoIbsCbs(int codigo)
        {
            return bcd.BuscarPorQuery<ClassificacaoTributaria>(new GeradorSql().GerarSqlSelecaoControles<ClassificacaoTributaria>(string.Format("CD_ID = {0}", codigo)));
        }

        public ImpostoVariacao ObterImpostoVariacao(int codigoImposto)
        {
            return bcd.BuscarPorQuery<ImpostoVariacao>(new GeradorSql().GerarSqlSelecaoControles<ImpostoVariacao>() + $"WHERE CD_IMPOSTO = {codigoImposto}");
        }

        public int ObterCodigoContaContabilFornecedor(int codigoLancamento, int codigoEmpresa)
        {
            // Reaches the supplier through the payable's CD_FORNECEDOR and matches it to a
            // chart-of-accounts row by CPF/CNPJ. Only entities with X_FORNECEDOR = 1, accounts
            // with X_ATRIBUTO = 2 and the given company are considered.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CONTAS.CD_CONTA ");
            sql.AppendLine("FROM SEL_CONTABIL_PLANO_CONTAS CONTAS ");
            sql.AppendLine("JOIN TBL_ENTIDADES FORNECEDOR ON FORNECEDOR.NR_CPFCNPJ = CONTAS.NR_CPFCNPJ");
            sql.AppendLine("JOIN TBL_FINANCEIRO_TITULOS_APAGAR APAGAR ON APAGAR.CD_FORNECEDOR = FORNECEDOR.CD_ENTIDADE");
            sql.AppendLine($"WHERE APAGAR.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine("AND FORNECEDOR.X_FORNECEDOR = 1");
            sql.AppendLine("AND CONTAS.X_ATRIBUTO = 2");
            sql.AppendLine($"AND CONTAS.CD_EMPRESA = {codigoEmpresa}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }

        public List<DadosCustoOrcadoRealizadoAcumulado> BuscarDadosCustoMapaOrcadoRealizadoMes(string filtros, (string nomeColunaOrcado, string nomeColunaRealizado) nomeColunas)
        {
            // Sums budgeted and realized cost per company, branch, family classification and
            // managerial account family, ordered by classification. The two aliases come from the
            // tuple, so the caller picks which properties receive the sums. filtros is inserted
            // verbatim after WHERE and must be a complete, non-empty condition.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT  CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("        CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("        DS_CLASSIFICACAO_FAMILIA AS DescricaoClassificacaoFamilia,");
            sql.AppendLine("        DS_CONTA_GERENCIAL_FAMILIA AS DescricaoContaGerencialFamilia,");
            sql.AppendLine($"       SUM(VL_ORCADO) AS {nomeColunas.nomeColunaOrcado},");
            sql.AppendLine($"       SUM(VL_CUSTO_REALIZADO) AS {nomeColunas.nomeColunaRealizado}");
            sql.AppendLine("FROM DBO.SRE_CUSTOS_MAPA_ORCADO_REALIZADO");
            sql.AppendLine($"WHERE {filtros}");
            sql.AppendLine("GROUP BY CD_EMPRESA,");
            sql.AppendLine("         CD_FILIAL,");
            sql.AppendLine("         DS_CLASSIFICACAO_FAMILIA,");
            sql.AppendLine("         DS_CONTA_GERENCIAL_FAMILIA");
            sql.AppendLine("ORDER BY DS_CLASSIFICACAO_FAMILIA");
            return bcd.BuscarTodosPorQuery<DadosCustoOrcadoRealizadoAcumulado>(sql.ToString()).ToList();
        }

        public void LimparInserirTmpCustoOrcadoRealizadoAcumulado(List<DadosCustoOrcadoRealizadoAcumulado> dados, int codigoUsuario)
        {
            // This user's rows are deleted first, so the list inserted next replaces rather than
            // adds to what an earlier run left; an empty list only clears the user's rows.
            bcd.ExecutarComando($"DELETE FROM [dbo].[TMP_CUSTOS_ORCADO_REALIZADO_ACUMULADO] WHERE CD_USUARIO = {codigoUsuario}");
            dados.ForEach(x => bcd.InserirGerador(x));
        }

        public TabelaContabil BuscarTabelaContabilComContabilizacaoNaBaixa(int codigoTabela)
        {
            // Matches the table only if its X_CONTABILIZAR_APENAS_BAIXA flag is 1; a table without
            // the flag is not found by this call.
            return bcd.BuscarPorQueryGerador<TabelaContabil>($"CD_TABELA_CONTABIL = {codigoTabela} AND X_CONTABILIZAR_APENAS_BAIXA = 1");
        }

        /// <summary>
        /// Picks the item table's column that links items to their launch: CD_NOTA for
        /// OutrasNotasItem, CD_PDV for PdvItens and CD_LANCAMENTO for every other type.
        /// NotaCompraItem is remapped by the caller, not here.
        /// </summary>
        private string ObterCampoLancamento<T>()
        {
            if (typeof(T) == typeof(OutrasNotasItem))
            {
                return "CD_NOTA";
            }
            else if(typeof(T) == typeof(PdvItens))
            {
                return "CD_PDV";
            }

            return "CD_LANCAMENTO";
        }

        public List<DadosTotalItensContaContabil> BuscarTotalProdutosPorContaContabil<T>(OrigemDadosContabeis origem, int codigoLancamento, bool credito = false, int codigoEmpresa = 0, TabelaContabilConfiguracao configuracao = null)
            where T : IItemLancamento
        {
            // Totals VL_TOTAL of one launch's items per accounting account. The account normally
            // comes from CD_CONTA_CTB_APRAZO of the material or, with Subgrupo origin, of its
            // subgroup. PdvItens differ: the account can come from the payment form's accounting
            // table configuration or, with FormaPagamento origin, from the customer's
            // chart-of-accounts entry.
            var sql = new StringBuilder();
            var nomeTabela = new GeradorSql().RetornarNomeTabela<T>();
            var nomeTabelaMateriais = origem == OrigemDadosContabeis.Subgrupo ? "TBL_MATERIAIS_SUBGRUPO" : "TBL_MATERIAIS";
            var campoLancamento = ObterCampoLancamento<T>();
            // Purchase note items link to their header through CD_ENTRADA, which overrides the
            // column chosen above.
            campoLancamento = typeof(T) == typeof(NotaCompraItem) ? "CD_ENTRADA" : campoLancamento;

            if (campoLancamento == "CD_PDV")
            {
                if(origem == OrigemDadosContabeis.FormaPagamento)
                {
                    // Takes the first chart-of-accounts row whose CPF/CNPJ equals the customer's
                    // and whose company is codigoEmpresa; with the default 0 only rows stored
                    // under company 0 match.
                    sql.AppendLine($"SELECT (SELECT TOP 1 CD_CONTA FROM TBL_CONTABIL_PLANO_CONTAS WHERE NR_CPFCNPJ = TBL_ENTIDADES.NR_CPFCNPJ AND CD_EMPRESA = {codigoEmpresa}) AS CodigoContaContabil,");
                }
                else
                {
                    // When the payment form has a configured table, its credit or debit account is
                    // used (credito chooses which), falling back to the material's account if that
                    // column is null. Without a configuration the material's account is used
                    // directly.
                    sql.AppendLine($"SELECT IIF(TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_TABELA_CONTABIL IS NOT NULL, ");
                    sql.AppendLine($"\t   ISNULL({(credito ? "TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_CREDITO" : "TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_DEBITO" )},{nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO)");
                    sql.AppendLine($"\t   , {nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO) AS CodigoContaContabil, ");
                }
            }
            else
            {
                sql.AppendLine($"SELECT {nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO AS CodigoContaContabil, ");
            }
            
            sql.AppendLine($"       SUM({nomeTabela}.VL_TOTAL) as ValorTotal");
            sql.AppendLine($"FROM {nomeTabela}");
            // Service note items store the material key in CD_SERVICO; every other item type uses
            // CD_MATERIAL.
            sql.AppendLine($"INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = {nomeTabela}.{(typeof(T) == typeof(NotaFiscalServicoItem) ? "CD_SERVICO" : "CD_MATERIAL")}");

            if (origem == OrigemDadosContabeis.Subgrupo)
            {
                sql.AppendLine("INNER JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = TBL_MATERIAIS.CD_SUBGRUPO");
            }

            if (campoLancamento == "CD_PDV") 
            {
                // LEFT JOINs follow the sale to its receivables, payment forms, the form's
                // accounting configuration and the customer, so items still appear when any of
                // these links is absent.
                sql.AppendLine("LEFT JOIN TBL_PDV ON TBL_PDV_ITENS.CD_PDV = TBL_PDV.CD_PDV");
                sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_TITULOS_ARECEBER on TBL_FINANCEIRO_TITULOS_ARECEBER.CD_PDV = TBL_PDV.CD_PDV");
                sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_TITULOS_ARECEBER.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
                sql.AppendLine("LEFT JOIN TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO ON TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_TABELA_CONTABIL = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_TABELA_CONTABIL_PDV");
                sql.AppendLine("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE");
            }

            // The trailing AND is completed by exactly one of the two branches below, so each must
            // emit a condition.
            sql.AppendLine($"WHERE {nomeTabela}.{campoLancamento} = {codigoLancamento} AND");

            if (campoLancamento == "CD_PDV")
            {
                sql.AppendLine($"   IIF(TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_TABELA_CONTABIL IS NOT NULL,");
                sql.AppendLine($"       ISNULL({(credito ? "TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_CREDITO" : "TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_DEBITO")},{nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO)");
                // Within this branch the ternary always yields the IN list, so only rows whose
                // resolved account equals the configuration's credit or debit account are kept.
                // configuracao is dereferenced here and must not be null for PdvItens.
                sql.AppendLine($"      , {nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO) {(campoLancamento == "CD_PDV" ? $"IN ({configuracao.CodigoContaCredito},{configuracao.CodigoContaDebito})" : "IS NOT NULL" )}");
            }
            else
            {
                // Items whose material or subgroup has no account are dropped rather than totalled
                // under a null account.
                sql.AppendLine($"   {nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO IS NOT NULL");
            }
            sql.AppendLine($"GROUP BY {nomeTabelaMateriais}.CD_CONTA_CTB_APRAZO");

            if (campoLancamento == "CD_PDV") 
            {
                // These are the columns the PDV select expressions reference, so they must be
                // grouped too. As a result, one account can appear in several rows, one per
                // configuration, customer document or configured account.
                sql.AppendLine("           ,TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.CD_TABELA_CONTABIL");
                sql.AppendLine("           ,TBL_ENTIDADES.NR_CPFCNPJ");
                sql.AppendLine($"           ,TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO.{(credito ? "CD_CONTA_CREDITO" : "CD_CONTA_DEBITO")}");
            }

            return bcd.BuscarTodosPorQuery<DadosTotalItensContaContabil>(sql.ToString()).ToList();
        }

        public List<TabelaContabilConfiguracao> BuscarConfiguracoesTabelaContabil(int codigoTabela)
        {
            var sql = new StringBuilder();
            // The column list comes from the generator, so the selected fields match
            // TabelaContabilConfiguracao; ordering by NR_SEQUENCIA returns rows in their
            // configured sequence.
            sql.AppendLine("SELECT " + new GeradorSql().GerarCamposControles<TabelaContabilConfiguracao>() );
            sql.AppendLine("FROM TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO");
            sql.AppendLine($"WHERE CD_TABELA_CONTABIL = {codigoTabela}");
            sql.AppendLine($"ORDER BY NR_SEQUENCIA ASC");

            return bcd.BuscarTodosPorQuery<TabelaContabilConfiguracao>(sql.ToString()).ToList();
        }

        public T BuscarBaixa<T>(int codigoLancamento, int codigoItem, int numeroPacela) where  T : ITituloBaixa
        {
            // The same criterion is used for every ITituloBaixa type, so T's table must have
            // CD_LANCAMENTO, CD_ITEM and NR_PARCELA columns.
            return bcd.BuscarPorQueryGerador<T>($"CD_LANCAMENTO = {codigoLancamento} AND CD_ITEM = {codigoItem} AND NR_PARCELA = {numeroPacela}");
        }

        public List<DadosImpostosAcumulativoLancamento> BuscarImpostosAcumulativosDiarios(int codigoLancamento, string cpfCnpj, List<DateTime> _datas)
        {
            var sql = new StringBuilder();
            // Each date becomes a quoted literal with the pattern yyyy-dd-MM, and the literals are
            // joined by commas. With an empty list, the IN compares against the note's own
            // DT_EMISSAO instead.
            var datasFiltrar = _datas.Any() ? string.Join(",", _datas.Select(x => string.Format("'{0:yyyy-dd-MM}'", x))) : "nota.DT_EMISSAO";
            // Single quotes are doubled so the value stays inside the SQL literal below; a null
            // cpfCnpj becomes an empty literal.
            var cpfCnpjSeguro = cpfCnpj?.Replace("'", "''");

            // Collects the stored cumulative retention values of other invoices that meet three
            // conditions. Each has a receivable installment due on the filtered dates, contains a
            // service that also appears on this invoice, and belongs to a CPF/CNPJ whose first
            // eight characters match cpfCnpj.
            sql.AppendLine("SELECT ServicosAgerados.CD_LANCAMENTO  as CodigoLancamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_COFINS as ValorCofins,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_CSLL as ValorCsll,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_INSS as ValorInss,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_PIS as ValorPis,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_SOMATORIO_PIS_COFINS_CSLL as ValorSomatorio");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_ARECEBER TitutoReceberAgregado");
            sql.AppendLine($"INNER JOIN TBL_NOTAS_FATURAMENTO nota ON nota.CD_LANCAMENTO = {codigoLancamento} ");
            sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS ParcelasAgregadas ON ParcelasAgregadas.CD_LANCAMENTO = TitutoReceberAgregado.CD_LANCAMENTO AND ");
            sql.AppendLine($"                                                                         ParcelasAgregadas.DT_VENCIMENTO IN ({datasFiltrar})");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS ServicosAgerados ON ServicosAgerados.CD_LANCAMENTO = TitutoReceberAgregado.CD_NOTA_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS Servicos ON Servicos.CD_LANCAMENTO = nota.CD_LANCAMENTO AND");
            sql.AppendLine("                                                       Servicos.CD_SERVICO = ServicosAgerados.CD_SERVICO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS as MateriaisAgregados ON MateriaisAgregados.CD_MATERIAL = ServicosAgerados.CD_SERVICO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS as Materiais ON Materiais.CD_MATERIAL = Servicos.CD_SERVICO AND");
            sql.AppendLine("                                         Materiais.CD_LISTA_SERVICO = MateriaisAgregados.CD_LISTA_SERVICO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO ON TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.CD_LANCAMENTO = ServicosAgerados.CD_LANCAMENTO AND");
            // The stored CPF/CNPJ passes through dbo.LIMPAR_CNPJ_ALFANUMERICO before its first
            // eight characters, the CNPJ root shared by a company's establishments, are compared.
            sql.AppendLine($"                                                                 SUBSTRING(dbo.LIMPAR_CNPJ_ALFANUMERICO(TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.NR_CPFCNPJ), 1, 8) = SUBSTRING('{cpfCnpjSeguro}', 1, 8)");
            // The current invoice is excluded so that only other invoices' retentions are
            // returned.
            sql.AppendLine($"WHERE TitutoReceberAgregado.CD_NOTA_FATURAMENTO <> {codigoLancamento}");
            // Grouping by every selected column collapses duplicates produced when one invoice
            // matches through several installments or services.
            sql.AppendLine("GROUP BY ServicosAgerados.CD_LANCAMENTO,");
            sql.AppendLine("         TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_COFINS,");
            sql.AppendLine("         TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_CSLL,");
            sql.AppendLine("         TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_INSS,");
            sql.AppendLine("         TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_PIS,");
            sql.AppendLine("         TBL_NOTAS_FATURAMENTO_RETENCAO_IMPOSTOS_CUMULATIVO.VL_SOMATORIO_PIS_COFINS_CSLL");

            return bcd.BuscarTodosPorQuery<DadosImpostosAcumulativoLancamento>(sql.ToString()).ToList();
        }
    }
}
