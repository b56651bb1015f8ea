/*
 * Builds SQL statements for export-related reads and updates over note, item, entity and
 * production-order tables, and hands each one to the injected IRepositorioBase. Methods that take
 * a TipoNota look up table and column names in four dictionaries keyed by that value, so one query
 * template serves the entry, billing and issued note tables. Arguments are written straight into
 * the SQL text through interpolation or concatenation, so string arguments such as a SET clause or
 * a movement list become part of the statement as given. Reads return a count, a scalar or rows
 * mapped by column alias, and updates return nothing. ObterSQLBlocoUF returns SQL text without
 * running it.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        #region [ Variáveis ]

        /// <summary>
        /// The class's only dependency. Scalars go through BuscarPorQuery&lt;T&gt;, row sets
        /// through BuscarTodosPorQuery&lt;T&gt;, and updates through ExecutarComando.
        /// </summary>
        private readonly IRepositorioBase _repositoriBase;

        /// <summary>
        /// Maps each TipoNota to its header table; for example, Faturamento maps to
        /// TBL_NOTAS_FATURAMENTO. The four maps are indexed together with the same key, so any
        /// TipoNota added later must go into all four, or the indexer throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<TipoNota, string> _tabelasNota = new Dictionary<TipoNota, string>
        {
            { TipoNota.Entrada, "TBL_COMPRAS_NOTAFISCAL_ENTRADA" },
            { TipoNota.Faturamento, "TBL_NOTAS_FATURAMENTO" },
            { TipoNota.Emitida, "TBL_NOTAS_EMITIDAS" }
        };

        /// <summary>
        /// Key column that links a header to its items. Queries also use it to filter by
        /// codigoLancamento; for example, Entrada uses CD_ENTRADA on both
        /// TBL_COMPRAS_NOTAFISCAL_ENTRADA and its item table.
        /// </summary>
        private readonly Dictionary<TipoNota, string> _ColunasLancamento = new Dictionary<TipoNota, string>
        {
            { TipoNota.Entrada, "CD_ENTRADA" },
            { TipoNota.Faturamento, "CD_LANCAMENTO" },
            { TipoNota.Emitida, "CD_NOTA" }
        };

        /// <summary>
        /// Header column holding the counterpart entity, which BuscarCNPJEntidadeNota joins to
        /// TBL_ENTIDADES.CD_ENTIDADE; for example, Faturamento joins through CD_CLIENTE.
        /// </summary>
        private readonly Dictionary<TipoNota, string> _ColunasEntidade = new Dictionary<TipoNota, string>
        {
            { TipoNota.Entrada, "CD_FORNECEDOR" },
            { TipoNota.Faturamento, "CD_CLIENTE" },
            { TipoNota.Emitida, "CD_ENTIDADE" }
        };

        /// <summary>
        /// Item table for each note type, used as the FROM table by
        /// BuscarMovimentacaoNaturezaNascional and BuscarQuantidadeItensNota.
        /// </summary>
        private readonly Dictionary<TipoNota, string> _TabelasItens = new Dictionary<TipoNota, string>
        {
            { TipoNota.Entrada, "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS" },
            { TipoNota.Faturamento, "TBL_NOTAS_FATURAMENTO_ITENS" },
            { TipoNota.Emitida, "TBL_NOTAS_EMITIDAS_ITENS" }
        };

        #endregion

        /// <summary>
        /// The argument is stored without a null check, so a null repository fails only when the
        /// first query is run.
        /// </summary>
        public SiproquinRepositorio(IRepositorioBase repositorioBase)
        {
            _repositoriBase = repositorioBase;
        }

        /// <summary>
        /// Returns one row per produced item of production order codigo. Consumption rows are
        /// folded into TipoConsumido by MAX: consumed materials flagged 0, 1 and 0 give 1, all-zero
        /// flags give 0, and an item with no consumption rows gets NULL from the left joins.
        /// </summary>
        public List<ProdutoProduzido> ObterListaProdutosProduzidos(int codigo)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT ");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA AS Codigo,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL AS CodigoMaterial,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ITEM AS CodigoItem,");
            cmdTexto.AppendLine("TBL_MATERIAIS.X_CONTROLADO AS TipoProduzido,");
            // The cast to INT lets MAX aggregate the flag as a number.
            cmdTexto.AppendLine("MAX(CAST(MATERIALCONSUMO.X_CONTROLADO AS INT)) AS TipoConsumido,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_USUARIO AS CodigoUsuarioCadastrou,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_USUARIOAT AS CodigoUsuarioAtualizo,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DT_CADASTRO AS DataCadastro,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DT_ATUALIZACAO AS DataAtualizacao,");
            cmdTexto.AppendLine("TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_TRANSFORMACAO as Transformacao");
            cmdTexto.AppendLine(" FROM TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
            cmdTexto.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // The LEFT JOIN keeps produced items that have no consumption. Matching on both
            // CD_ENTRADA and CD_ITEM_PRODUZIDO ties each consumption to its own produced item
            // rather than to the whole order.
            cmdTexto.AppendLine("LEFT JOIN TBL_ORDEM_PRODUCAO_CONSUMO ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA AND");
            cmdTexto.AppendLine("                                        TBL_ORDEM_PRODUCAO_CONSUMO.CD_ITEM_PRODUZIDO = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ITEM");
            cmdTexto.AppendLine("LEFT JOIN TBL_MATERIAIS as MATERIALCONSUMO ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL = MATERIALCONSUMO.CD_MATERIAL");
            cmdTexto.AppendLine($"WHERE TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = {codigo}");
            // Every non-aggregated column is grouped, so each produced item yields exactly one row
            // however many consumption rows it has.
            cmdTexto.AppendLine("GROUP BY TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ITEM,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL,");
            cmdTexto.AppendLine(" TBL_MATERIAIS.X_CONTROLADO,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_USUARIO,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_USUARIOAT,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DT_CADASTRO,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DT_ATUALIZACAO,");
            cmdTexto.AppendLine(" TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_TRANSFORMACAO");

            // Rows are mapped onto ProdutoProduzido by the column aliases above. ToList
            // materializes the result before it is returned.
            var produtos = _repositoriBase.BuscarTodosPorQuery<ProdutoProduzido>(cmdTexto.ToString());

            return produtos.ToList();
        }

        /// <summary>
        /// coluna is inserted as the entire SET clause, so the caller must pass assignment text
        /// that is valid for this table. Every produced row of the order that has this material is
        /// updated, so two items of the same material in one order both change.
        /// </summary>
        public void AlterarTipoOrdemProducao(string coluna, int codigo, int codigoMaterial)
        {
            _repositoriBase.ExecutarComando($"UPDATE TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO SET {coluna} WHERE CD_ENTRADA = {codigo} AND CD_MATERIAL = {codigoMaterial}");
        }

        /// <summary>
        /// Counts delivery addresses registered for the entity; an entity with none yields 0.
        /// </summary>
        public int BuscarQuantidadeEnderecosEntrega(int codigoEntidade)
        {
            return _repositoriBase.BuscarPorQuery<int>($"SELECT COUNT(CD_ENTIDADE) FROM DBO.TBL_ENTIDADES_ENDERECO_ENTREGA WHERE CD_ENTIDADE = {codigoEntidade}");
        }

        /// <summary>
        /// Yields 1 when the note entity's CNPJ equals the CNPJ of the entity linked to the note's
        /// filial, and 2 when it equals the CNPJ of an import-declaration acquirer on the note.
        /// Otherwise it yields 0. The WHEN branches are tested in order, so 1 wins when both match.
        /// A subquery that returns NULL never matches and falls through to the next branch. The
        /// parameters come in Empresa-then-Filial order, unlike most methods here.
        /// </summary>
        public int BuscarCNPJArmazenamento(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT");
            cmdTexto.AppendLine("CASE NR_CPFCNPJ_SEM_FORMATO");
            // This subquery filters on the note's CD_FILIAL only, not on CD_EMPRESA.
            cmdTexto.AppendLine("     WHEN (SELECT TOP 1 NR_CPFCNPJ_SEM_FORMATO AS ENTIDADE FROM TBL_ENTIDADES");
            cmdTexto.AppendLine("           INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            cmdTexto.AppendLine("           WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL) THEN 1 ");
            cmdTexto.AppendLine("     WHEN (SELECT TOP 1 NR_CPFCNPJ_SEM_FORMATO FROM TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO");
            cmdTexto.AppendLine("           INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_ADQUIRENTE_ENCOMENDANTE");
            cmdTexto.AppendLine("           WHERE CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA) THEN 2");
            cmdTexto.AppendLine("     ELSE 0 END AS COMPARACAO");
            // ENTIDADES is the note's own counterpart entity, joined via CD_ENTIDADE. The
            // unqualified NR_CPFCNPJ_SEM_FORMATO after CASE resolves to it.
            cmdTexto.AppendLine("FROM TBL_ENTIDADES ENTIDADES");
            cmdTexto.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS.CD_ENTIDADE = ENTIDADES.CD_ENTIDADE");
            cmdTexto.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {codigoFilial}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {codigoEmpresa}");

            return _repositoriBase.BuscarPorQuery<int>(cmdTexto.ToString());
        }

        /// <summary>
        /// Counts the note's items whose NR_MOVIMENTACAO is outside the given list. For tipo
        /// Entrada, the query reads TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS joined to
        /// TBL_COMPRAS_NOTAFISCAL_ENTRADA on CD_ENTRADA.
        /// </summary>
        public int BuscarMovimentacaoNaturezaNascional(int codigoLancamento, int codigoFilial, int codigoEmpresa, string movimentacao, TipoNota tipo)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT COUNT(*) FROM " + _TabelasItens[tipo]);
            cmdTexto.AppendLine("INNER JOIN " + _tabelasNota[tipo] + " ON " + _TabelasItens[tipo] + "." + _ColunasLancamento[tipo] + " = " + _tabelasNota[tipo] + "." + _ColunasLancamento[tipo]);
            // The inner join to TBL_CME drops items whose CD_CME has no matching row, so those
            // items never reach the count.
            cmdTexto.AppendLine("INNER JOIN TBL_CME ON " + _TabelasItens[tipo] + ".CD_CME = TBL_CME.CD_CME");
            cmdTexto.AppendLine($"WHERE {_TabelasItens[tipo]}.{_ColunasLancamento[tipo]} = {codigoLancamento}");
            cmdTexto.AppendLine($"AND {_tabelasNota[tipo]}.CD_FILIAL = {codigoFilial}");
            cmdTexto.AppendLine($"AND {_tabelasNota[tipo]}.CD_EMPRESA = {codigoEmpresa}");
            // movimentacao is pasted between the parentheses, so it must be a non-empty
            // comma-separated list of SQL values such as "1,2". An empty string produces "NOT IN
            // ()", which the database rejects.
            cmdTexto.AppendLine("AND NR_MOVIMENTACAO NOT IN (" + movimentacao + ")");

            return _repositoriBase.BuscarPorQuery<int>(cmdTexto.ToString());
        }

        /// <summary>
        /// Returns the unformatted CPF/CNPJ of the entity registered for this filial and empresa
        /// pair.
        /// </summary>
        public string BuscarCNPJEntidadeFilial(int codigoFilial, int codigoEmpresa)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT NR_CPFCNPJ_SEM_FORMATO FROM TBL_ENTIDADES ");
            cmdTexto.AppendLine("JOIN TBL_EMPRESAS_FILIAIS ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE ");
            cmdTexto.AppendLine($"WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial} ");
            cmdTexto.AppendLine($"AND TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {codigoEmpresa} ");

            return _repositoriBase.BuscarPorQuery<string>(cmdTexto.ToString());
        }

        /// <summary>
        /// Returns the CPF/CNPJ of the note's counterpart entity, joined through the
        /// _ColunasEntidade column for the type. The unqualified key and CD_EMPRESA columns work
        /// only while TBL_ENTIDADES has no columns with those names.
        /// </summary>
        public string BuscarCNPJEntidadeNota(int codigoLancamento, int codigoFilial, int codigoEmpresa, TipoNota tipo)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT NR_CPFCNPJ_SEM_FORMATO FROM " + _tabelasNota[tipo] + " ");
            cmdTexto.AppendLine("JOIN TBL_ENTIDADES ON " + _tabelasNota[tipo] + "." + _ColunasEntidade[tipo] + " = TBL_ENTIDADES.CD_ENTIDADE ");
            cmdTexto.AppendLine($"WHERE {_ColunasLancamento[tipo]} = {codigoLancamento} ");
            cmdTexto.AppendLine($"AND {_tabelasNota[tipo]}.CD_FILIAL = {codigoFilial} ");
            cmdTexto.AppendLine($"AND CD_EMPRESA = {codigoEmpresa} ");

            return _repositoriBase.BuscarPorQuery<string>(cmdTexto.ToString());
        }

        /// <summary>
        /// Same pattern as BuscarCNPJEntidadeNota, but for all three types the join uses the
        /// header's CD_TRANSPORTADOR. A note with no transporter therefore produces no joined row.
        /// </summary>
        public string BuscarCNPJTransportador(int codigoLancamento, int codigoFilial, int codigoEmpresa, TipoNota tipo)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT NR_CPFCNPJ_SEM_FORMATO FROM " + _tabelasNota[tipo]);
            cmdTexto.AppendLine("JOIN TBL_ENTIDADES ON " + _tabelasNota[tipo] + ".CD_TRANSPORTADOR = TBL_ENTIDADES.CD_ENTIDADE");
            cmdTexto.AppendLine($"WHERE {_ColunasLancamento[tipo]} = {codigoLancamento}");
            cmdTexto.AppendLine($"AND {_tabelasNota[tipo]}.CD_FILIAL = {codigoFilial}");
            cmdTexto.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");

            return _repositoriBase.BuscarPorQuery<string>(cmdTexto.ToString());
        }

        /// <summary>
        /// Counts rows for this entity whose city belongs to a state with DS_UF 'EX'. The inner
        /// joins leave out entities with no city or state, so these also count 0.
        /// </summary>
        public int BuscarEntidadeEstrangeira(int codigoEntidade)
        {
            StringBuilder cmdTexto = new StringBuilder();
            cmdTexto.AppendLine("SELECT COUNT(*) FROM TBL_ENTIDADES");
            cmdTexto.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE");
            cmdTexto.AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_CIDADES.CD_ESTADO = TBL_ENDERECO_ESTADOS.CD_ESTADO");
            cmdTexto.AppendLine("WHERE TBL_ENDERECO_ESTADOS.DS_UF = 'EX'");
            cmdTexto.AppendLine($"AND TBL_ENTIDADES.CD_ENTIDADE = {codigoEntidade}");

            return _repositoriBase.BuscarPorQuery<int>(cmdTexto.ToString());
        }

        /// <summary>
        /// Reads CD_OPERACAO from the document type of an issued note; only TBL_NOTAS_EMITIDAS is
        /// consulted, whatever the note kind. The 267 passed to StringBuilder is only an initial
        /// capacity, and the buffer grows as needed.
        /// </summary>
        public int BuscarTipoOperacao(int codigoLancamento, int codigoFilial, int codigoEmpresa)
        {
            StringBuilder cmdTexto = new StringBuilder(267);

            cmdTexto.AppendLine("SELECT CD_OPERACAO FROM TBL_NOTAS_EMITIDAS");
            cmdTexto.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS ON TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO = TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO");
            cmdTexto.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {codigoFilial}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {codigoEmpresa}");

            return _repositoriBase.BuscarPorQuery<int>(cmdTexto.ToString());
        }

        /// <summary>
        /// The declaration table is joined on CD_NOTA alone, so each item row pairs with every
        /// declaration row of the same note. For example, 3 items and 2 declarations give a count
        /// of 6, not 2.
        /// </summary>
        public int BuscarQuantidadeDeclaracaoImportacao(int codigoLancamento, int codigoFilial, int codigoEmpresa)
        {
            StringBuilder cmdTexto = new StringBuilder(467);

            cmdTexto.AppendLine("SELECT COUNT(TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_NOTA) FROM TBL_NOTAS_EMITIDAS_ITENS");
            cmdTexto.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            cmdTexto.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_NOTA");
            cmdTexto.AppendLine($"WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = {codigoLancamento}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {codigoFilial}");
            cmdTexto.AppendLine($"AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {codigoEmpresa}");

            return _repositoriBase.BuscarPorQuery<int>(cmdTexto.ToString());
        }

        /// <summary>
        /// responsavel is written as a bare number. ItemEnderecoEntrega is concatenated as raw SQL,
        /// so it must already be a valid literal, such as a number or NULL. The parameters come in
        /// Empresa-then-Filial order.
        /// </summary>
        public void AlterarDadosArmazenamentoInternacional(int responsavel, int codigoLancamento, int codigoEmpresa, int codigoFilial, string ItemEnderecoEntrega)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine($"UPDATE TBL_NOTAS_EMITIDAS SET NR_ARMAZENAMENTO_SIPROQUIM = {responsavel},");
            cmdTexto.AppendLine("CD_ENDERECO_ARMAZENAMENTO_INTERNACIONAL_SIPROQUIN = " + ItemEnderecoEntrega + " ");
            cmdTexto.AppendLine($"WHERE CD_NOTA = {codigoLancamento} AND CD_FILIAL = {codigoFilial} AND CD_EMPRESA = {codigoEmpresa}");

            _repositoriBase.ExecutarComando(cmdTexto.ToString());
        }

        /// <summary>
        /// For example, Emitida produces "SELECT COUNT(*) FROM TBL_NOTAS_EMITIDAS_ITENS WHERE
        /// CD_NOTA = n"; a note with no items yields 0.
        /// </summary>
        public int BuscarQuantidadeItensNota(int codigoLancamento, TipoNota tipo)
        {
            return _repositoriBase.BuscarPorQuery<int>($"SELECT COUNT(*) FROM {_TabelasItens[tipo]} WHERE {_ColunasLancamento[tipo]} = {codigoLancamento}");
        }

        public void AlterarDadosTransportadorInternacional(int tipo, int codigoLancamento, int codigoEmpresa, int codigoFilial, TipoNota tipoNota)
        {
            // tipo is wrapped in quotes, so the value 3 is sent as the string literal '3'. The
            // target table and key column follow tipoNota.
            _repositoriBase.ExecutarComando($"UPDATE {_tabelasNota[tipoNota]} SET NR_TRANSPORTE_SIPROQUIM = '{tipo}' WHERE {_ColunasLancamento[tipoNota]} = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }

        /// <summary>
        /// Builds SQL text for two SELECTs joined by UNION ALL: finished production-order output,
        /// then fractioning entries. Both select the same columns in the same order with the same
        /// aliases, which UNION ALL requires to line up the rows. Duplicate rows are kept.
        /// </summary>
        private string ObterSQLBlocoUF(ParametrosExportacao parametros)
        {
            StringBuilder cmdTexto = new StringBuilder();

            cmdTexto.AppendLine("SELECT ");
            // ISNULL turns a missing NCM into an empty string, so the mapped value is never NULL.
            cmdTexto.AppendLine("	ISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm	,");
            // Concentration is the whole-number concentration as text when the material has no
            // technical-sheet row, and a single space otherwise.
            cmdTexto.AppendLine("	CASE");
            cmdTexto.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            cmdTexto.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            cmdTexto.AppendLine("	    ELSE");
            cmdTexto.AppendLine("	        ' '");
            cmdTexto.AppendLine("	END AS Concentracao,");
            cmdTexto.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            cmdTexto.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS Quantidade,");
            // Maps the SIPROQUIM unit code 1 to 'L' and 2 to 'K'; any other code, including NULL,
            // becomes an empty string.
            cmdTexto.AppendLine("    CASE");
            cmdTexto.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            cmdTexto.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            cmdTexto.AppendLine("    	ELSE ''");
            cmdTexto.AppendLine("    END AS UnidadeMedida,");
            cmdTexto.AppendLine("	TBL_ORDEM_PRODUCAO.DS_OBS AS DescricaoProducao,");
            cmdTexto.AppendLine("	TBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataProducao");
            cmdTexto.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            cmdTexto.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
            cmdTexto.AppendLine("	ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            cmdTexto.AppendLine("JOIN TBL_MATERIAIS");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL");
            cmdTexto.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            cmdTexto.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            cmdTexto.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            // Company, filial and status limit this branch. The remaining conditions keep only
            // controlled materials that have a technical sheet, are flagged as production output
            // and have classification selection 1.
            cmdTexto.AppendLine($"WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            cmdTexto.AppendLine($"      AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            cmdTexto.AppendLine($"      AND TBL_ORDEM_PRODUCAO.CD_STATUS = {2}");
            cmdTexto.AppendLine("      AND TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NOT NULL");
            cmdTexto.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");
            cmdTexto.AppendLine("      AND TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_PRODUCAO = 1");
            cmdTexto.AppendLine($"      AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = {1}");
            // The date condition comes from FiltroDataBlocosSiproquim, applied to the same column
            // that this branch reports as DataProducao.
            cmdTexto.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));

            cmdTexto.AppendLine("");
            // UNION ALL appends the fractioning rows below the production rows without removing
            // duplicates.
            cmdTexto.AppendLine("UNION ALL");
            cmdTexto.AppendLine("");

            cmdTexto.AppendLine("SELECT ");
            // The NCM column here holds 'PR' followed by the material's TPN code. A material with
            // no TPN row gets just 'PR', because ISNULL supplies an empty string.
            cmdTexto.AppendLine("	CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '')) AS Ncm,");
            // This branch always reports the concentration. Casting to INTEGER drops the
            // fractional part, so 12.7 becomes "12".
            cmdTexto.AppendLine("	CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR) AS Concentracao,");
            cmdTexto.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            // Quantity comes from the fractioning entry row, so a fractioning with several entries
            // yields one row for each entry.
            cmdTexto.AppendLine("	TBL_FRACIONAMENTO_PRODUCAO_ENTRADA.NR_QUANTIDADE AS Quantidade,");
            cmdTexto.AppendLine("    CASE");
            cmdTexto.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            cmdTexto.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            cmdTexto.AppendLine("    	ELSE ''");
            cmdTexto.AppendLine("    END AS UnidadeMedida,");
            cmdTexto.AppendLine("	TBL_FRACIONAMENTO_PRODUCAO.DS_OBS AS DescricaoProducao,");
            cmdTexto.AppendLine("	TBL_FRACIONAMENTO_PRODUCAO.DT_ATUALIZACAO AS DataProducao");
            cmdTexto.AppendLine("FROM TBL_FRACIONAMENTO_PRODUCAO");
            cmdTexto.AppendLine("JOIN TBL_FRACIONAMENTO_PRODUCAO_ENTRADA");
            cmdTexto.AppendLine("	ON TBL_FRACIONAMENTO_PRODUCAO_ENTRADA.CD_FRACIONAMENTO = TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO");
            cmdTexto.AppendLine("JOIN TBL_MATERIAIS");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_FRACIONAMENTO_PRODUCAO_ENTRADA.CD_MATERIAL");
            cmdTexto.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            cmdTexto.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            cmdTexto.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            cmdTexto.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            // Unlike the first branch, this branch does not require a technical sheet or a
            // production flag; it filters only by company, filial, status, the controlled flag,
            // classification and date.
            cmdTexto.AppendLine($"WHERE TBL_FRACIONAMENTO_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            cmdTexto.AppendLine($"      AND TBL_FRACIONAMENTO_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            cmdTexto.AppendLine($"      AND TBL_FRACIONAMENTO_PRODUCAO.CD_STATUS = {2}");
            cmdTexto.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");
            cmdTexto.AppendLine($"      AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = {1}");
            // The date filter runs on DT_ATUALIZACAO, the same column returned as DataProducao for
            // fractioning rows.
            cmdTexto.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_FRACIONAMENTO_PRODUCAO.DT_ATUALIZACAO", parametros.DataInicio));

            return cmdTexto.ToString();
        }
    }
}
