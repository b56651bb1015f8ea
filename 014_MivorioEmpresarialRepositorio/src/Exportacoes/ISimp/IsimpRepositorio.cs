/*
 * Builds and runs two SQL Server queries that turn one company's finalized production orders in a
 * date range into RegistroMovimentacao rows, optionally narrowed to one branch. The entry query
 * yields one row per produced product and the exit query one row per consumption record. Both
 * share the same select list, joins and filters, and differ only in the detail table and in how
 * quantity and unit value are read. Each method assembles its statement in a StringBuilder and
 * hands the text to the injected repository, so calls need no order and share nothing but that
 * repository.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.ISimp;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.ISimp
{
    public class IsimpRepositorio
    {
        #region Campos

        /// <summary>
        /// Runs every query this class builds. It is set once in the constructor and read by both
        /// methods.
        /// </summary>
        private readonly IRepositorioBase _repositorio;

        #endregion

        #region Construtores

        /// <summary>
        /// Stores the repository without a null check, so a null argument only fails later, when a
        /// method calls BuscarTodosPorQuery on it.
        /// </summary>
        public IsimpRepositorio(IRepositorioBase repositorio)
            => _repositorio = repositorio;

        #endregion

        /// <summary>
        /// Entry movements: one row per TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO line of each
        /// qualifying order. The filters match ObterMovimentacoesSaidaOrdemProducao, so a change to
        /// the period, company or status rules usually has to be made in both.
        /// </summary>
        public IEnumerable<RegistroMovimentacao> ObterMovimentacoesEntradaOrdemProducao(DateTime dataInicio, DateTime dataFinal, int codigoEmpresa, int? codigoFilia)
        {
            var sb = new StringBuilder();

            sb.AppendLine("SELECT TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.NR_REGISTRO_ANP AS AgenteReguladoInformante,");
            // The reference month and the operation date both come from the finalization date,
            // which the WHERE filter also uses, so each order appears in the period in which it
            // was finalized.
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS MesReferencia,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.CD_OPERACAO_PRODUCAO_ANP AS CodigoOperacao,");
            sb.AppendLine("\tTBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.NR_INSTALACAO_ANP AS CodigoInstalacao1,");
            sb.AppendLine("\tTBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS.NR_INSTALACAO_ANP AS CodigoInstalacao2,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.CD_MATERIAL_ANP AS CodigoProdutoOperado,");
            // From here to ChaveAcessoNotaFiscal, every literal column has the same value on every
            // row and in both methods. Only the municipality, activity, invoice number, date,
            // density and conversion columns come from data.
            sb.AppendLine("\t9 AS CodigoModalUtilizadoMovimentacao,");
            sb.AppendLine("\t0 AS CodigoVeiculoUtilizadoModal,");
            sb.AppendLine("\t0 AS IdentificacaoTerceiroEnvolvidoNaOperacao,");
            // ISNULL turns a client with no city, or a city without CD_ANP, into 0 instead of
            // NULL. This matters because TBL_ENDERECO_CIDADES is left-joined.
            sb.AppendLine("\tISNULL(TBL_ENDERECO_CIDADES.CD_ANP, 0) AS CodigoMunicipio,");
            sb.AppendLine("\tISNULL(TBL_ATIVIDADE_FEDERAL.NR_CNAE_ANP, 0) AS CodigoAtividadeEconomicaTerceiro,");
            sb.AppendLine("\t1554 AS CodigoPais,");
            sb.AppendLine("\t0 AS NumeroLicencaImportacao,");
            sb.AppendLine("\t0 AS NumeroDeclaracaoImportacao,");
            // NumeroNotaFiscal receives the production order's CD_ENTRADA, which is the value the
            // detail join matches on.
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA AS NumeroNotaFiscal,");
            sb.AppendLine("\t6 AS CodigoSerieNotaFiscal,");
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataOperacaoComercial,");
            sb.AppendLine("\t0 AS CodigoServicoAcordado,");
            sb.AppendLine("\t0 AS CodigoCaracteristicaFisicoQuimicoProduto,");
            sb.AppendLine("\t0 AS CodigoMetodoUtilizadoAfericaoCaracteristica,");
            sb.AppendLine("\t0 AS ValorEncontradoCaracteristica,");
            sb.AppendLine("\t0 AS CodigoProduto,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.NR_MASSA_ANP AS MassaEpecificaProduto,");
            sb.AppendLine("\t0 AS RecepienteGLP,");
            sb.AppendLine("\t0 AS ChaveAcessoNotaFiscal,");
            sb.AppendLine("\tVL_CONVERSAO_UNIDADE_ISIMP AS ValorConversaoUnidadeIsimp,");
            // Quantity and unit value are read directly from the produced-product line. The exit
            // query instead derives its unit value from a total.
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS QuantidadeItem,");
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.VL_UNITARIO_CUSTO_CONSUMO AS ValorUnitario");

            sb.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            // Inner joins from here down to TBL_ENTIDADES_NOTAS drop an order with no produced
            // line, no material data, no branch entity, no branch additional data or no client
            // entity.
            sb.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sb.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL");
            sb.AppendLine("JOIN TBL_MATERIAIS_DADOS_ADICIONAIS ON TBL_MATERIAIS_DADOS_ADICIONAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // Because this condition sits in an inner join, materials whose
            // CD_OPERACAO_PRODUCAO_ANP is zero, negative or NULL never appear in the result.
            sb.AppendLine("   AND TBL_MATERIAIS_DADOS_ADICIONAIS.CD_OPERACAO_PRODUCAO_ANP > 0");
            sb.AppendLine("JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_ORDEM_PRODUCAO.CD_FILIAL");
            sb.AppendLine("JOIN TBL_ENTIDADES TBL_ENTIDADES_FILIAIS ON TBL_ENTIDADES_FILIAIS.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sb.AppendLine("JOIN TBL_ENTIDADES_DADOS_ADICIONAIS TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS ON TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES_FILIAIS.CD_ENTIDADE");
            sb.AppendLine("JOIN TBL_ENTIDADES TBL_ENTIDADES_NOTAS ON TBL_ENTIDADES_NOTAS.CD_ENTIDADE = TBL_ORDEM_PRODUCAO.CD_CLIENTE");
            // Left joins keep the row when the client has no additional data, city or federal
            // activity. CodigoInstalacao2 can then be NULL, while the city and activity codes fall
            // back to 0 through ISNULL.
            sb.AppendLine("LEFT JOIN TBL_ENTIDADES_DADOS_ADICIONAIS TBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS ON TBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS.CD_ENTIDADE = TBL_ORDEM_PRODUCAO.CD_CLIENTE");
            sb.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES_NOTAS.CD_CIDADE");
            sb.AppendLine("LEFT JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL = TBL_ENTIDADES_NOTAS.CD_ATIVIDADE_FEDERAL");

            // Only orders whose CD_STATUS equals 2 are exported.
            sb.AppendLine("WHERE TBL_ORDEM_PRODUCAO.CD_STATUS = 2");
            // ToString("s") writes both bounds in the sortable yyyy-MM-ddTHH:mm:ss pattern.
            // BETWEEN includes both ends, and the time of day takes part in the comparison.
            sb.AppendLine($"   AND TBL_ORDEM_PRODUCAO.DT_FINALIZACAO BETWEEN '{dataInicio.ToString("s")}' AND '{dataFinal.ToString("s")}'");
            sb.AppendLine($"   AND TBL_ORDEM_PRODUCAO.CD_EMPRESA = {codigoEmpresa}");
            // When codigoFilia is null, only a blank line is appended and all branches of the
            // company are included. Otherwise the filter limits rows to that branch.
            sb.AppendLine(codigoFilia is null ? "" : $"AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {codigoFilia}");

            // The assembled text is passed as-is, with no parameters, so every value must already
            // be embedded in it.
            return _repositorio.BuscarTodosPorQuery<RegistroMovimentacao>(sb.ToString());
        }

        /// <summary>
        /// Exit movements: one row per TBL_ORDEM_PRODUCAO_CONSUMO record of each qualifying order.
        /// The select list, joins and filters mirror the entry query except for the detail table
        /// and the quantity and value columns.
        /// </summary>
        public IEnumerable<RegistroMovimentacao> ObterMovimentacoesSaidaOrdemProducao(DateTime dataInicio, DateTime dataFinal, int codigoEmpresa, int? codigoFilia)
        {
            var sb = new StringBuilder();

            sb.AppendLine("SELECT TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.NR_REGISTRO_ANP AS AgenteReguladoInformante,");
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS MesReferencia,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.CD_OPERACAO_PRODUCAO_ANP AS CodigoOperacao,");
            sb.AppendLine("\tTBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.NR_INSTALACAO_ANP AS CodigoInstalacao1,");
            sb.AppendLine("\tTBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS.NR_INSTALACAO_ANP AS CodigoInstalacao2,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.CD_MATERIAL_ANP AS CodigoProdutoOperado,");
            sb.AppendLine("\t9 AS CodigoModalUtilizadoMovimentacao,");
            sb.AppendLine("\t0 AS CodigoVeiculoUtilizadoModal,");
            sb.AppendLine("\t0 AS IdentificacaoTerceiroEnvolvidoNaOperacao,");
            sb.AppendLine("\tISNULL(TBL_ENDERECO_CIDADES.CD_ANP, 0) AS CodigoMunicipio,");
            sb.AppendLine("\tISNULL(TBL_ATIVIDADE_FEDERAL.NR_CNAE_ANP, 0) AS CodigoAtividadeEconomicaTerceiro,");
            sb.AppendLine("\t1554 AS CodigoPais,");
            sb.AppendLine("\t0 AS NumeroLicencaImportacao,");
            sb.AppendLine("\t0 AS NumeroDeclaracaoImportacao,");
            // The invoice number is again the order's CD_ENTRADA, here read through the
            // consumption record that joins on it.
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA AS NumeroNotaFiscal,");
            sb.AppendLine("\t6 AS CodigoSerieNotaFiscal,");
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataOperacaoComercial,");
            sb.AppendLine("\t0 AS CodigoServicoAcordado,");
            sb.AppendLine("\t0 AS CodigoCaracteristicaFisicoQuimicoProduto,");
            sb.AppendLine("\t0 AS CodigoMetodoUtilizadoAfericaoCaracteristica,");
            sb.AppendLine("\t0 AS ValorEncontradoCaracteristica,");
            sb.AppendLine("\t0 AS CodigoProduto,");
            sb.AppendLine("\tTBL_MATERIAIS_DADOS_ADICIONAIS.NR_MASSA_ANP AS MassaEpecificaProduto,");
            sb.AppendLine("\t0 AS RecepienteGLP,");
            sb.AppendLine("\t0 AS ChaveAcessoNotaFiscal,");
            sb.AppendLine("\tVL_CONVERSAO_UNIDADE_ISIMP AS ValorConversaoUnidadeIsimp,");
            // The pointed consumption quantity fills QuantidadeItem, in place of the produced
            // quantity used by the entry query.
            sb.AppendLine("\tTBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA AS QuantidadeItem,");
            // Average unit cost is the pointed total divided by NR_QUANTIDADE_APONTADA, e.g.
            // 150.00 over 3 gives 50.00 per unit; a row with zero quantity reports a unit value
            // of 0.
            sb.AppendLine("\tISNULL(TBL_ORDEM_PRODUCAO_CONSUMO.VL_CUSTO_TOTAL_QUANTIDADE_APONTADA / NULLIF(NR_QUANTIDADE_APONTADA, 0), 0) AS ValorUnitario");

            sb.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            // The inner join keeps only orders with at least one consumption record. An order
            // yields one row per record, so a material consumed in several records appears several
            // times.
            sb.AppendLine("JOIN TBL_ORDEM_PRODUCAO_CONSUMO ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sb.AppendLine("JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL");
            sb.AppendLine("JOIN TBL_MATERIAIS_DADOS_ADICIONAIS ON TBL_MATERIAIS_DADOS_ADICIONAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sb.AppendLine("   AND TBL_MATERIAIS_DADOS_ADICIONAIS.CD_OPERACAO_PRODUCAO_ANP > 0");
            sb.AppendLine("JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_ORDEM_PRODUCAO.CD_FILIAL");
            sb.AppendLine("JOIN TBL_ENTIDADES TBL_ENTIDADES_FILIAIS ON TBL_ENTIDADES_FILIAIS.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sb.AppendLine("JOIN TBL_ENTIDADES_DADOS_ADICIONAIS TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS ON TBL_ENTIDADES_DADOS_ADICIONAIS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES_FILIAIS.CD_ENTIDADE");
            sb.AppendLine("JOIN TBL_ENTIDADES TBL_ENTIDADES_NOTAS ON TBL_ENTIDADES_NOTAS.CD_ENTIDADE = TBL_ORDEM_PRODUCAO.CD_CLIENTE");
            sb.AppendLine("LEFT JOIN TBL_ENTIDADES_DADOS_ADICIONAIS TBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS ON TBL_ENTIDADES_DADOS_ADICIONAIS_NOTAS.CD_ENTIDADE = TBL_ORDEM_PRODUCAO.CD_CLIENTE");
            sb.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES_NOTAS.CD_CIDADE");
            sb.AppendLine("LEFT JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL = TBL_ENTIDADES_NOTAS.CD_ATIVIDADE_FEDERAL");

            // The status, period, company and optional branch filters repeat those of the entry
            // query. Keeping them identical is what lets both queries cover the same set of
            // orders.
            sb.AppendLine("WHERE TBL_ORDEM_PRODUCAO.CD_STATUS = 2");
            sb.AppendLine($"   AND TBL_ORDEM_PRODUCAO.DT_FINALIZACAO BETWEEN '{dataInicio.ToString("s")}' AND '{dataFinal.ToString("s")}'");
            sb.AppendLine($"   AND TBL_ORDEM_PRODUCAO.CD_EMPRESA = {codigoEmpresa}");
            // A null codigoFilia leaves the query covering every branch of the company.
            sb.AppendLine(codigoFilia is null ? "" : $"AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {codigoFilia}");

            // The rows are returned through the same repository call as entries, typed as
            // RegistroMovimentacao.
            return _repositorio.BuscarTodosPorQuery<RegistroMovimentacao>(sb.ToString());
        }
    }
}
