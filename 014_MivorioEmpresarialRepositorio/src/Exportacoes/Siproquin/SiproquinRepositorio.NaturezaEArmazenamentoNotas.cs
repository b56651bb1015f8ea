/*
 * Builds SQL text for the Siproquin export over three kinds of notes: issued notes
 * (TBL_NOTAS_EMITIDAS), billing notes (TBL_NOTAS_FATURAMENTO) and purchase entry notes
 * (TBL_COMPRAS_NOTAFISCAL_ENTRADA). For each kind there is a read of the TBL_CME row attached to
 * the note's item 1 and an update that writes the storage address and responsible code onto the
 * note header. Both run through _repositoriBase. Two private helpers return SQL strings without
 * running them: an item listing for issued notes and a whole-month date range. Every value is
 * written straight into the SQL text rather than passed as a parameter.
 */
using Mivorio.Empresarial.DBO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Lists the items of the given issued notes, limited to materials with X_CONTROLADO = 1.
        /// The codes are joined with ", ", so { 10, 12 } gives IN (10, 12). An empty sequence gives
        /// IN (), so callers need at least one code.
        /// </summary>
        private string ObterSQLItensNotaFiscalNFOutrasNotasEntrada(IEnumerable<int> codigosNotas)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("	ISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm	,");
            sql.AppendLine("");
            // Concentration is taken from TBL_MATERIAIS only when the material has no
            // technical-sheet row. The cast to INTEGER drops the fraction, so 37.8 becomes the
            // text '37'. Materials that have a sheet row get a single space instead. Because the
            // sheet join is a LEFT JOIN, a material with several sheet rows repeats the item once
            // per row.
            sql.AppendLine("	CASE");
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS Quantidade,");
            // Unit code 1 maps to 'L' and 2 to 'K'. Any other code, including NULL, maps to an
            // empty string.
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("    	ELSE ''");
            sql.AppendLine("    END AS UnidadeMedida");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // This is an inner join, so items whose material unit has no TBL_MATERIAIS_UNIDADE row
            // are left out of the result.
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA IN (" + String.Join(", ", codigosNotas) + ")");
            sql.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");

            return sql.ToString();
        }

        /// <summary>
        /// Returns a range clause covering the whole calendar month of the given date. For
        /// 2024-02-15 it gives from '2024-02-01T00:00:00' up to, but excluding, '2024-03-01T00:00:00',
        /// so rows at any time on the last day fall inside the range.
        /// </summary>
        private string FiltroDataBlocosSiproquim(string nomeCampo, DateTime data)
        {
            var dataInicio = new DateTime(data.Year, data.Month, 1);
            var dataFim = dataInicio.AddMonths(1);
            // The "s" format writes the date as yyyy-MM-ddTHH:mm:ss whatever the current culture,
            // so the literal is the same on any machine. nomeCampo goes into the text exactly as
            // given.
            return $"({nomeCampo} >= '{dataInicio:s}' AND {nomeCampo} < '{dataFim:s}')";
        }

        /// <summary>
        /// Reads the Cme of item 1 of an issued note found by CD_NOTA. The item must also match a
        /// material row and a TBL_CME row. A note without an item numbered 1 yields no row.
        /// </summary>
        public Cme ObterNaturezaNfOutraNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine(new GeradorSql().GerarCamposControles<Cme>());
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_CME");
            sql.AppendLine("	ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM = 1");

            return _repositoriBase.BuscarPorQuery<Cme>(sql.ToString());
        }

        /// <summary>
        /// Same lookup for billing notes, keyed by CD_LANCAMENTO on both the header and its items.
        /// </summary>
        public Cme ObterNaturezaNfNotaVenda(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine(new GeradorSql().GerarCamposControles<Cme>());
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_CME");
            sql.AppendLine("	ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            sql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine("	AND TBL_NOTAS_FATURAMENTO_ITENS.CD_ITEM = 1");

            return _repositoriBase.BuscarPorQuery<Cme>(sql.ToString());
        }

        /// <summary>
        /// Same lookup for purchase entries. Here there is no materials join, so item 1 qualifies
        /// even if its material row is missing, and the filter is applied to the items' CD_ENTRADA.
        /// </summary>
        public Cme ObterNaturezaNfNotaCompra(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine(new GeradorSql().GerarCamposControles<Cme>());
            sql.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            sql.AppendLine("JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            sql.AppendLine("	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            sql.AppendLine("JOIN TBL_CME");
            sql.AppendLine("	ON TBL_CME.CD_CME = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME");
            sql.AppendLine($"WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = {codigoLancamento}");
            sql.AppendLine("	AND TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ITEM = 1");

            return _repositoriBase.BuscarPorQuery<Cme>(sql.ToString());
        }

        /// <summary>
        /// Stores the storage address and the enum's integer value on the issued-note header
        /// matched by CD_NOTA. Running it twice simply overwrites the same two columns.
        /// </summary>
        public void GravarArmazenamentoNfOutraNotas(int codigoNota, int codigoEnderecoArmazenamento, ResponsavelArmazenamento responsavelArmazenamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine(
                $"UPDATE TBL_NOTAS_EMITIDAS SET CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM = {codigoEnderecoArmazenamento}, NR_ARMAZENAMENTO_SIPROQUIM = {(int)responsavelArmazenamento} WHERE CD_NOTA = {codigoNota}");

            _repositoriBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Same update for billing notes; codigoNota is matched against CD_LANCAMENTO.
        /// </summary>
        public void GravarArmazenamentoNfNotaVenda(int codigoNota, int codigoEnderecoArmazenamento, ResponsavelArmazenamento responsavelArmazenamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine(
                $"UPDATE TBL_NOTAS_FATURAMENTO SET CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM = {codigoEnderecoArmazenamento}, NR_ARMAZENAMENTO_SIPROQUIM = {(int)responsavelArmazenamento} WHERE CD_LANCAMENTO = {codigoNota}");

            _repositoriBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Same update for purchase entries; codigoNota is matched against CD_ENTRADA.
        /// </summary>
        public void GravarArmazenamentoNfNotaCompra(int codigoNota, int codigoEnderecoArmazenamento, ResponsavelArmazenamento responsavelArmazenamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine(
                $"UPDATE TBL_COMPRAS_NOTAFISCAL_ENTRADA SET CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM = {codigoEnderecoArmazenamento}, NR_ARMAZENAMENTO_SIPROQUIM = {(int)responsavelArmazenamento} WHERE CD_ENTRADA = {codigoNota}");

            _repositoriBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Returns the acquirer/orderer entity from the import declaration of item 1 of an issued
        /// note. The declaration row must match both the note and the item number. If item 1 has
        /// several declarations, TOP 1 with no ORDER BY returns any one of them.
        /// </summary>
        public Entidade ObterAdquirenteDeclaracaoImportacaoOutrasNotas(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine("    " + new GeradorSql().GerarCamposControles<Entidade>());
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_ITEM_NF = TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS_ITENS_DECLARACAO_IMPORTACAO.CD_ADQUIRENTE_ENCOMENDANTE");
            sql.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = {codigoLancamento}");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM = 1");

            return _repositoriBase.BuscarPorQuery<Entidade>(sql.ToString());
        }
    }
}
