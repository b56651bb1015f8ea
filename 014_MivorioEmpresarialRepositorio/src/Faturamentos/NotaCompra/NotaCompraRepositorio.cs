/*
 * Reads and writes purchase entry invoice data (header, items and item serial numbers),
 * supplier–service links, markup values and withheld-tax inputs. It builds SQL text and hands it
 * to the inherited `bcd` data access object. Most methods splice integer keys into a WHERE clause,
 * then call BuscarPorQuery for one value or row, or BuscarTodosPorQueryGerador for a filtered
 * list. The Retorna/Retornar methods only return SQL, and two of them feed other methods here.
 * ObterCalculoRegraMarkup runs RetornaSqlCalculoRegraMarkup.
 * GerarContasAPagarDesconsiderandoXMLImportacao puts an INSERT column list in front of
 * RetornaSqlBuscarFinanceiroLancamento.
 */
using System.Globalization;
using System.Text;
using Dapper;
using nMivorio.Utils;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities.Compras;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Mapper;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.NotaCompra
{
    /// <summary>
    /// Every query and command goes through `bcd`, inherited from RepositorioBasico, which is built
    /// from the IRepositorioBase passed to the constructor; no other state is kept between calls.
    /// </summary>
    public class NotaCompraRepositorio : RepositorioBasico
    {
        public NotaCompraRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        /// <summary>
        /// The WHERE text has no leading space, so it relies on the generated SELECT ending in
        /// whitespace or a line break to form valid SQL.
        /// </summary>
        public Entities.Faturamento.NotaCompra.NotaCompra ObterNotaFiscalEntrada(int codigoNota)
        {
            return bcd.BuscarPorQuery<Entities.Faturamento.NotaCompra.NotaCompra>(
                new GeradorSql().GerarSqlSelecaoControles<Entities.Faturamento.NotaCompra.NotaCompra>() +
                string.Format("WHERE CD_ENTRADA = {0}", codigoNota));
        }

        /// <summary>
        /// The filter text is passed through unchanged as the condition; ToList runs the query at
        /// once, so the caller gets a filled list rather than a deferred sequence.
        /// </summary>
        public List<ConfiguracaoPesquisa> ObterConfiguracoesPesquisa(string filtro)
        {
            return bcd.BuscarTodosPorQueryGerador<ConfiguracaoPesquisa>(filtro).ToList();
        }

        /// <summary>
        /// COUNT(*) yields 0 for a note with no items, so the result is never null.
        /// </summary>
        public int QuantidadeItens(int codigoNota)
        {
            return bcd.BuscarPorQuery<int>(
                string.Format("SELECT COUNT(*) " +
                              "FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS " +
                              "WHERE CD_ENTRADA = {0}",codigoNota));
        }

        /// <summary>
        /// Returns a single NotaCompraItem for the entry, not a collection;
        /// ObterItensNotaFiscalEntrada returns all items of the note.
        /// </summary>
        public NotaCompraItem ObterNotaFiscalEntradaItens(int codigoNota)
        {
            return bcd.BuscarPorQuery<NotaCompraItem>(
                new GeradorSql().GerarSqlSelecaoControles<NotaCompraItem>() +
                string.Format("WHERE CD_ENTRADA = {0}", codigoNota));
        }

        /// <summary>
        /// Entry, material and item position together pick one item row; the same three keys filter
        /// the serial numbers in ObterNotaFiscalEntradaItensNumeroSerie.
        /// </summary>
        public NotaCompraItem ObterNotaFiscalEntradaItem(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            return bcd.BuscarPorQuery<NotaCompraItem>(
                new GeradorSql().GerarSqlSelecaoControles<NotaCompraItem>() +
                string.Format("WHERE CD_ENTRADA = {0} AND CD_MATERIAL = {1} AND CD_ITEM = {2}",
                    codigoLancamento, codigoMaterial, codigoItem));
        }

        /// <summary>
        /// The Gerador variant takes only the condition, so this filter has no WHERE keyword,
        /// unlike the select built from GeradorSql above.
        /// </summary>
        public IEnumerable<NotaCompraItem> ObterItensNotaFiscalEntrada(int codigoNota)
        {
            return bcd
                .BuscarTodosPorQueryGerador<NotaCompraItem>(string.Format("CD_ENTRADA = {0}", codigoNota));
        }

        public IEnumerable<NotaFiscalEntradaItensNumeroSerie> ObterNotaFiscalEntradaItensNumeroSerie(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            return bcd.BuscarTodosPorQueryGerador<NotaFiscalEntradaItensNumeroSerie>(string.Format(
                "CD_ENTRADA = {0} AND CD_MATERIAL = {1} AND CD_ITEM = {2}",
                codigoLancamento, codigoMaterial, codigoItem));
        }

        /// <summary>
        /// The parameter order is entry, item, material, which differs from
        /// ObterNotaFiscalEntradaItem (entry, material, item). Each key is parsed before the DELETE
        /// text is built, so a bad key throws before any command is sent.
        /// </summary>
        public void RemoverItemNotaEntrada(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            var sb = new StringBuilder();
            sb.AppendLine("DELETE FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            sb.AppendLine("WHERE CD_ENTRADA = " + ConverterCodigo(codigoLancamento));
            sb.AppendLine("  AND CD_ITEM = " + ConverterCodigo(codigoItem));
            sb.AppendLine("  AND CD_MATERIAL = " + ConverterCodigo(codigoMaterial));

            bcd.ExecutarComando(sb.ToString());
        }

        /// <summary>
        /// Integer style with the invariant culture accepts surrounding whitespace and a leading
        /// sign, e.g. " 42 " gives 42 and "-5" gives -5. It throws FormatException for "" or "12a",
        /// OverflowException past the long range, and ArgumentNullException for null.
        /// </summary>
        private static long ConverterCodigo(string codigo)
        {
            return long.Parse(codigo, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The two ints are spliced in as numbers, while the supplier's own service code is cleaned
        /// by RemoverCaracteresEspeciais and compared as a quoted string against
        /// CD_SERVICO_FORNECEDOR. The result is the CD_ID of the matching link row.
        /// </summary>
        public int ObterCodigoFornecedorVinculado(int codigoServicoVinculado, int codigoFornecedor, string codigoServicoArquivoTxt)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT CD_ID");
            sb.AppendLine("FROM TBL_SERVICO_FORNECEDOR");
            sb.AppendLine("WHERE CD_SERVICO = " + codigoServicoVinculado);
            sb.AppendLine("    AND CD_FORNECEDOR = " + codigoFornecedor);
            sb.AppendLine("    AND CD_SERVICO_FORNECEDOR = '" + codigoServicoArquivoTxt.RemoverCaracteresEspeciais() + "'");

            return bcd.BuscarPorQuery<int>(sb.ToString());
        }

        public void InserirServicoVinculado(ServicoFornecedor servicoFornecedor)
        {
            bcd.InserirGerador(servicoFornecedor);
        }

        /// <summary>
        /// COALESCE turns the empty MAX of a supplier with no rows into 0, so the first number is
        /// 1; with existing CD_ITEM values 1, 2 and 5 the result is 6. The numbering spans all
        /// services of the supplier.
        /// </summary>
        public int ObterValorProximoItem(int codigoFornecedor)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT COALESCE(MAX(CD_ITEM),0) + 1 AS TOTAL");
            sb.AppendLine("FROM TBL_SERVICO_FORNECEDOR MATERIAIS_FORNECEDOR");
            sb.AppendLine("WHERE CD_FORNECEDOR = " + codigoFornecedor);
            return bcd.BuscarPorQuery<int>(sb.ToString());
        }

        public void AtualizarServicoVinculado(int codigoMaterialVinculado, int codigoFornecedor, string codigoArquivo)
        {
            var sb = new StringBuilder();
            sb.AppendLine("UPDATE TBL_SERVICO_FORNECEDOR");
            sb.AppendLine("SET CD_SERVICO_FORNECEDOR = @codigoServicoFornecedor");
            sb.AppendLine("WHERE CD_SERVICO = " + codigoMaterialVinculado);
            sb.AppendLine("   AND CD_FORNECEDOR = " + codigoFornecedor);

            bcd.ExecutarComandoDireto(new CommandDefinition(sb.ToString(), new { codigoServicoFornecedor = System.Convert.ToInt32(codigoArquivo.RemoverCaracteresEspeciais()) }));
        }

        /// <summary>
        /// Updates every link row for the service–supplier pair and runs through bcd.Query rather
        /// than ExecutarComando.
        /// </summary>
        public void AtualizarNaturezaVinculada(int CodigoNaturezaVinculada, int codigoFornecedor, int codigoServico)
        {
            var sb = new StringBuilder();
            sb.AppendLine("UPDATE TBL_SERVICO_FORNECEDOR");
            sb.AppendLine("SET CD_CME = " + CodigoNaturezaVinculada);
            sb.AppendLine("WHERE CD_SERVICO = " + codigoServico);
            sb.AppendLine("   AND CD_FORNECEDOR = " + codigoFornecedor);

            bcd.Query(sb.ToString());
        }

        /// <summary>
        /// Runs the same SQL as ObterValorProximoItem, so it also returns MAX(CD_ITEM) + 1 for the
        /// supplier, not the highest existing item.
        /// </summary>
        public int ObterTop1Item(int codigoFornecedor)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT COALESCE(MAX(CD_ITEM),0) + 1 AS TOTAL");
            sb.AppendLine("FROM TBL_SERVICO_FORNECEDOR MATERIAIS_FORNECEDOR");
            sb.AppendLine("WHERE CD_FORNECEDOR = " + codigoFornecedor);
            return bcd.BuscarPorQuery<int>(sb.ToString());
        }

        /// <summary>
        /// Runs the text from RetornaSqlCalculoRegraMarkup and reads its single row into
        /// DadosRegraMarkup.
        /// </summary>
        public DadosRegraMarkup ObterCalculoRegraMarkup(string descricaoRegra, string descricaoRegraMinimo, int codigoLancamento, int codigoitem)
        {
            return bcd.BuscarPorQuery<DadosRegraMarkup>(RetornaSqlCalculoRegraMarkup(descricaoRegra, descricaoRegraMinimo, codigoLancamento, codigoitem));
        }

        public string RetornaSqlCalculoRegraMarkup(string descricaoRegra, string descricaoRegraMinimo,int codigoLancamento, int codigoItem)
        {
            return new StringBuilder()
                .AppendLine($"SELECT ")
                .AppendLine($"\t{ descricaoRegra.Replace("@","") } AS ValorRegra,")
                .AppendLine($"\t{ descricaoRegraMinimo.Replace("@", "") } AS ValorRegraMinimo,")
                .AppendLine($"\tVL_MINIMO_VENDA AS ValorMinimoVenda,")
                .AppendLine($"\tVL_VENDA AS ValorVenda")
                .AppendLine($"FROM DBO.SEL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_MARKUP")
                .AppendLine($"WHERE CD_ENTRADA = {codigoLancamento} AND CD_ITEM = {codigoItem}")
                .ToString();
        }

        /// <summary>
        /// Looks the order up by its key value alone, with no condition text.
        /// </summary>
        public OrdemCompra ObterOrdemCompra(int codigo)
        {
            return bcd.BuscarPorQueryGerador<OrdemCompra>(codigo);
        }

        /// <summary>
        /// Returns the purchase configuration row for the given company and branch pair.
        /// </summary>
        public ConfiguracoesCompras ObterConfiguracoesCompras(long codigo_Empresa, long codigo_Filial)
        {
            return bcd.BuscarPorQueryGerador<ConfiguracoesCompras>(string.Format("CD_EMPRESA = {0} AND CD_FILIAL = {1}", codigo_Empresa, codigo_Filial));
        }

        /// <summary>
        /// Returns SQL without running it. DISTINCT yields one row per purchase order linked to any
        /// entry item, since every other column comes from the order row or its single status and
        /// supplier. There is no WHERE, so every linked order is listed unless a filter is appended
        /// after the trailing line break.
        /// </summary>
        public string RetornarSqlBuscarOrdemServicoExibirOrdens()
        {
            return new StringBuilder()
                        .AppendLine("SELECT DISTINCT OC_NC.CD_ORDEM_COMPRA, ")
                        .AppendLine("               NC.CD_FILIAL,")
                        .AppendLine("               TBL_STATUS.DS_STATUS,")
                        .AppendLine("               NC.DT_EMISSAO,")
                        .AppendLine("               TBL_ENTIDADES.DS_ENTIDADE,")
                        .AppendLine("               NC.DS_COMPRADOR,")
                        .AppendLine("               NC.VL_TOTAL")
                        .AppendLine("FROM TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA AS OC_NC")
                        .AppendLine("JOIN TBL_COMPRAS_ORDEM_COMPRA AS NC ON NC.CD_ORDEM_COMPRA = OC_NC.CD_ORDEM_COMPRA")
                        .AppendLine("JOIN TBL_STATUS ON TBL_STATUS.CD_STATUS = NC.CD_STATUS")
                        .AppendLine("JOIN TBL_ENTIDADES ON NC.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE")
                        .ToString();
        }

        /// <summary>
        /// Returns SQL without running it. Each CASE reads the converted quantity, invoiced and
        /// balance columns when the order item has a conversion unit, and the plain ones when it
        /// does not. The LEFT JOIN leaves DS_UNIDADE null for items without a conversion unit.
        /// </summary>
        public string RetornaSqlBuscarOrdemServicoItensExibirOrdens(int codigoNotaEntrada)
        {
            var sb = new StringBuilder();
            sb.AppendLine("SELECT ITENS.CD_MATERIAL,");
            sb.AppendLine("       ITENS.DS_MATERIAL,");
            sb.AppendLine();
            sb.AppendLine("       CASE");
            sb.AppendLine("         WHEN ITENS.CD_UNIDADE_CONVERSAO IS NULL THEN Sum(ITENS.NR_QUANTIDADE)");
            sb.AppendLine("         ELSE Sum(ITENS.NR_QUANTIDADE_CONVERTIDA)");
            sb.AppendLine("       END AS NR_QUANTIDADE,");
            sb.AppendLine();
            sb.AppendLine("       CASE");
            sb.AppendLine("         WHEN ITENS.CD_UNIDADE_CONVERSAO IS NULL THEN Sum(ORDENS.NR_QUANTIDADE_FATURADA)");
            sb.AppendLine("         ELSE Sum(ORDENS.NR_QUANTIDADE_CONVERTIDA_FATURADA)");
            sb.AppendLine("       END AS NR_QUANTIDADE_FATURADA,");
            sb.AppendLine();
            sb.AppendLine("       CASE");
            sb.AppendLine("         WHEN ITENS.CD_UNIDADE_CONVERSAO IS NULL THEN Sum(ITENS.NR_SALDO)");
            sb.AppendLine("         ELSE Sum(ITENS.NR_SALDO_CONVERTIDO)");
            sb.AppendLine("       END AS NR_SALDO,");
            sb.AppendLine();
            sb.AppendLine("       ITENS.CD_UNIDADE_CONVERSAO,");
            sb.AppendLine("       MU.DS_UNIDADE");
            sb.AppendLine("FROM   TBL_COMPRAS_ORDEM_COMPRA_ITENS AS ITENS");
            sb.AppendLine("       JOIN TBL_COMPRAS_ORDEM_COMPRA_ITENS_NF_ENTRADA AS ORDENS");
            sb.AppendLine("         ON ITENS.CD_ORDEM_COMPRA = ORDENS.CD_ORDEM_COMPRA");
            sb.AppendLine("            AND ITENS.CD_ITEM = ORDENS.CD_ITEM");
            sb.AppendLine("            AND ORDENS.CD_MATERIAL = itens.CD_MATERIAL");
            // Placing the entry key inside the JOIN condition limits the rows to order items
            // linked to this entry.
            sb.AppendLine("            AND ORDENS.CD_LANCAMENTO_ENTRADA = " + codigoNotaEntrada + "");
            sb.AppendLine("       LEFT JOIN TBL_MATERIAIS_UNIDADE AS MU");
            sb.AppendLine("              ON MU.CD_UNIDADE = ITENS.CD_UNIDADE_CONVERSAO");
            return sb.ToString();
        }

        /// <summary>
        /// Builds an INSERT ... SELECT that writes payable titles from the entry header. Columns
        /// are paired by position, 18 on each side: DT_ENTRADA fills DT_LANCAMENTO, VL_TOTAL fills
        /// VL_TITULO, the fixed 16 fills CD_ORIGEM_DADOS, and the user code fills both CD_USUARIO
        /// and CD_USUARIOAT. Reordering either list alone shifts every later value into the wrong
        /// column.
        /// </summary>
        public void GerarContasAPagarDesconsiderandoXMLImportacao(int codigoLancamento, int codigousuario)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("INSERT INTO dbo.TBL_FINANCEIRO_TITULOS_APAGAR(CD_EMPRESA, CD_FILIAL, CD_FORNECEDOR, CD_HISTORICO,");
            sb.AppendLine(" CD_CARTEIRA, CD_FORMA_PAGAMENTO, CD_ENTRADA_COMPRA, CD_ORIGEM_DADOS,     CD_USUARIO,");
            sb.AppendLine(" CD_USUARIOAT,CD_PORTADOR, DT_EMISSAO, DT_LANCAMENTO, NR_PARCELAS, DS_OBS, NR_DOCUMENTO, VL_TITULO, DS_ESPECIE)");
            sb.AppendLine(RetornaSqlBuscarFinanceiroLancamento(codigoLancamento, codigousuario));
            
            bcd.Query(sb.ToString());
        }

        /// <summary>
        /// The LEFT JOIN keeps the entry when its company and branch have no financial
        /// configuration row; the history code is then null. Each matching configuration row yields
        /// one SELECT row.
        /// </summary>
        public string RetornaSqlBuscarFinanceiroLancamento(int codigoLancamento, int codigoUsuario)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA, TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL, TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR, TBL_FINANCEIRO_CONFIGURACOES.CD_HISTORICO_CP_AUTOMATICO, ");
            sb.AppendLine(" TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_CARTEIRA, TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORMA_PAGAMENTO, TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA, 16, " + codigoUsuario + " ," + codigoUsuario + ", TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_PORTADOR, ");
            sb.AppendLine(" TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO, TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_ENTRADA, TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_PARCELAS, TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_OBS, TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO,");
            sb.AppendLine(" TBL_COMPRAS_NOTAFISCAL_ENTRADA.VL_TOTAL, TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_ESPECIE ");
            sb.AppendLine(" FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA WITH(NOLOCK)");
            sb.AppendLine(" LEFT OUTER JOIN dbo.TBL_FINANCEIRO_CONFIGURACOES ON dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL = dbo.TBL_FINANCEIRO_CONFIGURACOES.CD_FILIAL AND dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA = dbo.TBL_FINANCEIRO_CONFIGURACOES.CD_EMPRESA ");
            sb.AppendLine(" WHERE CD_ENTRADA = " + codigoLancamento + "");
            return sb.ToString();
        }

        /// <summary>
        /// Returns SQL for one item, chosen by entry and CD_ITEM. The inner joins to nature
        /// (TBL_CME), material and company taxes drop the row if any of them is missing. The LEFT
        /// JOIN to RETIDO keeps it, and ISNULL turns absent withheld values into 0. Both
        /// VL_DESCONTO_CABECALHO and VL_DESCONTO_ITENS are read from the item row.
        /// </summary>
        public string RetornarSqlBuscarRegrasCalculoValorBaseImpsotoRetidoNotaEntrada(int codigoNotaEntrada, int posicaoItem)
        {
            return new StringBuilder()
                 .AppendLine("SELECT")
                 .AppendLine("\tITEM.CD_ENTRADA,")
                 .AppendLine("\tITEM.CD_ID,")
                 .AppendLine("\tNATUREZA.X_GERAR_IMPOSTOS_RETIDOS,")
                 .AppendLine("\tNATUREZA.AL_INSS_RETIDO,")
                 .AppendLine("\tNATUREZA.AL_ISS_RETIDO,")
                 .AppendLine("\tNATUREZA.AL_IRRF_RETIDO,")
                 .AppendLine("\tNATUREZA.AL_PIS_RETIDO,")
                 .AppendLine("\tNATUREZA.AL_COFINS_RETIDO,")
                 .AppendLine("\tNATUREZA.AL_CSLL_RETIDO,")
                 .AppendLine("\tITEM.VL_TOTAL,")
                 .AppendLine("\tMATERIAL.X_SERVICO,")
                 .AppendLine("\tITEM.CD_CME,")
                 .AppendLine("\tNATUREZA.NR_FINALIDADE_RETENCAO,")
                 .AppendLine("\tITEM.VL_DESCONTO,")
                 .AppendLine("\tITEM.VL_DESCONTO_ITEM,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_CSLL_RETIDO,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_INSS_RETIDO,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_ISS_RETIDO,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_IRRF_RETIDO,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_PIS_RETIDO,")
                 .AppendLine("\tNATUREZA.DS_REGRA_BASE_CALCULO_COFINS_RETIDO,")
                 .AppendLine("\tISNULL(ITEM.NR_QUANTIDADE, 0) AS NR_QUANTIDADE,")
                 .AppendLine("\tISNULL(CABECALHO.VL_TOTAL, 0) AS VL_TOTAL_CABECALHO,")
                 .AppendLine("\tISNULL(ITEM.VL_TOTAL, 0) AS VL_MATERIAIS,")
                 .AppendLine("\tISNULL(ITEM.AL_ICMS, 0) AS AL_ICMS,")
                 .AppendLine("\tISNULL(ITEM.AL_ICMS_SUBST, 0) AS AL_ICMS_SUBST,")
                 .AppendLine("\tISNULL(ITEM.AL_IPI, 0) AS AL_IPI,")
                 .AppendLine("\tISNULL(IMPOSTO.AL_FUNRURAL, 0) AS AL_FUNRURAL,")
                 .AppendLine("\tISNULL(ITEM.VL_BASE_ICMS, 0) AS VL_BASE_ICMS,")
                 .AppendLine("\tISNULL(ITEM.VL_BASE_ICMS_SUBST, 0) AS VL_BASE_ICMS_SUBST,")
                 .AppendLine("\tISNULL(ITEM.VL_BASE_IPI, 0) AS VL_BASE_IPI,")
                 .AppendLine("\tISNULL(ITEM.VL_ICMS, 0) AS VL_ICMS,")
                 .AppendLine("\tISNULL(ITEM.VL_ICMS_SUBST, 0) AS VL_ICMS_SUBST,")
                 .AppendLine("\tISNULL(ITEM.VL_IPI, 0) AS VL_IPI,")
                 .AppendLine("\tISNULL(ITEM.PR_FCP, 0) AS PR_FCP,")
                 .AppendLine("\tISNULL(ITEM.PR_FCP_ST, 0) AS PR_FCP_ST,")
                 .AppendLine("\tISNULL(ITEM.VL_OUTROS, 0) AS VL_OUTRAS,")
                 .AppendLine("\tISNULL(ITEM.VL_OUTRAS_DESPESAS, 0) AS VL_OUTRAS_DESPESAS,")
                 .AppendLine("\tISNULL(ITEM.VL_FRETENF, 0) AS VL_FRETENF,")
                 .AppendLine("\tISNULL(ITEM.VL_SEGURO, 0) AS VL_SEGURO,")
                 .AppendLine("\tISNULL(ITEM.VL_FCP_ICMS, 0) AS VL_FCP_ICMS,")
                 .AppendLine("\tISNULL(ITEM.VL_FCP_ST, 0) AS VL_FCP_ST,")
                 .AppendLine("\tISNULL(ITEM.VL_BASE_ICMS_ST_GNRE, 0) AS VL_BASE_ICMS_ST_GNRE,")
                 .AppendLine("\tISNULL(ITEM.VL_ICMS_ST_GNRE, 0) AS VL_ICMS_ST_GNRE,")
                 .AppendLine("\tISNULL(RETIDO.VL_IRRF, 0) AS VL_IRRF,")
                 .AppendLine("\tISNULL(ITEM.VL_PIS, 0) AS VL_PIS,")
                 .AppendLine("\tISNULL(RETIDO.VL_PIS, 0) AS VL_PIS_RETIDO,")
                 .AppendLine("\tISNULL(ITEM.VL_COFINS, 0) AS VL_COFINS,")
                 .AppendLine("\tISNULL(RETIDO.VL_ISSQN, 0) AS VL_ISS,")
                 .AppendLine("\tISNULL(RETIDO.VL_INSS, 0) AS VL_INSS,")
                 .AppendLine("\tISNULL(RETIDO.VL_CSLL, 0) AS VL_CSLL,")
                 .AppendLine("\tISNULL(ITEM.VL_DESCONTO, 0) AS VL_DESCONTO_CABECALHO,")
                 .AppendLine("\tISNULL(ITEM.VL_DESCONTO_ITEM, 0) AS VL_DESCONTO_ITENS")
                 .AppendLine("FROM")
                 .AppendLine("\tTBL_COMPRAS_NOTAFISCAL_ENTRADA AS CABECALHO")
                 .AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS AS ITEM ON")
                 .AppendLine("\tCABECALHO.CD_ENTRADA = ITEM.CD_ENTRADA")
                 .AppendLine("INNER JOIN TBL_CME AS NATUREZA ON")
                 .AppendLine("\tITEM.CD_CME = NATUREZA.CD_CME")
                 .AppendLine("INNER JOIN TBL_MATERIAIS AS MATERIAL ON")
                 .AppendLine("\tITEM.CD_MATERIAL = MATERIAL.CD_MATERIAL")
                 .AppendLine("INNER JOIN TBL_IMPOSTOS AS IMPOSTO ON")
                 .AppendLine("\tCABECALHO.CD_EMPRESA = IMPOSTO.CD_EMPRESA")
                 .AppendLine("LEFT JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO AS RETIDO ON")
                 .AppendLine("\tCABECALHO.CD_ENTRADA = RETIDO.CD_ENTRADA")
                 .AppendLine($"WHERE CABECALHO.CD_ENTRADA = {codigoNotaEntrada}")
                 .AppendLine($"AND ITEM.CD_ITEM = {posicaoItem}")
                 .ToString();
        }
    }
}
