/*
 * Builds SQL text for firearm-registration screens and runs lookups and updates through the
 * inherited bcd object, scoped to the company and branch given to the constructor. The main path
 * is BuscarNumeroSerie, which wraps ObterSqlNumeroSerie. That method joins eight private SELECT
 * fragments with UNION ALL into a pool of serial numbers for one material, then removes serials
 * that later movements or existing registrations have used. Other public ObterSql methods only
 * return text for callers to run. The image methods convert a picture with
 * UtilitarioImagem.ConverterImagemWmf and write the bytes into one column of
 * TBL_REGISTRO_ARMAMENTO.
 */
namespace Mivorio.Empresarial.Repositorio.Armamento
{
    using Dapper;
    using nMivorio.Utils;
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Utilitarios;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Every query and command here goes through bcd, which comes from RepositorioBasico and is
    /// built from the IRepositorioBase passed to the constructor.
    /// </summary>
    public class BuscarDadosRegistroArmamento : RepositorioBasico
    {
        #region Propriedades

        /// <summary>
        /// Branch code, written as a literal into each stock fragment and into three of the four
        /// exclusion filters, so all serial queries from one instance cover a single branch.
        /// </summary>
        private readonly int _codigoFilial;

        /// <summary>
        /// Company code, used in the WHERE of each stock fragment. The exclusion filters in
        /// ObterSqlNumeroSerie do not check it.
        /// </summary>
        private readonly int _codigoEmpresa;

        #endregion

        #region Construtores

        public BuscarDadosRegistroArmamento(IRepositorioBase repositorioBase, int codigoFilial, int codigoEmpresa)
            : base(repositorioBase)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        #endregion

        #region Métodos

        public object BuscarNumeroSerie(int codigoMaterial, string numeroSerie, int codigoCliente)
        {
            // Wraps the whole availability query and checks whether the given serial is in it.
            // Single quotes are doubled so the value stays one SQL string literal: O'B-12 becomes
            // 'O''B-12'. A null serial interpolates as nothing and becomes DS_NR_SERIE = ''.
            return bcd.BuscarPorQuery($"SELECT TOP 1 DS_NR_SERIE FROM ({ObterSqlNumeroSerie(codigoMaterial, codigoCliente)}) AS CONSULTA WHERE DS_NR_SERIE = '{numeroSerie?.Replace("'", "''")}'");
        }

        public int BuscarControleArmamento(int codigoMaterial)
        {
            // The material code is an int written directly into the text. The result is read as an
            // int.
            return bcd.BuscarPorQuery<int>($"SELECT CD_CONTROLE_ARMAMENTO FROM TBL_MATERIAIS WHERE CD_MATERIAL = {codigoMaterial}");
        }

        public int BuscarTipoUsoArmamento(int codigoProduto)
        {
            // Looks the value up by CD_PRODUTO in TBL_ARMAMENTO, not by material code.
            return bcd.BuscarPorQuery<int>($"SELECT CD_TIPO_USO FROM TBL_ARMAMENTO WHERE CD_PRODUTO = {codigoProduto}");
        }

        /// <summary>
        /// Returns text only; BuscarNumeroSerie runs it. The outer query is a derived table T over
        /// all stock sources, filtered by four NOT EXISTS clauses. codigoCliente is used only in
        /// the billing exclusion.
        /// </summary>
        public string ObterSqlNumeroSerie(int codigoMaterial, int codigoCliente)
        {
            var sql = new StringBuilder();
            // Opens the derived table that is closed with the alias T and the WHERE keyword after
            // the last fragment.
            sql.AppendLine("SELECT * FROM (");
            // Each fragment ends with a newline, so each UNION ALL lands on its own line. UNION
            // ALL matches columns by position, and the result takes its column names from this
            // first branch. That is why the serial column is DS_NR_SERIE for every row and can be
            // referenced as T.DS_NR_SERIE below.
            sql.Append(ObterSqlNotaFiscalEntrada(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlNotasEmitidas(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlNotasEmitidasSaidas(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlNotasFaturamento(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlRequisicoes(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlOrdemProducao(codigoMaterial));
            sql.AppendLine("UNION ALL");
            sql.Append(ObterSqlProdutosProduzidos(codigoMaterial));
            sql.AppendLine("UNION ALL");
            // This branch selects NR_SERIE and constant company and branch values; its position in
            // the union makes it appear as DS_NR_SERIE.
            sql.Append(ObterSqlArmamentoNumeroSerie(codigoMaterial));
            sql.AppendLine(") AS T WHERE");

            // Drops any serial with a status 2 row in the emitted-exits view for this material and
            // branch, whichever company or client it belongs to.
            sql.AppendLine($"    NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS_SAIDAS WHERE DS_NR_SERIE=T.DS_NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {codigoMaterial}) AND (CD_FILIAL = {_codigoFilial}))");
            // Drops serials billed with status 2 to a different client. Serials billed to
            // codigoCliente itself stay available: with client 7, a serial billed to client 7
            // remains and one billed to client 9 is removed.
            sql.AppendLine($"AND NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_FATURAMENTO WHERE DS_NR_SERIE=T.DS_NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {codigoMaterial}) AND (CD_FILIAL = {_codigoFilial}) AND CD_CLIENTE <> {codigoCliente})");
            // Drops serials that appear with status 2 in the production-order view for this
            // material and branch.
            sql.AppendLine($"AND NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO WHERE DS_NR_SERIE=T.DS_NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {codigoMaterial}) AND (CD_FILIAL = {_codigoFilial}))");
            // Drops serials already registered for this material for any client, so a serial can
            // be registered only once per material.
            sql.AppendLine($"AND NOT EXISTS (SELECT NR_SERIE FROM DBO.TBL_REGISTRO_ARMAMENTO WHERE NR_SERIE=T.DS_NR_SERIE AND (CD_MATERIAL = {codigoMaterial}))");

            return sql.ToString();
        }

        /// <summary>
        /// Each stock fragment returns the same six columns in this order: source key, company,
        /// branch, a TIPO label naming the source, material and serial. It filters on material,
        /// this instance's branch and company, and status 2. Changing the column count or order in
        /// one fragment breaks the UNION ALL.
        /// </summary>
        private string ObterSqlNotaFiscalEntrada(int codigoMaterial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_ENTRADA,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'NFE' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTA_FISCAL_ENTRADA ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        private string ObterSqlNotasEmitidas(int codigoMaterial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_NOTA,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'NFOE' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        private string ObterSqlNotasEmitidasSaidas(int codigoMaterial)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_NOTA,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'NFOS' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS_SAIDAS ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        private string ObterSqlNotasFaturamento(int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_LANCAMENTO,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'NFV' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_FATURAMENTO ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        private string ObterSqlRequisicoes(int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_REQUISICAO,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'RQ' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_REQUISICAO ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial}");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        private string ObterSqlOrdemProducao(int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_ENTRADA,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'OPS' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        /// <summary>
        /// This source has no company, branch or status columns in its query. It selects the
        /// instance values as constants and filters only on material, so every cadastred serial of
        /// the material joins the pool.
        /// </summary>
        private string ObterSqlArmamentoNumeroSerie(int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ");
            sql.AppendLine("\tCD_CODIGO,");
            sql.AppendLine($"\t{_codigoEmpresa} AS CD_EMPRESA,");
            sql.AppendLine($"\t{_codigoFilial} AS CD_FILIAL,");
            sql.AppendLine("\t'ARMAMENTO' AS TIPO,");
            sql.AppendLine("\tCD_MATERIAL,");
            sql.AppendLine("\tNR_SERIE");
            sql.AppendLine("FROM TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS");
            sql.AppendLine($"WHERE CD_MATERIAL = {codigoMaterial}");

            return sql.ToString();
        }

        /// <summary>
        /// Reads the produced-products view and is placed after the production-order fragment in
        /// the union.
        /// </summary>
        private string ObterSqlProdutosProduzidos(int codigoMaterial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT");
            sql.AppendLine("   CD_ENTRADA,");
            sql.AppendLine("   CD_EMPRESA,");
            sql.AppendLine("   CD_FILIAL,");
            sql.AppendLine("   'OPE' AS TIPO,");
            sql.AppendLine("   CD_MATERIAL,");
            sql.AppendLine("   DS_NR_SERIE ");
            sql.AppendLine("FROM");
            sql.AppendLine("   DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"   CD_MATERIAL = {codigoMaterial} ");
            sql.AppendLine($"   AND CD_FILIAL = {_codigoFilial} ");
            sql.AppendLine($"   AND CD_EMPRESA = {_codigoEmpresa} ");
            sql.AppendLine("   AND ");
            sql.AppendLine("   (");
            sql.AppendLine("      CD_STATUS = 2");
            sql.AppendLine("   )");
            return sql.ToString();
        }

        /// <summary>
        /// Returns text only. CD_CLIENTE is unqualified, so it must resolve to a single column
        /// across the two joined tables.
        /// </summary>
        public string ObterSqlRegistroArmamento(int codigoCliente)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("    CD_CODIGO,");
            sql.AppendLine("    DS_MATERIAL,");
            sql.AppendLine("    NR_SERIE,");
            sql.AppendLine("    DT_VALIDADE_REGISTRO,");
            sql.AppendLine("    DT_BAIXA_ARMAMENTO,");
            sql.AppendLine("    CD_NOTA");
            sql.AppendLine("FROM TBL_REGISTRO_ARMAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_REGISTRO_ARMAMENTO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // The client code is an int literal; every registration row of that client is listed,
            // with the material description from the join.
            sql.AppendLine($"WHERE CD_CLIENTE = {codigoCliente}");
            return sql.ToString();
        }

        /// <summary>
        /// The text has no WHERE clause and lists every emitted note joined to its entity and city.
        /// Inner joins leave out notes whose entity or city has no match.
        /// </summary>
        public string ObterSqlConsultaOutrasNotas()
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("\tCD_NOTA,");
            sql.AppendLine("\tTBL_NOTAS_EMITIDAS.CD_FILIAL,");
            sql.AppendLine("\tNR_DOCUMENTO,");
            sql.AppendLine("\tCD_SERIE_NF,");
            sql.AppendLine("\tCD_STATUS,");
            sql.AppendLine("\tDT_EMISSAO,");
            sql.AppendLine("\tDS_ENTIDADE,");
            sql.AppendLine("\tDS_FANTASIA,");
            sql.AppendLine("\tNR_CPFCNPJ,");
            sql.AppendLine("\tDS_CIDADE,");
            sql.AppendLine("\tDS_UF,");
            sql.AppendLine("\tVL_TOTAL");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_NOTAS_EMITIDAS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE");
            return sql.ToString();
        }

        public string ObterSqlGrid(int codigoCliente)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("\tCD_CODIGO,");
            // Builds the product label as code and description, for example material 15 with
            // description Pistola gives 15 - Pistola.
            sql.AppendLine("\tCONCAT(TBL_MATERIAIS.CD_MATERIAL, ' - ', DS_MATERIAL) AS DS_PRODUTO,");
            sql.AppendLine("\tDS_REGISTRO,");
            sql.AppendLine("\tDT_VALIDADE_REGISTRO,");
            sql.AppendLine("\tDT_BAIXA_ARMAMENTO,");
            sql.AppendLine("\tCD_NOTA");
            sql.AppendLine("FROM TBL_REGISTRO_ARMAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_REGISTRO_ARMAMENTO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine($"WHERE CD_CLIENTE = {codigoCliente}");
            return sql.ToString();
        }

        /// <summary>
        /// Same join and client filter as the grid query, but returns the serial and registration
        /// text instead of the combined product label and the note columns.
        /// </summary>
        public string ObterSqlArmamentoNotaItens(int codigoCliente)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("\tCD_CODIGO,");
            sql.AppendLine("\tDS_MATERIAL,");
            sql.AppendLine("\tNR_SERIE,");
            sql.AppendLine("\tDS_REGISTRO,");
            sql.AppendLine("\tDT_VALIDADE_REGISTRO");
            sql.AppendLine("FROM TBL_REGISTRO_ARMAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_REGISTRO_ARMAMENTO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine($"WHERE CD_CLIENTE = {codigoCliente}");
            return sql.ToString();
        }

        /// <summary>
        /// Runs three separate UPDATE commands in this order, one per image column. If a later one
        /// fails, the earlier columns stay written.
        /// </summary>
        public void GravarImagens(string caminhoImgRegistro, string caminhoImgDocIdentificacao, string caminhoImgDocIdentificacaoSecundario, int codigoLancamento)
        {
            AlterarRegistroArmamentoImagem(caminhoImgRegistro, codigoLancamento, "IM_COPIA_REGISTRO");
            AlterarRegistroArmamentoImagem(caminhoImgDocIdentificacao, codigoLancamento, "IM_COPIA_DOCUMENTO_IDENTIFICACAO");
            AlterarRegistroArmamentoImagem(caminhoImgDocIdentificacaoSecundario, codigoLancamento, "IM_COPIA_DOCUMENTO_IDENTIFICACAO_SECUNDARIO");
        }

        private void AlterarRegistroArmamentoImagem(string caminho, int codigoLancamento, string coluna)
        {
            // Only an exact empty path writes null and clears the column. Any other value is read
            // from disk and converted.
            var imagem = caminho != "" ? RedimensionarImagem(caminho).ToArray() : null;
            // The column name is pasted into the text, so it must be a real column of
            // TBL_REGISTRO_ARMAMENTO. nameof(imagem) keeps the parameter name equal to the
            // anonymous object's property name, which is how Dapper binds the bytes.
            var sql = $"UPDATE TBL_REGISTRO_ARMAMENTO SET {coluna} = @{nameof(imagem)} WHERE CD_CODIGO = {codigoLancamento}";
            bcd.ExecutarComandoDireto(new CommandDefinition(sql, new { imagem }));
        }

        public void GravarImagens(Image image, int codigoLancamento, string coluna)
        { 
            // The cast requires the image to be a Bitmap; any other Image subtype throws
            // InvalidCastException.
            var imagem = UtilitarioImagem.ConverterImagemWmf((Bitmap)image).ToArray();
            var sql = $"UPDATE TBL_REGISTRO_ARMAMENTO SET {coluna} = @{nameof(imagem)} WHERE CD_CODIGO = {codigoLancamento}";
            bcd.ExecutarComandoDireto(new CommandDefinition(sql, new { imagem }));
        }

        /// <summary>
        /// Loads the file with Image.FromFile and converts it with ConverterImagemWmf; no resizing
        /// step appears here. A file that does not load as a Bitmap fails at the cast.
        /// </summary>
        private MemoryStream RedimensionarImagem(string caminho)
        {
            return UtilitarioImagem.ConverterImagemWmf((Bitmap)Image.FromFile(caminho));
        }

        #endregion
    }
}
