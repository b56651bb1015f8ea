/*
 * Builds T-SQL text for stock recalculation, price-table items, firearm records and serial-number
 * stock, and runs it through the injected IRepositorioBase, which handles execution and row
 * mapping. Most queries are put together with StringBuilder and string formatting, and their
 * column aliases carry the property names of the entity each row is read into. Several readers
 * take a caller-built SQL predicate and append it after their own fixed conditions, so callers
 * pass SQL text rather than values. Some methods return SQL strings instead of running them,
 * leaving execution to the caller. ObterEstoqueNumeroSerie joins several private SQL builders into
 * one UNION ALL query.
 */
using Dapper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Estoque;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Entities.Estoque.TabelaPreco;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Mapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Estoque
{
    using Armamento = Mivorio.Empresarial.Entities.Estoque.Cadastros.Armamento;
    /// <summary>
    /// Repository for stock and price-table data. Apart from the repository reference it keeps no
    /// state, so one instance can serve any sequence of calls in any order.
    /// </summary>
    public class EstoqueRepositorio : RepositorioBasico
    {
        /// <summary>
        /// Every query and command in this class goes through this reference. The same object is
        /// also handed to the base class, so both layers share one underlying repository.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        public EstoqueRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        /// <summary>
        /// Inserts a price-table item under an item code chosen by the caller. Nothing here checks
        /// that the code is free. A caller can get the next free code from ObterCodigoProximoItem,
        /// or from UltimoItemTabelaPrecoItem plus one.
        /// </summary>
        public void Inserir(DetalhamentoItem detalhamentoItem, int contador)
        {
            // The counter overwrites any CodigoItem already on the entity before the insert, so
            // the caller's value always wins.
            detalhamentoItem.CodigoItem = contador;
            _repositorioBase.InserirGerador(detalhamentoItem);
        }

        /// <summary>
        /// Sets the unit price of one item in one price table. The value is written into the SQL as
        /// a literal, so its text form has to be a valid SQL decimal.
        /// </summary>
        public void AlterarItemTabelaPreco(int codigoTabela, int codigoItem, decimal valorUnitario)
        {
            // decimal.ToString() follows the current culture and never adds group separators.
            // Under a culture with a comma decimal separator, 12.5 prints as "12,5", and the
            // Replace turns it into "12.5" for SQL. Under a dot culture the text is already in
            // that form.
            _repositorioBase.ExecutarComando(
                string.Format("UPDATE TBL_TABELA_PRECOS_ITENS SET VL_UNITARIO = {0} WHERE CD_TABELA_PRECO = {1} AND CD_ITEM = {2}",
                  valorUnitario.ToString().Replace(",", "."), codigoTabela, codigoItem));
        }

        /// <summary>
        /// Computes the next item code for a price table in a single query. The parameter is
        /// matched against CD_TABELA_PRECO.
        /// </summary>
        public int ObterCodigoProximoItem(int codigoLancamento)
        {
            var consulta = new StringBuilder();
            // COALESCE turns the NULL that MAX gives for a table with no items into 0. An empty
            // table therefore yields 1, and a table holding items 1, 2 and 5 yields 6, so gaps are
            // never reused.
            consulta.AppendLine(@"SELECT COALESCE(MAX(CD_ITEM), 0) + 1 AS ITEM");
            consulta.AppendLine(@"FROM TBL_TABELA_PRECOS_ITENS");
            consulta.AppendLine(string.Format(@"WHERE CD_TABELA_PRECO = {0}", codigoLancamento));
            return _repositorioBase.BuscarPorQuery<int>(consulta.ToString());
        }

        /// <summary>
        /// Reads material codes from the lot stock view that match a caller-supplied predicate. The
        /// lot code is echoed back as a literal column, so every row carries the caller's value
        /// rather than one read from the view.
        /// </summary>
        public MateriaisLote ObterMaterialLote(int codigoLote, string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(string.Format(@"SELECT {0} AS CodigoLote,", codigoLote));
            consulta.AppendLine(@"        CD_MATERIAL AS CodigoMaterial");
            consulta.AppendLine(@"FROM DBO.SEL_GERA_MATERIAIS_ESTOQUES_LOTES");
            // The filter is appended as raw SQL after WHERE. It must be a complete, non-empty
            // predicate, and any column names it uses must exist in
            // SEL_GERA_MATERIAIS_ESTOQUES_LOTES.
            consulta.AppendLine(@"WHERE " + filtro);
            // Grouping by CD_MATERIAL collapses the view's rows to one per material.
            consulta.AppendLine(@"GROUP BY CD_MATERIAL");
            return _repositorioBase.BuscarPorQuery<MateriaisLote>(consulta.ToString());
        }

        /// <summary>
        /// Empties every kardex, cost-kardex, queue and balance table used by the stock
        /// recalculation, across all materials, companies and branches. All eight TRUNCATE
        /// statements go to the server as one batch through a single ExecutarComando call.
        /// </summary>
        public void TruncarTabelasRecalculoEstoque()
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_ESTOQUE_FILA");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_KARDEX_CUSTO");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_KARDEX_ESTOQUE");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_ESTOQUE");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_ESTOQUE_LOTES");
            consulta.AppendLine(@"TRUNCATE TABLE DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO");
            _repositorioBase.ExecutarComando(consulta.ToString());
        }

        /// <summary>
        /// Deletes the recalculation data for one material. The three kardex tables are narrowed by
        /// the optional filters, while the lot and warehouse balance tables lose every row of the
        /// material.
        /// </summary>
        public void DeletarDadosTabelasRecalculoEstoque(string filtroKardex, string filtroDataKardex, int codigoMaterial)
        {
            var consulta = new StringBuilder();
            // The date filter is prefixed and the other filter suffixed, each joined with AND, and
            // each is left out only when it equals the empty string. With both empty and material
            // 7, the text is "WHERE  (CD_MATERIAL = 7) ". With both set, the result is "WHERE
            // <date> AND (CD_MATERIAL = 7)  AND <filter>".
            consulta.AppendLine(string.Format("DELETE FROM DBO.TBL_MATERIAIS_KARDEX_ESTOQUE WHERE {0} (CD_MATERIAL = {1}) {2}", filtroDataKardex != "" ? filtroDataKardex + " AND " : "", codigoMaterial, filtroKardex != "" ? " AND " + filtroKardex : ""));
            consulta.AppendLine(string.Format("DELETE FROM DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES WHERE {0} (CD_MATERIAL = {1}) {2}", filtroDataKardex != "" ? filtroDataKardex + " AND " : "", codigoMaterial, filtroKardex != "" ? " AND " + filtroKardex : ""));
            consulta.AppendLine(string.Format("DELETE FROM DBO.TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO WHERE {0} (CD_MATERIAL = {1}) {2}", filtroDataKardex != "" ? filtroDataKardex + " AND " : "", codigoMaterial, filtroKardex != "" ? " AND " + filtroKardex : ""));
            // The last two deletes ignore both filters, so every lot and warehouse balance of the
            // material is removed whatever period the kardex deletes cover.
            consulta.AppendLine(string.Format("DELETE FROM DBO.TBL_MATERIAIS_ESTOQUE_LOTES WHERE (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format("DELETE FROM DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO WHERE (CD_MATERIAL = {0}) ", codigoMaterial));
            _repositorioBase.ExecutarComando(consulta.ToString());
        }

        /// <summary>
        /// Same shape as ObterMaterialLote, but it reads the warehouse stock view and echoes the
        /// warehouse code as a literal column on each row.
        /// </summary>
        public MaterialEstoqueAlmoxarifado ObterEstoqueAlmoxarifado(int codigoAlmoxarifado, string filtro)
        {
            var sql = new StringBuilder(194);
            sql.AppendLine(string.Format(@"SELECT {0} AS CodigoAlmoxarifado,", codigoAlmoxarifado));
            sql.AppendLine(@"        CD_MATERIAL AS CodigoMaterial");
            sql.AppendLine(@"FROM DBO.SEL_GERA_MATERIAIS_ESTOQUES_ALMOXARIFADO");
            // Raw predicate text supplied by the caller; it must be non-empty and must use columns
            // of SEL_GERA_MATERIAIS_ESTOQUES_LOTES's warehouse counterpart,
            // SEL_GERA_MATERIAIS_ESTOQUES_ALMOXARIFADO.
            sql.AppendLine(@"WHERE " + filtro);
            sql.AppendLine(@"GROUP BY CD_MATERIAL");
            return _repositorioBase.BuscarPorQuery<MaterialEstoqueAlmoxarifado>(sql.ToString());
        }



        /// <summary>
        /// Loads the tax rules, material rates and freight figures needed to cost one
        /// purchase-entry item, matched by entry code and item CD_ID. It gathers data from the
        /// item, its header, the material, the CME and the supplier's federal activity.
        /// </summary>
        public DadosCustoOperacaoRecalculo BuscarDadosCustoOperacaoRecalculoEntrada(int codigoEntrada, int codigo)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ITEM As CodigoItem,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME As CodigoCme,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL As CodigoFilial,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL As CodigoMaterial,");
            // The federal-activity join is a LEFT OUTER JOIN, so a supplier with no activity still
            // gives a row. ISNULL then turns the missing NR_CNAE_ANP into 0 in MargemStCNAE.
            consulta.AppendLine(@"       ISNULL(TBL_ATIVIDADE_FEDERAL.NR_CNAE_ANP , 0) AS MargemStCNAE,");
            // Entry items have no retained PIS or COFINS source in this query, so both rules come
            // back as NULL. This keeps the result shape the same as the exit version.
            consulta.AppendLine(@"       NULL As RegraValorCofinsRetido,");
            consulta.AppendLine(@"       NULL As RegraValorPisRetido,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_RECEITA_PIS_COFINS As RegraReceitaPisCofins,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_PIS As RegraBasePis,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_PIS As RegraValorPis,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_COFINS As RegraBaseCofins,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_COFINS As RegraValorCofins,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_IPI As RegraBaseIpi,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_IPI As RegraValorIpi,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_ICMS As RegraBaseIcms,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_ICMSST As RegraBaseIcmsSt,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_ICMS As RegraValorIcms,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_ICMSST As RegraValorIcmsSt,");
            consulta.AppendLine(@"       TBL_MATERIAIS.VL_VALOR_PAUTA As ValorPauta,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_PIS_DACON_ENTRADA As AliquotaPisDaconEntrada,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_COFINS_DACON_ENTRADA As AliquotaCofinsDaconEntrada,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_PIS_DACON As AliquotaPisDaconSaida,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_COFINS_DACON As AliquotaCofinsDaconSaida,");
            consulta.AppendLine(@"       TBL_CME.X_ICMS_TOTAL_NF As IcmsTotalNf,");
            consulta.AppendLine(@"       TBL_MATERIAIS.PR_II As PorcentagemII,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_VALOR_CREDITO_ICMS_ST As RegraValorCreditoIcmsSt,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_BASE_CREDITO_ICMS_ST As RegraBaseCreditoIcmsSt,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_FRETENF As ValorFreteNf,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_FRETEAP As ValorFreteAp,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_OUTROS As ValorOutros,");
            consulta.AppendLine(@"       TBL_MATERIAIS.PR_CUSTO_ALOCADO_MARKUP As PorcentagemCustoAlocadoMarkup,");
            consulta.AppendLine(@"       TBL_MATERIAIS.PR_DESPESA_ALOCADA_MARKUP As PorcentagemDespesaAlocadaMarkup,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_UNITARIO_CONVERTIDO As ValorUnitarioConvertido");
            consulta.AppendLine(@"FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            // All joins except the federal-activity one are INNER. An item whose creating user,
            // updating user, material, CME or supplier row cannot be found gives no row at all.
            consulta.AppendLine(@"INNER JOIN TBL_USUARIOS WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_USUARIO = TBL_USUARIOS.CD_CODUSUARIO");
            consulta.AppendLine(@"INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            consulta.AppendLine(@"INNER JOIN TBL_USUARIOS AS TBL_USUARIOS_1 WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_USUARIOAT = TBL_USUARIOS_1.CD_CODUSUARIO");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            consulta.AppendLine(@"INNER JOIN TBL_CME WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME = TBL_CME.CD_CME");
            consulta.AppendLine(@"INNER JOIN TBL_ENTIDADES WITH (NOLOCK) ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR = TBL_ENTIDADES.CD_ENTIDADE");
            consulta.AppendLine(@"LEFT OUTER JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            // CD_ID is unqualified, so it has to be unambiguous across the joined tables. Both
            // codes go into the text as integers.
            consulta.AppendLine(@"WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = " + codigoEntrada + " AND CD_ID = " + codigo);
            return _repositorioBase.BuscarPorQuery<DadosCustoOperacaoRecalculo>(consulta.ToString());
        }

        /// <summary>
        /// Exit counterpart of BuscarDadosCustoOperacaoRecalculoEntrada. It reads one emitted-note
        /// item by note code and item CD_ID, and fills the same DadosCustoOperacaoRecalculo shape.
        /// </summary>
        public DadosCustoOperacaoRecalculo BuscarDadosCustoOperacaoRecalculoSaida(int codigoSaida, int codigo)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA As CodigoLancamento,");
            consulta.AppendLine(@"       CD_ITEM As CodigoItem,");
            consulta.AppendLine(@"       TBL_NOTAS_EMITIDAS_ITENS.CD_CME As CodigoCme,");
            consulta.AppendLine(@"       TBL_NOTAS_EMITIDAS.CD_FILIAL As CodigoFilial,");
            consulta.AppendLine(@"       TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL As CodigoMaterial,");
            // Here MargemStCNAE comes from NR_MARGEM_SITUACAO_TRIBUTARIA instead of NR_CNAE_ANP.
            // It still defaults to 0 when the customer has no federal activity row.
            consulta.AppendLine(@"       ISNULL(TBL_ATIVIDADE_FEDERAL.NR_MARGEM_SITUACAO_TRIBUTARIA, 0) AS MargemStCNAE,");
            // The retained COFINS and PIS rules are taken from the material first. The CME rule is
            // used only when the material's column is NULL.
            consulta.AppendLine(@"       ISNULL(TBL_MATERIAIS.DS_REGRA_VALOR_COFINS_RETIDO, TBL_CME.DS_REGRA_VALOR_COFINS_RETIDO) AS RegraValorCofinsRetido ,");
            consulta.AppendLine(@"       ISNULL(TBL_MATERIAIS.DS_REGRA_VALOR_PIS_RETIDO, TBL_CME.DS_REGRA_VALOR_PIS_RETIDO) AS RegraValorPisRetido,");
            consulta.AppendLine(@"       DS_REGRA_RECEITA_PIS_COFINS As RegraReceitaPisCofins,");
            consulta.AppendLine(@"       DS_REGRA_BASE_PIS As RegraBasePis,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_PIS As RegraValorPis,");
            consulta.AppendLine(@"       DS_REGRA_BASE_COFINS As RegraBaseCofins,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_COFINS As RegraValorCofins,");
            consulta.AppendLine(@"       DS_REGRA_BASE_IPI As RegraBaseIpi,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_IPI As RegraValorIpi,");
            consulta.AppendLine(@"       DS_REGRA_BASE_ICMS As RegraBaseIcms,");
            consulta.AppendLine(@"       DS_REGRA_BASE_ICMSST As RegraBaseIcmsSt,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_ICMS As RegraValorIcms,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_ICMSST As RegraValorIcmsSt,");
            consulta.AppendLine(@"       VL_VALOR_PAUTA As ValorPauta,");
            consulta.AppendLine(@"       AL_PIS_DACON_ENTRADA As AliquotaPisDaconEntrada,");
            consulta.AppendLine(@"       AL_COFINS_DACON_ENTRADA As AliquotaCofinsDaconEntrada,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_PIS_DACON As AliquotaPisDaconSaida,");
            consulta.AppendLine(@"       TBL_MATERIAIS.AL_COFINS_DACON As AliquotaCofinsDaconSaida,");
            consulta.AppendLine(@"       X_ICMS_TOTAL_NF As IcmsTotalNf,");
            consulta.AppendLine(@"       PR_II As PorcentagemII,");
            consulta.AppendLine(@"       DS_REGRA_VALOR_CREDITO_ICMS_ST As RegraValorCreditoIcmsSt,");
            consulta.AppendLine(@"       DS_REGRA_BASE_CREDITO_ICMS_ST As RegraBaseCreditoIcmsSt,");
            consulta.AppendLine(@"       DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            // Instead of the entry query's freight and other-cost columns, this one returns the
            // apportioned discount. It also returns no converted unit value, so those properties
            // keep their defaults on the mapped object.
            consulta.AppendLine(@"       VL_DESCONTO_RATEADO As ValorDescontoRateado,");
            consulta.AppendLine(@"       PR_CUSTO_ALOCADO_MARKUP As PorcentagemCustoAlocadoMarkup,");
            consulta.AppendLine(@"       PR_DESPESA_ALOCADA_MARKUP As PorcentagemDespesaAlocadaMarkup");
            consulta.AppendLine(@"	    FROM TBL_NOTAS_EMITIDAS_ITENS");
            consulta.AppendLine(@"	    JOIN TBL_NOTAS_EMITIDAS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            consulta.AppendLine(@"	    JOIN TBL_CME WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_CME = TBL_CME.CD_CME");
            consulta.AppendLine(@"	    JOIN TBL_MATERIAIS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            consulta.AppendLine(@"	    JOIN TBL_ENTIDADES WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            consulta.AppendLine(@"	    LEFT OUTER JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            consulta.AppendLine(@"	    WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = " + codigoSaida + " AND TBL_NOTAS_EMITIDAS_ITENS.CD_ID = " + codigo);
            return _repositorioBase.BuscarPorQuery<DadosCustoOperacaoRecalculo>(consulta.ToString());
        }

        /// <summary>
        /// Lists purchase-entry items whose header CD_STATUS is 2, together with their CME cost
        /// rules, as input for the recalculation. The caller's filter is ANDed after the status
        /// test.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueNotasEntradas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_FINAL As RegraCustoFinal,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            consulta.AppendLine(@"       CD_MATERIAL As CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID As Codigo,");
            consulta.AppendLine(@"       VL_UNITARIO_CONVERTIDO As ValorUnitarioConvertido,");
            consulta.AppendLine(@"       TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO As DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL As CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS WITH (NOLOCK)");
            consulta.AppendLine(@"     INNER JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA WITH (NOLOCK) ON dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            consulta.AppendLine(@"     INNER JOIN dbo.TBL_CME WITH (NOLOCK) ON dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME = dbo.TBL_CME.CD_CME");
            // The filter must be a non-empty predicate. Unqualified column names in it must be
            // unique across the item, header and CME tables.
            consulta.AppendLine(@"WHERE (dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2) AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists emitted-note items whose document type has CD_OPERACAO = 1 and whose header
        /// CD_STATUS is 2. BuscarDadosRecalculoEstoqueNotasEmitidasSaidas reads the same tables
        /// with CD_OPERACAO = 2.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueNotasEmitidasEntradas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_FINAL As RegraCustoFinal,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            consulta.AppendLine(@"       CD_MATERIAL As CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID As Codigo,");
            consulta.AppendLine(@"       VL_UNITARIO_CONVERTIDO As ValorUnitarioConvertido,");
            consulta.AppendLine(@"       TBL_NOTAS_EMITIDAS.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO As DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL As CodigoFilial");
            consulta.AppendLine(@"FROM   dbo.TBL_NOTAS_EMITIDAS_ITENS WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_NOTAS_EMITIDAS WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS.CD_NOTA INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_CME WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_CME = dbo.TBL_CME.CD_CME INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_TIPO_DOCUMENTOS WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO = dbo.TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO");
            consulta.AppendLine(@"WHERE (dbo.TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 1) AND (dbo.TBL_NOTAS_EMITIDAS.CD_STATUS = 2) AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Reads TBL_NOTAS_FATURAMENTO_SERVICOS and returns the service code in the CodigoMaterial
        /// column. No converted unit value is selected, so that property keeps its default on each
        /// mapped row.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueNotasFaturamentoSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_FINAL AS RegraCustoFinal,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO AS RegraCustoOperacao,");
            consulta.AppendLine(@"       CD_SERVICO AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       TBL_NOTAS_FATURAMENTO.CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM TBL_NOTAS_FATURAMENTO_SERVICOS WITH (NOLOCK)");
            consulta.AppendLine(@"JOIN TBL_NOTAS_FATURAMENTO WITH (NOLOCK) ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            consulta.AppendLine(@"JOIN TBL_CME WITH (NOLOCK) ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_CME = TBL_CME.CD_CME");
            // Only headers with CD_STATUS = 2 are kept; the caller's predicate follows the AND and
            // must be non-empty.
            consulta.AppendLine(@"WHERE TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 AND  " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Reads TBL_NOTAS_FATURAMENTO_ITENS, the material items of billing notes, and includes
        /// VL_UNITARIO_CONVERTIDO. The status rule and filter handling are the same as in the other
        /// readers.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueNotasFaturamentoServicos(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_FINAL As RegraCustoFinal,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            consulta.AppendLine(@"       CD_MATERIAL As CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID As Codigo,");
            consulta.AppendLine(@"       VL_UNITARIO_CONVERTIDO As ValorUnitarioConvertido,");
            consulta.AppendLine(@"       TBL_NOTAS_FATURAMENTO.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO As DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL As CodigoFilial");
            consulta.AppendLine(@"FROM        dbo.TBL_NOTAS_FATURAMENTO_ITENS WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"             dbo.TBL_NOTAS_FATURAMENTO WITH (NOLOCK) ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO INNER JOIN");
            consulta.AppendLine(@"             dbo.TBL_CME WITH (NOLOCK) ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_CME = dbo.TBL_CME.CD_CME");
            consulta.AppendLine(@"WHERE TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists requisition items whose header has CD_STATUS = 2 and CD_OPERACAO = 2. The exit
        /// reader, BuscarDadosRecalculoEstoqueRequisicoesSaidas, uses CD_OPERACAO = 1.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueRequisicoesEntradas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_REQUISICAO_ITENS.CD_REQUISICAO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_REQUISICAO_ITENS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       TBL_REQUISICAO.CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_REQUISICAO_ITENS WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"     dbo.TBL_REQUISICAO WITH (NOLOCK) ON dbo.TBL_REQUISICAO_ITENS.CD_REQUISICAO = dbo.TBL_REQUISICAO.CD_REQUISICAO INNER JOIN");
            // The material join adds no selected column. Because it is an INNER JOIN, items whose
            // material is missing from TBL_MATERIAIS are dropped.
            consulta.AppendLine(@"     dbo.TBL_MATERIAIS ON dbo.TBL_REQUISICAO_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL ");
            consulta.AppendLine(@"WHERE (dbo.TBL_REQUISICAO.CD_STATUS = 2) AND (dbo.TBL_REQUISICAO.CD_OPERACAO = 2) AND  " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists stock-count items whose count header has CD_STATUS = 2. The launch date is taken
        /// from the header's DT_HORA_LCTO.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculaEstoqueContagem(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LANCAMENTO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE.DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS WITH (NOLOCK)");
            consulta.AppendLine(@"INNER JOIN dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE WITH (NOLOCK) ON dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LANCAMENTO = dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_LANCAMENTO");
            consulta.AppendLine(@"WHERE (dbo.TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_STATUS = 2)");
            consulta.AppendLine(@"      AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Flags the stock rows matching the caller's predicate for a new stock and cost
        /// calculation. It sets both calculation flags to 1 and moves the kardex movement date back
        /// to a fixed early literal.
        /// </summary>
        public void AtualizarMateriaisEstoqueKardex(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"UPDATE TBL_MATERIAIS_ESTOQUE");
            consulta.AppendLine(@"SET DT_MOVKARDEX = '01/01/1900',");
            consulta.AppendLine(@"    X_CALCESTOQUE = 1,");
            consulta.AppendLine(@"    X_CALCCUSTO = 1");
            // The predicate is wrapped in parentheses, so a filter containing OR cannot leak past
            // the WHERE.
            consulta.AppendLine(@"WHERE (" + filtro + ")");
            _repositorioBase.ExecutarComando(consulta.ToString());
        }

        /// <summary>
        /// Returns the codes of materials that have at least one stock-kardex or cost-kardex row
        /// with no CD_CONTADOR.
        /// </summary>
        public List<int> ObterCodigosMateriaisKardex()
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT CD_MATERIAL");
            consulta.AppendLine(@"FROM DBO.TBL_MATERIAIS_KARDEX_ESTOQUE");
            consulta.AppendLine(@"WHERE CD_CONTADOR IS NULL");
            // UNION removes duplicates across the two selects, so a material listed in both tables
            // comes back once. The GROUP BY belongs only to the second select.
            consulta.AppendLine(@"UNION");
            consulta.AppendLine(@"SELECT CD_MATERIAL");
            consulta.AppendLine(@"FROM DBO.TBL_MATERIAIS_KARDEX_CUSTO");
            consulta.AppendLine(@"WHERE CD_CONTADOR IS NULL");
            consulta.AppendLine(@"GROUP BY CD_MATERIAL");
            return _repositorioBase.BuscarTodosPorQuery<int>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Returns every pairing of a branch with a material. With 3 branches and 1,000 materials
        /// the CROSS JOIN gives 3,000 rows, so the result grows with both tables.
        /// </summary>
        public List<DadosEmpresaFilial> BuscarDadosEmpresaFilial()
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT dbo.TBL_EMPRESAS_FILIAIS.CD_FILIAL As CodigoFilial,");
            consulta.AppendLine(@"       dbo.TBL_EMPRESAS_FILIAIS.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       dbo.TBL_MATERIAIS.CD_MATERIAL As CodigoMaterial");
            consulta.AppendLine(@"FROM dbo.TBL_EMPRESAS_FILIAIS");
            consulta.AppendLine(@"CROSS JOIN dbo.TBL_MATERIAIS");
            return _repositorioBase.BuscarTodosPorQuery<DadosEmpresaFilial>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Counts the stock rows for one material, branch and company. A result of 0 means no stock
        /// row exists yet for that combination.
        /// </summary>
        public int ObterQuantidadeMaterialEstoqueRegistrada(int codigoMaterial, int codigoFilial, int codigoEmpresa)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT COUNT(*)");
            consulta.AppendLine(@"FROM dbo.TBL_MATERIAIS_ESTOQUE");
            consulta.AppendLine(string.Format(@"WHERE CD_MATERIAL = {0}", codigoMaterial));
            consulta.AppendLine(string.Format(@"  AND CD_FILIAL = {0}", codigoFilial));
            consulta.AppendLine(string.Format(@"  AND CD_EMPRESA = {0}", codigoEmpresa));
            return _repositorioBase.BuscarPorQuery<int>(consulta.ToString());
        }

        /// <summary>
        /// Lists warehouse-transfer items whose header has CD_STATUS = 2. The header's
        /// DT_ATUALIZACAO is used as the launch date.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueTransferenciaAlmoxarifado(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS.CD_TRANSFERENCIA AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS.DT_ATUALIZACAO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS WITH (NOLOCK)");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS WITH (NOLOCK) ON TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS.CD_TRANSFERENCIA = TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS.CD_TRANSFERENCIA");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            consulta.AppendLine(@"WHERE (TBL_MATERIAIS_ALMOXARIFADO_TRANSFERENCIAS.CD_STATUS = 2)");
            consulta.AppendLine(@"      AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists raw-material items of service orders whose order has CD_STATUS = 2. The order's
        /// DT_ATUALIZACAO is used as the launch date.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoOrdemServicoSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_ORDEM_SERVICO_MATERIA_PRIMA.CD_ORDEM AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_ORDEM_SERVICO_MATERIA_PRIMA.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       TBL_ORDEM_SERVICO.DT_ATUALIZACAO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM TBL_ORDEM_SERVICO_MATERIA_PRIMA WITH (NOLOCK)");
            consulta.AppendLine(@"JOIN TBL_ORDEM_SERVICO WITH (NOLOCK) ON TBL_ORDEM_SERVICO_MATERIA_PRIMA.CD_ORDEM = TBL_ORDEM_SERVICO.CD_ORDEM");
            consulta.AppendLine(@"WHERE (TBL_ORDEM_SERVICO.CD_STATUS = 2)");
            consulta.AppendLine(@"      AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists produced items of production orders. It keeps only non-service materials
        /// (X_SERVICO = 0) in orders with CD_STATUS = 2, and only lines with a produced quantity
        /// above zero.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueOrdemProducaoEntradas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO WITH (NOLOCK)");
            consulta.AppendLine(@"JOIN dbo.TBL_ORDEM_PRODUCAO WITH (NOLOCK) ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            consulta.AppendLine(@"JOIN dbo.TBL_MATERIAIS WITH (NOLOCK) ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            consulta.AppendLine(@"WHERE (TBL_MATERIAIS.X_SERVICO = 0)");
            consulta.AppendLine(@"  AND (TBL_ORDEM_PRODUCAO.CD_STATUS = 2)");
            consulta.AppendLine(@"  AND (TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA > 0) ");
            consulta.AppendLine(@"  AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists the consumption lines of production orders with CD_STATUS = 2, restricted to
        /// non-service materials. The order's CD_ENTRADA is the launch code.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueOrdemProducaoSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_ORDEM_PRODUCAO.CD_ENTRADA AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_ORDEM_PRODUCAO WITH (NOLOCK)");
            consulta.AppendLine(@"JOIN dbo.TBL_ORDEM_PRODUCAO_CONSUMO WITH (NOLOCK) ON TBL_ORDEM_PRODUCAO.CD_ENTRADA = TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA");
            consulta.AppendLine(@"JOIN dbo.TBL_MATERIAIS ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            consulta.AppendLine(@"WHERE (TBL_ORDEM_PRODUCAO.CD_STATUS = 2)");
            consulta.AppendLine(@"  AND (TBL_MATERIAIS.X_SERVICO = 0)");
            consulta.AppendLine(@"  AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists the output side of fractioning operations whose header has CD_STATUS = 2.
        /// BuscarDadosRecalculoEstoqueFracionamentoEntrada does the same for the input side.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueFracionamentoSaida(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_FRACIONAMENTO_PRODUCAO_SAIDA.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_FRACIONAMENTO_PRODUCAO WITH (NOLOCK)");
            consulta.AppendLine(@"INNER JOIN dbo.TBL_FRACIONAMENTO_PRODUCAO_SAIDA WITH (NOLOCK) ON dbo.TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO = dbo.TBL_FRACIONAMENTO_PRODUCAO_SAIDA.CD_FRACIONAMENTO");
            consulta.AppendLine(@"WHERE (dbo.TBL_FRACIONAMENTO_PRODUCAO.CD_STATUS = 2)");
            consulta.AppendLine(@"      AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Input-side counterpart of the fractioning reader. It reads
        /// TBL_FRACIONAMENTO_PRODUCAO_ENTRADA under the same status rule.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueFracionamentoEntrada(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_FRACIONAMENTO_PRODUCAO_ENTRADA.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM   dbo.TBL_FRACIONAMENTO_PRODUCAO WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_FRACIONAMENTO_PRODUCAO_ENTRADA WITH (NOLOCK) ON ");
            consulta.AppendLine(@"       dbo.TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO = dbo.TBL_FRACIONAMENTO_PRODUCAO_ENTRADA.CD_FRACIONAMENTO");
            consulta.AppendLine(@"WHERE (dbo.TBL_FRACIONAMENTO_PRODUCAO.CD_STATUS = 2)");
            consulta.AppendLine(@"  AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists requisition items whose header has CD_STATUS = 2 and CD_OPERACAO = 1.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueRequisicoesSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_REQUISICAO_ITENS.CD_REQUISICAO AS CodigoLancamento,");
            consulta.AppendLine(@"       TBL_REQUISICAO_ITENS.CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID AS Codigo,");
            consulta.AppendLine(@"       TBL_REQUISICAO.CD_EMPRESA AS CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO AS DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL AS CodigoFilial");
            consulta.AppendLine(@"FROM dbo.TBL_REQUISICAO_ITENS WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"     dbo.TBL_REQUISICAO WITH (NOLOCK) ON dbo.TBL_REQUISICAO_ITENS.CD_REQUISICAO = dbo.TBL_REQUISICAO.CD_REQUISICAO INNER JOIN");
            consulta.AppendLine(@"     dbo.TBL_MATERIAIS ON dbo.TBL_REQUISICAO_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL ");
            consulta.AppendLine(@"WHERE  (dbo.TBL_REQUISICAO.CD_STATUS = 2) AND (dbo.TBL_REQUISICAO.CD_OPERACAO = 1) AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists point-of-sale items, using the receipt time HR_CUPOM_FISCAL as the launch date.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoquePdvSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_PDV.CD_PDV As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_PDV_ITENS.CD_MATERIAL As CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID As Codigo,");
            consulta.AppendLine(@"       TBL_PDV.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       dbo.TBL_PDV.HR_CUPOM_FISCAL As DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL As CodigoFilial");
            consulta.AppendLine(@"FROM  dbo.TBL_PDV WITH (NOLOCK) INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_PDV_ITENS WITH (NOLOCK) ON dbo.TBL_PDV.CD_PDV = dbo.TBL_PDV_ITENS.CD_PDV INNER JOIN");
            consulta.AppendLine(@"       dbo.TBL_MATERIAIS WITH (NOLOCK) ON dbo.TBL_PDV_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL ");
            // SQL gives AND precedence over OR, so the outer parentheses hold two alternatives.
            // The first takes sales with a CD_PDV_STANDALONE and status 2; the second takes sales
            // without one and status 1 or 2. Both require the item not to be cancelled and the
            // material not to be a service. The caller's filter is then ANDed to the whole group.
            consulta.AppendLine(@"WHERE ((dbo.TBL_PDV_ITENS.X_CANCELADO = 0) AND ");
            consulta.AppendLine(@"      (dbo.TBL_MATERIAIS.X_SERVICO = 0) AND ");
            consulta.AppendLine(@"	   (dbo.TBL_PDV.CD_STATUS = 2) AND ");
            consulta.AppendLine(@"	   (dbo.TBL_PDV.CD_PDV_STANDALONE IS NOT NULL) OR");
            consulta.AppendLine(@"      (dbo.TBL_PDV_ITENS.X_CANCELADO = 0) AND ");
            consulta.AppendLine(@"	   (dbo.TBL_MATERIAIS.X_SERVICO = 0) AND ");
            consulta.AppendLine(@"	   (dbo.TBL_PDV.CD_STATUS IN (1, 2)) AND ");
            consulta.AppendLine(@"	   (dbo.TBL_PDV.CD_PDV_STANDALONE IS NULL) AND ");
            consulta.AppendLine(@"      (dbo.TBL_PDV_ITENS.X_CANCELADO = 0)) AND");
            consulta.AppendLine(@"      " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Lists emitted-note items whose document type has CD_OPERACAO = 2 and whose header
        /// CD_STATUS is 2. The predicate handling is the same as in the other readers.
        /// </summary>
        public List<DadosRecalculoEstoque> BuscarDadosRecalculoEstoqueNotasEmitidasSaidas(string filtro)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT TBL_NOTAS_EMITIDAS.CD_NOTA As CodigoLancamento,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_FINAL As RegraCustoFinal,");
            consulta.AppendLine(@"       TBL_CME.DS_REGRA_CUSTO_OPERACAO As RegraCustoOperacao,");
            consulta.AppendLine(@"       CD_MATERIAL As CodigoMaterial,");
            consulta.AppendLine(@"       CD_ID As Codigo,");
            consulta.AppendLine(@"       VL_UNITARIO_CONVERTIDO As ValorUnitarioConvertido,");
            consulta.AppendLine(@"       TBL_NOTAS_EMITIDAS.CD_EMPRESA As CodigoEmpresa,");
            consulta.AppendLine(@"       DT_HORA_LCTO As DataLancamento,");
            consulta.AppendLine(@"       CD_FILIAL As CodigoFilial");
            consulta.AppendLine(@"FROM TBL_NOTAS_EMITIDAS_ITENS WITH (NOLOCK)");
            consulta.AppendLine(@"JOIN TBL_NOTAS_EMITIDAS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            consulta.AppendLine(@"JOIN TBL_CME WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_CME = TBL_CME.CD_CME");
            consulta.AppendLine(@"JOIN TBL_TIPO_DOCUMENTOS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO = TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO");
            consulta.AppendLine(@"WHERE (TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 2)");
            consulta.AppendLine(@"      AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2) ");
            consulta.AppendLine(@"	   AND " + filtro);
            return _repositorioBase.BuscarTodosPorQuery<DadosRecalculoEstoque>(consulta.ToString()).ToList();
        }

        /// <summary>
        /// Checks whether a price-table header with the given code exists. The query selects the
        /// constant 1, which the repository reads as a bool.
        /// </summary>
        public bool ValidaExistenciaCriado(int codigoTabela)
        {
            return _repositorioBase.BuscarPorQuery<bool>(string.Format(@"SELECT 1 FROM TBL_TABELA_PRECOS WHERE CD_TABELA_PRECO = {0} ", codigoTabela));
        }

        /// <summary>
        /// Returns the highest item code in a price table. MAX gives NULL when the table has no
        /// items, hence the nullable result. ObterCodigoProximoItem returns 1 for that case
        /// instead.
        /// </summary>
        public int? UltimoItemTabelaPrecoItem(int codigoTabela)
        {
            return _repositorioBase.BuscarPorQuery<int?>(string.Format("SELECT MAX(CD_ITEM) FROM TBL_TABELA_PRECOS_ITENS WHERE CD_TABELA_PRECO = {0}", codigoTabela));
        }

        /// <summary>
        /// Finds the import-item row for a price table, material and payment method. The WHERE text
        /// is passed to GeradorSql, which builds the SELECT for DetalhamentoItem.
        /// </summary>
        public DetalhamentoItem BuscarTabelaPrecoItensImportacao(int codigoTabela, int codigoProduto, int? formaPagamento)
        {
            // A null payment method becomes "IS NULL", because "= NULL" never matches in SQL. A
            // value of 3 becomes "= 3". The ?? hands the repository an empty string if the
            // generator returns null.
            return _repositorioBase.BuscarPorQuery<DetalhamentoItem>(new GeradorSql().GerarSqlSelecaoControles<DetalhamentoItem>(string.Format(@"CD_TABELA_PRECO = {0} AND CD_FORMA_PAGAMENTO {1} AND CD_MATERIAL = {2}", codigoTabela, formaPagamento.HasValue ? string.Format("= {0}", formaPagamento.Value) : "IS NULL", codigoProduto)) ?? "");
        }

        /// <summary>
        /// Lists the serial numbers known for one material. Registered serials are marked 'Não' and
        /// serials from entry notes with CD_STATUS = 2 are marked 'Sim', each with its
        /// observations.
        /// </summary>
        public IEnumerable<ArmamentoNumeroSerie> ObterDadosNumeroSerie(int codigoMaterial)
        {
            var consulta = new StringBuilder();
            // ROW_NUMBER runs after the outer WHERE, so Item numbers only the rows of the
            // requested material, starting at 1. 'Não' sorts before 'Sim', so registered serials
            // are numbered first.
            consulta.AppendLine(@"SELECT ROW_NUMBER() OVER(ORDER BY DS_ESTOQUE ASC) AS Item,");
            consulta.AppendLine(@"       CD_CODIGO as Codigo,");
            consulta.AppendLine(@"       NR_SERIE as NumeroSerie,");
            consulta.AppendLine(@"	    DS_ESTOQUE as Estoque,");
            consulta.AppendLine(@"       DS_OBSERVACOES as Observacoes");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"  (SELECT CD_CODIGO,");
            consulta.AppendLine(@"          NR_SERIE,");
            consulta.AppendLine(@"          'Não' AS DS_ESTOQUE,");
            consulta.AppendLine(@"          DS_OBSERVACOES,");
            consulta.AppendLine(@"          CD_MATERIAL");
            consulta.AppendLine(@"   FROM TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS");
            // UNION drops rows that are identical in every column, including the Sim/Não marker,
            // before numbering.
            consulta.AppendLine(@"   UNION");
            consulta.AppendLine(@"   SELECT CD_ID AS CD_CODIGO,");
            consulta.AppendLine(@"          DS_NR_SERIE AS NR_SERIE,");
            consulta.AppendLine(@"          'Sim' AS DS_ESTOQUE,");
            consulta.AppendLine(@"          TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE.DS_OBS AS DS_OBSERVACOES,");
            consulta.AppendLine(@"          CD_MATERIAL");
            consulta.AppendLine(@"   FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE");
            consulta.AppendLine(@"   JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS_NUMEROS_SERIE.CD_ENTRADA");
            consulta.AppendLine(@"   WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2");
            consulta.AppendLine(@"   ) AS sqlPesquisa");
            consulta.AppendLine(string.Format(@"WHERE sqlPesquisa.CD_MATERIAL = {0}", codigoMaterial));
            consulta.AppendLine(@"ORDER BY sqlPesquisa.DS_ESTOQUE");
            return _repositorioBase.BuscarTodosPorQuery<ArmamentoNumeroSerie>(consulta.ToString());
        }

        /// <summary>
        /// Lists the firearm records whose CD_PRODUTO equals codigoArmamento. RemoverArmamento, by
        /// contrast, matches its codigoArmamento parameter against CD_CODIGO.
        /// </summary>
        public IEnumerable<Armamento> ObterArmamento(int codigoArmamento, int codigo = 0)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine("SELECT CD_CODIGO AS Codigo,");
            consulta.AppendLine("       CD_PRODUTO AS CodigoProduto,");
            consulta.AppendLine("       CD_TIPO_USO AS CodigoTipoUso,");
            consulta.AppendLine("       CD_MODELO AS CodigoModelo,");
            consulta.AppendLine("       NR_CAPACIDADE AS NumeroCapacidade,");
            consulta.AppendLine("       CD_MEDIDA AS CodigoMedida,");
            consulta.AppendLine("       CD_CALIBRE AS CodigoCalibre,");
            consulta.AppendLine("       DS_TIPO_FUNCIONAMENTO AS TipoFuncionamento,");
            consulta.AppendLine("       DS_ACABAMENTO AS Acabamento,");
            consulta.AppendLine("       CD_USUARIO AS CodigoUsuario,");
            consulta.AppendLine("       CD_USUARIOAT AS CodigoUsuarioAtualizou,");
            consulta.AppendLine("       DT_CADASTRO AS DataCadastro,");
            consulta.AppendLine("       DT_ATUALIZACAO AS DataAtualizacao");
            consulta.AppendLine("FROM TBL_ARMAMENTO");
            consulta.AppendLine(string.Format("WHERE CD_PRODUTO = {0}", codigoArmamento));

            // With a positive codigo, that record is left out, so the caller gets the other
            // records of the same product. With the default 0, or any negative value, nothing is
            // excluded.
            if (codigo > 0)
            {
                consulta.AppendLine(string.Format("AND CD_CODIGO != {0}", codigo));
            }
            return _repositorioBase.BuscarTodosPorQuery<Armamento>(consulta.ToString());
        }

        /// <summary>
        /// Deletes the single firearm record whose CD_CODIGO matches the argument.
        /// </summary>
        public void RemoverArmamento(int codigoArmamento)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine("DELETE FROM TBL_ARMAMENTO");
            consulta.AppendLine(string.Format("WHERE CD_CODIGO = {0}", codigoArmamento));
            _repositorioBase.ExecutarComando(consulta.ToString());
        }

        /// <summary>
        /// Loads the characteristic rows of one material through the generator-based query, with
        /// only the material predicate supplied here.
        /// </summary>
        public IEnumerable<DadosMateriaisCaracteristicas> BuscarProdutosCaracteristicas(int codigoMaterial)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<DadosMateriaisCaracteristicas>(string.Format("CD_MATERIAL = {0}", codigoMaterial));
        }

        /// <summary>
        /// Loads the branch stock-location rows of one material through the same generator-based
        /// query path.
        /// </summary>
        public IEnumerable<DadosMateriaisLocalizacaoEstoqueFilial> BuscarLocalizacaoEstoqueFilial(int codigoMaterial)
        {
            return _repositorioBase.BuscarTodosPorQueryGerador<DadosMateriaisLocalizacaoEstoqueFilial>(string.Format("CD_MATERIAL = {0}", codigoMaterial));
        }

        /// <summary>
        /// Reads the code and description of every material in SEL_MATERIAIS that matches the
        /// caller's raw predicate, ordered by material code.
        /// </summary>
        public IEnumerable<Material> BuscarMateriaisFiltro(string filtro)
        {
            var consulta = new StringBuilder(138);
            consulta.AppendLine(@"SELECT CD_MATERIAL AS CodigoMaterial,");
            consulta.AppendLine(@"       DS_MATERIAL AS Descricao");
            consulta.AppendLine(@"FROM DBO.SEL_MATERIAIS");
            consulta.AppendLine(@"WHERE " + filtro);
            consulta.AppendLine(@"ORDER BY CD_MATERIAL");
            return _repositorioBase.BuscarTodosPorQuery<Material>(consulta.ToString());
        }

        /// <summary>
        /// Builds, but does not run, the product search SELECT. metodo picks a full-text search
        /// over one view; otherwise a filtered search runs over a regular or promotion view,
        /// optionally joined to characteristics.
        /// </summary>
        public string ObterSqlPesquisaCaracteristica(string configuracoesPesquisaProdutos, bool metodo, bool promocao, bool caracteristica, string texto = "", string filtros = "")
        {
            var nomeView = promocao ? "DBO.SEL_MATERIAIS_PESQUISA_PROMOCAO" : "DBO.SEL_MATERIAIS_PESQUISA";
            // In the non-full-text path ", *" adds every view column after the web-order flag. The
            // full-text path instead adds E.* before the flag.
            var seletor = metodo ? "" : ", *";
            var sql = new StringBuilder();

            sql.AppendLine(@"SELECT");
            // The configured column list is written straight before the next column. A non-empty
            // value therefore has to end with a comma for the select list to parse; a null value
            // writes an empty line.
            sql.AppendLine(configuracoesPesquisaProdutos ?? "");

            if (metodo)
            {
                sql.AppendLine("FT.RANK, E.*,");
            }

            sql.AppendLine(@"CASE WHEN X_INTEGRACAO_PEDIDO_WEB = 0");
            // The CASE maps X_INTEGRACAO_PEDIDO_WEB = 0 to 'Não' and any other value, NULL
            // included, to 'Sim'.
            sql.AppendLine(@"THEN 'Não' ELSE 'Sim' END AS X_ENVIA_PARA_PEDIDO_WEB" + seletor + "");

            if (metodo)
            {
                // The full-text path ignores promocao, caracteristica and filtros. Rows come from
                // FREETEXTTABLE joined on its KEY column and are ordered by descending RANK.
                sql.AppendLine(@"FROM SEL_MATERIAIS_PESQUISA_FULL_TEXT E");
                // Single quotes in the search text are doubled so the text stays inside its SQL
                // string literal. A null text gives an empty literal.
                sql.AppendLine(@"JOIN FREETEXTTABLE(SEL_MATERIAIS_PESQUISA_FULL_TEXT, *, '" + texto?.Replace("'", "''") + "') FT");
                sql.AppendLine(@"ON E.CD_MATERIAL = FT.[KEY]");
                sql.AppendLine(@"ORDER BY FT.RANK DESC");
            }
            else
            {
                sql.AppendLine(@"FROM " + nomeView);

                if (caracteristica)
                {
                    sql.AppendLine(@"INNER JOIN SEL_MATERIAIS_CARACTERISTICAS ON " + nomeView + ".CD_MATERIAL = SEL_MATERIAIS_CARACTERISTICAS.CD_MATERIAL");
                }

                // Each CD_MATERIAL in the filter is prefixed with the view name, so it stays
                // unambiguous once the characteristics view is joined. For example, "CD_MATERIAL =
                // 5" becomes "DBO.SEL_MATERIAIS_PESQUISA.CD_MATERIAL = 5". The prefix is added
                // even without the join.
                sql.AppendLine(@" WHERE (" + filtros.Replace("CD_MATERIAL", nomeView + ".CD_MATERIAL") + ")");
                sql.AppendLine(@"ORDER BY DS_MATERIAL");
            }
            return sql.ToString();
        }

        /// <summary>
        /// Runs the stock calculation procedure for one movement, passing each field of the
        /// parameter object as a named Dapper parameter.
        /// </summary>
        public void ExecutarProcedureCalcularEstoque(DadosProcedureParametrosCalculaEstoque parametros)
        {
            var nomeProcedure = "PROCEDURE_CALCULA_ESTOQUE";
            DynamicParameters parametrosProcedure = new DynamicParameters();
            parametrosProcedure.Add("@CD_EMPRESA", parametros.CD_EMPRESA);
            parametrosProcedure.Add("@CD_ORIGEM", parametros.CD_ORIGEM);
            parametrosProcedure.Add("@CD_LANCAMENTO", parametros.CD_LANCAMENTO);
            parametrosProcedure.Add("@CD_ID", parametros.CD_ID);
            // The kardex date is sent as six characters (two-digit year, month, day) rather than
            // as a date value.
            parametrosProcedure.Add("@DT_KARDEX", parametros.DT_KARDEX.ToString("yyMMdd"));
            parametrosProcedure.Add("@CD_FILIAL", parametros.CD_FILIAL);
            parametrosProcedure.Add("@CD_MATERIAL", parametros.CD_MATERIAL);
            _repositorioBase.ExecutarProcedure(nomeProcedure, parametrosProcedure);
        }

        /// <summary>
        /// Reads the price-table settings of one entity within one branch and company. The three
        /// codes are interpolated into the generator's filter.
        /// </summary>
        public DadosEntidadesTabelaPreco BuscarDadosEntidadesTabelaPreco(int codigoFilial, int codigoEmpresa, int codigoEntidade)
        {
            return _repositorioBase.BuscarPorQueryGerador<DadosEntidadesTabelaPreco>($"CD_FILIAL = {codigoFilial} AND CD_EMPRESA = {codigoEmpresa} AND CD_ENTIDADE = {codigoEntidade}");
        }

        /// <summary>
        /// Passes the caller's filter text straight to the generator-based single-row query.
        /// </summary>
        public DadosTabelaPrecoItens BuscarDadosTabelaPrecoItens(string filtros)
        {
            return _repositorioBase.BuscarPorQueryGerador<DadosTabelaPrecoItens>(filtros);
        }

        /// <summary>
        /// The query groups requisition lines by their original and returned quantity. It keeps the
        /// groups where the two are equal and counts the lines in each. When no line is fully
        /// returned there is no row, which the nullable result can represent.
        /// </summary>
        public int? BuscarRequisicaoItemSemSaldo(int codigoRequisicao)
        {
            return _repositorioBase.BuscarPorQuery<int?>(RetornaSqlRequisicaoItemSemSaldo(codigoRequisicao));
        }

        /// <summary>
        /// Reads the movement history of one serial number from the per-user table, ordered by
        /// movement order date.
        /// </summary>
        public IEnumerable<DadosMaterialEstoqueNumeroSerie> ObterMovimentoEstoqueNumeroSerie(string numeroSerie, int codigoUsuario)
        {
            return _repositorioBase.BuscarTodosPorQuery<DadosMaterialEstoqueNumeroSerie>(RetornaSqlMovimentoEstoqueNumeroSerie(numeroSerie, codigoUsuario));
        }

        /// <summary>
        /// Builds, but does not run, the query for the serial numbers of a material available in a
        /// branch. Seven movement sources, plus the registered-serial list when
        /// telaPesquisaNumeroSerieItensVenda is false, are stacked with UNION ALL, and serials that
        /// have already left are then removed.
        /// </summary>
        public string ObterEstoqueNumeroSerie(int codigoMaterial, int codigoFilial, int codigoCliente, bool telaPesquisaNumeroSerieItensVenda = false)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine("SELECT * FROM (");

            // Every branch must return the same nine columns in the same order. The union takes
            // its column names from this first select, so the document code column is named
            // CD_ENTRADA.
            consulta.Append(ObterSqlNotaFiscalEntrada(codigoMaterial, codigoFilial));

            // UNION ALL keeps duplicates. A serial seen in several sources comes back once per
            // source, each with its own TIPO code.
            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlNotasEmitidas(codigoMaterial, codigoFilial));

            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlNotasEmitidasSaidas(codigoMaterial, codigoFilial));

            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlNotasFaturamento(codigoMaterial, codigoFilial));

            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlRequisicoes(codigoMaterial, codigoFilial));

            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlOrdemProducao(codigoMaterial, codigoFilial));

            consulta.AppendLine("UNION ALL");
            consulta.Append(ObterSqlProdutosProduzidos(codigoMaterial, codigoFilial));

            if (!telaPesquisaNumeroSerieItensVenda)
            {
                // Each helper ends its text with a newline, so the "UNION ALL " prefix starts on a
                // fresh line.
                consulta.Append("UNION ALL " + ObterSqlProdutosManuais(codigoMaterial));
            }

            consulta.AppendLine(") AS T WHERE");

            // The NOT EXISTS checks run on the combined rows. A serial found in an exit note,
            // billing note or production-order consumption for the same material and branch
            // (CD_STATUS = 2) is removed from every row, its entry row included.
            consulta.AppendLine(string.Format("    NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS_SAIDAS WHERE DS_NR_SERIE=T.NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {0}) AND (CD_FILIAL = {1}))", codigoMaterial, codigoFilial));
            consulta.AppendLine(string.Format("AND NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_FATURAMENTO WHERE DS_NR_SERIE=T.NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {0}) AND (CD_FILIAL = {1}))", codigoMaterial, codigoFilial));
            consulta.AppendLine(string.Format("AND NOT EXISTS (SELECT DS_NR_SERIE FROM DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO WHERE DS_NR_SERIE=T.NR_SERIE AND ( CD_STATUS = 2 ) AND (CD_MATERIAL = {0}) AND (CD_FILIAL = {1}))", codigoMaterial, codigoFilial));
            // A serial registered in TBL_REGISTRO_ARMAMENTO for the same material is also dropped
            // when the registration belongs to a different client than codigoCliente. Serials
            // registered to that client stay in the result.
            consulta.AppendLine(string.Format("AND NOT EXISTS (SELECT NR_SERIE FROM DBO.TBL_REGISTRO_ARMAMENTO WHERE NR_SERIE=T.NR_SERIE AND (CD_MATERIAL = {0}) AND (CD_CLIENTE <> {1}))", codigoMaterial, codigoCliente));

            return consulta.ToString();
        }

        /// <summary>
        /// Returns the registered serials of a material as 'MAN' rows. The literal zeros take the
        /// document, company, branch and quantity positions so the row matches the nine-column
        /// shape of the other branches.
        /// </summary>
        private string ObterSqlProdutosManuais(int codigoMaterial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   0,");
            consulta.AppendLine(@"   0,");
            consulta.AppendLine(@"   0,");
            consulta.AppendLine(@"   'MAN' AS TIPO,");
            consulta.AppendLine(@"   TBL_MATERIAIS.CD_MATERIAL,");
            consulta.AppendLine(@"   NR_SERIE,");
            consulta.AppendLine(@"   0,");
            consulta.AppendLine(@"   DS_MATERIAL,");
            consulta.AppendLine(@"   DS_UNIDADE");
            consulta.AppendLine(@"FROM TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_ARMAMENTOS_NUMEROS_SERIE_CADASTRADOS.CD_MATERIAL");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS_UNIDADE ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            consulta.AppendLine(@"	WHERE");
            // Only the material is filtered here, with no branch condition, so registered serials
            // appear whatever branch the caller asks for.
            consulta.AppendLine(string.Format(@"   (TBL_MATERIAIS.CD_MATERIAL = {0}) ", codigoMaterial));

            return consulta.ToString();
        }

        /// <summary>
        /// Entry-note branch of the serial union ('NFE'): rows of the entry-note serial view for
        /// the material and branch with CD_STATUS = 2.
        /// </summary>
        private string ObterSqlNotaFiscalEntrada(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_ENTRADA,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'NFE' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTA_FISCAL_ENTRADA ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2)");

            return consulta.ToString();
        }

        /// <summary>
        /// Emitted entry-note branch ('NFOE'), with the same columns and filters as the entry-note
        /// branch but read from the emitted-notes serial view.
        /// </summary>
        private string ObterSqlNotasEmitidas(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_NOTA,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'NFOE' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2)");

            return consulta.ToString();
        }

        /// <summary>
        /// Emitted exit-note branch ('NFOS'). It reads the same view that the first NOT EXISTS
        /// check in ObterEstoqueNumeroSerie tests against.
        /// </summary>
        private string ObterSqlNotasEmitidasSaidas(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_NOTA,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'NFOS' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_EMITIDAS_SAIDAS ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2)");

            return consulta.ToString();
        }

        /// <summary>
        /// Billing-note branch ('NFV'), read from the billing-note serial view under the same
        /// material, branch and status filters.
        /// </summary>
        private string ObterSqlNotasFaturamento(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_LANCAMENTO,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'NFV' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_NOTAS_FATURAMENTO ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2)");

            return consulta.ToString();
        }

        /// <summary>
        /// Requisition branch ('RQ'), read from the requisition serial view under the same filters.
        /// </summary>
        private string ObterSqlRequisicoes(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_REQUISICAO,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'RQ' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_REQUISICAO ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2) ");

            return consulta.ToString();
        }

        /// <summary>
        /// Production-order consumption branch ('OPS'). It reads the view that the third NOT EXISTS
        /// check also tests.
        /// </summary>
        private string ObterSqlOrdemProducao(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_ENTRADA,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'OPS' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2) ");

            return consulta.ToString();
        }

        /// <summary>
        /// Production-order produced-product branch ('OPE'), read from its own serial view under
        /// the same filters.
        /// </summary>
        private string ObterSqlProdutosProduzidos(int codigoMaterial, int codigoFilial)
        {
            var consulta = new StringBuilder();
            consulta.AppendLine(@"SELECT");
            consulta.AppendLine(@"   CD_ENTRADA,");
            consulta.AppendLine(@"   CD_EMPRESA,");
            consulta.AppendLine(@"   CD_FILIAL,");
            consulta.AppendLine(@"   'OPE' AS TIPO,");
            consulta.AppendLine(@"   CD_MATERIAL,");
            consulta.AppendLine(@"   DS_NR_SERIE AS NR_SERIE, ");
            consulta.AppendLine(@"   NR_QUANTIDADE, ");
            consulta.AppendLine(@"   DS_MATERIAL, ");
            consulta.AppendLine(@"   DS_UNIDADE ");
            consulta.AppendLine(@"FROM");
            consulta.AppendLine(@"   DBO.SEL_CONSULTA_ESTOQUE_SERIES_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO ");
            consulta.AppendLine(@"WHERE");
            consulta.AppendLine(string.Format(@"   (CD_MATERIAL = {0}) ", codigoMaterial));
            consulta.AppendLine(string.Format(@"   AND (CD_FILIAL = {0}) ", codigoFilial));
            consulta.AppendLine(@"   AND (CD_STATUS = 2) ");

            return consulta.ToString();
        }

        /// <summary>
        /// SQL for BuscarRequisicaoItemSemSaldo. For example, a line with original 5 and returned 5
        /// has difference 0 and is counted; one with 5 and 2 is not. Lines are counted per distinct
        /// quantity pair, so the result can have several rows.
        /// </summary>
        private string RetornaSqlRequisicaoItemSemSaldo(int codigoRequisicao)
        {
            return new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@"	COUNT(CD_REQUISICAO) AS ITEM_SEM_SALDO")
                .AppendLine(@"FROM")
                .AppendLine(@"	DBO.SEL_REQUISICAO_ITENS")
                .AppendLine(@"WHERE")
                .AppendLine($@"	CD_REQUISICAO = {codigoRequisicao}")
                .AppendLine(@"GROUP BY")
                .AppendLine(@"	CD_REQUISICAO,NR_QUANTIDADE_ORIGINAL,NR_QUANTIDADE_DEVOLVIDA")
                .AppendLine(@"HAVING")
                .AppendLine(@"	NR_QUANTIDADE_ORIGINAL - NR_QUANTIDADE_DEVOLVIDA = 0")
                .ToString();
        }

        /// <summary>
        /// SQL for ObterMovimentoEstoqueNumeroSerie. It translates origin codes into labels and
        /// picks the first non-null document number and date among the sale, purchase and other
        /// columns, checked in that order.
        /// </summary>
        private string RetornaSqlMovimentoEstoqueNumeroSerie(string numeroSerie, int codigoUsuario)
        {
            return new StringBuilder()
                .AppendLine(@"SELECT")
                .AppendLine(@"	DS_ORIGEM AS Origem,")
                .AppendLine(@"	CASE")
                .AppendLine(@"		WHEN DS_ORIGEM = 'NFE       ' THEN 'Nota de Entrada'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'NFV       ' THEN 'Nota de Venda'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'NFOE      ' THEN 'Outra Nota Entrada'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'NFOS      ' THEN 'Outra Nota Saída'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'RQ        ' THEN 'Requisição'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'OPS       ' THEN 'OP Consumo'")
                .AppendLine(@"		WHEN DS_ORIGEM = 'OPE       ' THEN 'OP Produzido'")
                .AppendLine(@"	END AS DescricaoOrigem,")
                .AppendLine(@"	CASE")
                .AppendLine(@"		WHEN NR_DOCUMENTO_VENDA IS NOT NULL THEN NR_DOCUMENTO_VENDA")
                .AppendLine(@"		WHEN NR_DOCUMENTO_COMPRA IS NOT NULL THEN NR_DOCUMENTO_COMPRA")
                .AppendLine(@"		WHEN NR_DOCUMENTO_OUTRA IS NOT NULL THEN NR_DOCUMENTO_OUTRA")
                .AppendLine(@"	END AS Documento,")
                .AppendLine(@"	CASE")
                .AppendLine(@"		WHEN DT_EMISSAO_VENDA IS NOT NULL THEN DT_EMISSAO_VENDA")
                .AppendLine(@"		WHEN DT_ENTRADA_COMPRA IS NOT NULL THEN DT_ENTRADA_COMPRA")
                .AppendLine(@"		WHEN DT_EMISSAO_OUTRA IS NOT NULL THEN DT_EMISSAO_OUTRA")
                .AppendLine(@"	END AS DataEmissao,")
                .AppendLine(@"	DS_ENTIDADE AS Entidade,")
                .AppendLine(@"	DT_ORDEM_MOVIMENTACAO AS DataOrdemMovimentacao")
                .AppendLine(@"FROM")
                .AppendLine(@"	TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE")
                .AppendLine(@"WHERE")
                .AppendLine(@"	DS_NR_SERIE = '" + numeroSerie?.Replace("'", "''") + "'")
                .AppendLine($@"	AND CD_USUARIO = {codigoUsuario}")
                .AppendLine(@"ORDER BY")
                .AppendLine(@"	DT_ORDEM_MOVIMENTACAO ASC")
                .ToString();
        }

        /// <summary>
        /// Builds, but does not run, the query for firearm serials with a positive kardex balance
        /// for one material, branch and company, optionally narrowed to one serial and one
        /// warehouse.
        /// </summary>
        public string ObterQueryEstoqueNumeroSerieArmamento(int codigoMaterial, string codigoAlmoxarifado, int codigoEmpresa, int codigoFilial, string numeroSerie = null)
        {
            var consulta = new StringBuilder();
            // An empty or null serial adds no condition. Otherwise its quotes are doubled and it
            // is matched exactly.
            string complemento = string.IsNullOrEmpty(numeroSerie) ? "" : " AND NR_SERIE = '" + numeroSerie.Replace("'", "''") + "'";
            // A blank warehouse code adds no condition. Otherwise the code is trimmed and compared
            // as a quoted string literal.
            complemento += string.IsNullOrWhiteSpace(codigoAlmoxarifado) ? string.Empty : " AND KARDEX.CD_ALMOXARIFADO = '" + codigoAlmoxarifado.Trim().Replace("'", "''") + "'";

            consulta.AppendLine(@"SELECT KARDEX.NR_SERIE, KARDEX.CD_FILIAL, KARDEX.CD_MATERIAL, MATERIAL.DS_MATERIAL, UNIDADE.DS_UNIDADE");
            consulta.AppendLine(@"FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE AS KARDEX");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS AS MATERIAL ON KARDEX.CD_MATERIAL = MATERIAL.CD_MATERIAL");
            consulta.AppendLine(@"INNER JOIN TBL_MATERIAIS_UNIDADE AS UNIDADE ON MATERIAL.CD_UNIDADE = UNIDADE.CD_UNIDADE");
            consulta.AppendLine(string.Format(@"WHERE KARDEX.CD_FILIAL = {0} AND KARDEX.CD_EMPRESA = {1} AND KARDEX.CD_MATERIAL = {2} {3}", codigoFilial, codigoEmpresa, codigoMaterial, complemento));
            consulta.AppendLine(@"GROUP BY KARDEX.NR_SERIE, KARDEX.CD_FILIAL, KARDEX.CD_MATERIAL, MATERIAL.DS_MATERIAL, UNIDADE.DS_UNIDADE");
            // Entries minus exits are summed per serial, and only a positive balance is kept. Two
            // entries of 1 and one exit of 1 give 1 and stay; one entry and one exit give 0 and
            // drop out.
            consulta.AppendLine(@"HAVING SUM(NR_ENTRADA - NR_SAIDA) > 0");

            return consulta.ToString();
        }
    }
}
