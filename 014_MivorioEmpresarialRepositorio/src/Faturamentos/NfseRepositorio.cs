/*
 * Reads and writes the Nfse data of one note row in TBL_NOTAS_FATURAMENTO, keyed by CD_LANCAMENTO
 * and in most queries also by company and branch codes. The Gerar... methods build SQL text with
 * the integer keys interpolated into it. The public Buscar and Obter methods pass that text to the
 * injected IRepositorioBase, which runs it and maps the column aliases onto the requested entity
 * type. The service query is assembled from fragments, and two of them query the database while it
 * is being built, through ObterCodigoRaisTomador, to pick city-specific expressions. The Atualizar
 * methods update TBL_NOTAS_FATURAMENTO and TBL_NFSE_CONFIGURACOES, mostly sending text and byte
 * values as Dapper parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Entities.Padroes;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.IntegracaoNfse.Entidades;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    /// <summary>
    /// Repository for the Nfse queries and updates. It hands repositorioBase to RepositorioBasico
    /// and also keeps its own reference, and every query and command in this class runs through
    /// that reference. The class holds no other state, so one instance can serve several launches
    /// in a row.
    /// </summary>
    public class NfseRepositorio : RepositorioBasico
    {
        /// <summary>
        /// Runs all SQL in this class and is set only in the constructor. BuscarPorQuery maps one
        /// result, BuscarTodosPorQuery maps a sequence, BuscarPorQueryGerador receives only a
        /// condition text, and the ExecutarComando variants run statements.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;

        public NfseRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        /// <summary>
        /// Builds the header query for one note, filtered by launch, company and branch. BuscarNfse
        /// runs it, and AtualizarJsonLancamento reads only JsonNfse from the result. The inner
        /// joins drop the row when the customer, the first service item, its material or CME, the
        /// company tax row or the series is missing. Configuration, AIDF and service-city columns
        /// come from left joins and may be NULL. OptanteSimplesNacional is 1 only when
        /// CD_TRIBUTACAO = 3. ValorTotalImpostoRetido adds product and service withholding, so
        /// 10.00 + 5.50 = 15.50, and it becomes NULL when either side is NULL.
        /// </summary>
        private string GerarSqlPesquisaDadosNfse(int codigolancamento, int codigoEmpresa, int codigoFilial)
        {
            // The service-item join is limited to CD_ITEM = 1, so the location and CME columns
            // describe only that item even when the note has more. Both municipality CASEs use the
            // same order. When NR_TRIBUTACAO_ISSQN is in the listed set, the material's service
            // city comes first, then the note's service city, then the provider entity's city when
            // its CD_CIDADE > 0, and NULL when none applies. Any other code uses the note's
            // service city from the final left join. DataEmissao and DataCompetencia both read
            // DT_EMISSAO.
            return new StringBuilder()
                .AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS NumeroRps,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.NR_LOTE_NFSE AS NumeroLote,")
                .AppendLine("       TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS Serie,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.DS_OBS AS Observacao,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataEmissao,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataCompetencia,")
                .AppendLine("       TBL_CME.NR_TRIBUTACAO_ISSQN AS NaturezaOperacao,")
                .AppendLine("       CASE WHEN TBL_IMPOSTOS.CD_TRIBUTACAO = 3 THEN 1 ELSE 0 END AS OptanteSimplesNacional,")
                .AppendLine("       TBL_NFSE_CONFIGURACOES.NR_REGIME_TRIBUTACAO AS RegimeEspecialTributacao,")
                .AppendLine("       CASE WHEN TBL_CME.NR_TRIBUTACAO_ISSQN IN (1, 2, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120) THEN")
                .AppendLine("               CASE WHEN TBL_MATERIAIS.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADES.CD_RAIS FROM TBL_MATERIAIS MATERIAIS JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = MATERIAIS.CD_MUNICIPIO_SERVICO WHERE MATERIAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL)")
                .AppendLine("                    WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADE.CD_RAIS FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES  CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)")
                .AppendLine("                    WHEN ENTIDADE_PRESTADOR.CD_CIDADE > 0 THEN (SELECT CIDADES.CD_RAIS FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = ENTIDADE_PRESTADOR.CD_ENTIDADE)")
                .AppendLine("               END ")
                .AppendLine("           ELSE TBL_ENDERECO_CIDADES.CD_RAIS")
                .AppendLine("       END AS CodigoMunicipioPrestacaoServico, ")
                .AppendLine("       CASE WHEN TBL_CME.NR_TRIBUTACAO_ISSQN IN (1, 2, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120) THEN")
                .AppendLine("               CASE WHEN TBL_MATERIAIS.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADES.DS_CIDADE FROM TBL_MATERIAIS MATERIAIS JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = MATERIAIS.CD_MUNICIPIO_SERVICO WHERE MATERIAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL)")
                .AppendLine("                    WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADE.DS_CIDADE FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES  CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)")
                .AppendLine("                    WHEN ENTIDADE_PRESTADOR.CD_CIDADE > 0 THEN (SELECT CIDADES.DS_CIDADE FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = ENTIDADE_PRESTADOR.CD_ENTIDADE)")
                .AppendLine("               END ")
                .AppendLine("           ELSE TBL_ENDERECO_CIDADES.DS_CIDADE")
                .AppendLine("       END AS DescricaoMunicipioPrestacaoServico, ")
                .AppendLine("       CASE")
                .AppendLine("           WHEN TBL_CME.NR_TRIBUTACAO_ISSQN = 1 THEN 1")
                .AppendLine("           ELSE 0")
                .AppendLine("       END AS UsaTributacaoIssqnNfse1,")
                .AppendLine("       0 AS IncentivadorCultural,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO_NOTA_FACIL AS CodigoLancamentoNotaFacil,")
                .AppendLine("       TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.NR_COD_VERIFICACAO_AIDF as CodigoAutorizacaoEmissaoDocumentosFiscais,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.IM_JSON_ENVIO_NFSE AS JsonNfse,")
                .AppendLine("       TBL_CME.X_INDICADOR_INCENTIVO_ISS AS incentivoFiscal,")
                .AppendLine("       TBL_NFSE_CONFIGURACOES.NR_SIMPLES_NACIONAL AS simplesNacional,")
                .AppendLine("       TBL_NFSE_CONFIGURACOES.NR_SIMPLES_NACIONAL_REGIME_APURACAO AS regimeApuracaoTributaria,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_TRIBUTOS_NF_ESTADUAL AS ValorTotalTributacaoEstadual,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_TRIBUTOS_NF_FEDERAL AS ValorTotalTributacaoFederal,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_TRIBUTOS_NF_MUNICIPAL AS ValorTotalTributacaoMunicipal,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_DESCONTO_SERVICOS AS ValorDescontoCondicional,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_IMPOSTO_RETIDO_SERVICOS AS ValorImpostoRetidoServico,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_CBS AS ValorTotalCbs,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_BASE_CBS AS ValorTotalBaseCalculoIbsCbs,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_IBS_MUNICIPAL AS ValorTotalIbsMunicipal,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_IMPOSTO_SELETIVO AS ValorTotalImpostoSeletivo,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_BASE_IMPOSTO_SELETIVO AS ValorTotalBaseCalculoImpostoSeletivo,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_IBS_ESTADUAL AS ValorTotalIbsEstadual,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_DIFERIMENTO_CBS AS ValorTotalDiferimentoCbs,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_TOTAL AS ValorTotalNota,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.VL_IMPOSTO_RETIDO_PRODUTOS + TBL_NOTAS_FATURAMENTO.VL_IMPOSTO_RETIDO_SERVICOS AS ValorTotalImpostoRetido,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.NR_CHAVE_NFE AS ChaveNotaFiscal")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_NOTAS_FATURAMENTO.CD_CLIENTE = TBL_ENTIDADES.CD_ENTIDADE")
                .AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO AND TBL_NOTAS_FATURAMENTO_SERVICOS.CD_ITEM = 1")
                .AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO = TBL_MATERIAIS.CD_MATERIAL")
                .AppendLine("INNER JOIN TBL_CME ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_CME = TBL_CME.CD_CME")
                .AppendLine("INNER JOIN TBL_EMPRESAS ON TBL_EMPRESAS.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA")
                .AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS.CD_EMPRESA = TBL_EMPRESAS_FILIAIS.CD_EMPRESA")
                .AppendLine("INNER JOIN TBL_ENTIDADES AS ENTIDADE_PRESTADOR ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = ENTIDADE_PRESTADOR.CD_ENTIDADE")
                .AppendLine("LEFT JOIN TBL_NFSE_CONFIGURACOES ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL AND")
                .AppendLine("                                    TBL_EMPRESAS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA")
                .AppendLine("INNER JOIN TBL_IMPOSTOS ON TBL_EMPRESAS.CD_EMPRESA = TBL_IMPOSTOS.CD_EMPRESA")
                .AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF ON TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA AND")
                .AppendLine("                                                  TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL AND")
                .AppendLine("                                                  TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.NR_RPS_AIDF = TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO")
                .AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON TBL_NOTAS_FATURAMENTO.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE")
                .AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES ON TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO = TBL_ENDERECO_CIDADES.CD_CIDADE")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigolancamento}")
                .AppendLine($"AND TBL_EMPRESAS.CD_EMPRESA = {codigoEmpresa}")
                .AppendLine($"AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}")
                .ToString();
        }

        /// <summary>
        /// Builds the RPS identification query (number, lot, series, AIDF verification code) used
        /// by BuscarIndentificacaoRps. The AIDF join matches company, branch and NR_RPS_AIDF =
        /// NR_DOCUMENTO, so the code is NULL when no AIDF row exists for that RPS number. The RIGHT
        /// JOIN keeps series rows, but the WHERE on the note's CD_LANCAMENTO discards any series
        /// row without that note. Only series joined to the launch come back.
        /// </summary>
        private string GerarSqlPesquisaDadosIdentificacaoNfse(int codigolancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS Numero,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO.NR_LOTE_NFSE AS NumeroLote,")
                .AppendLine("       TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS Serie,")
                .AppendLine("       TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.NR_COD_VERIFICACAO_AIDF as CodigoAutorizacaoEmissaoDocumentosFiscais")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF ON TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA AND")
                .AppendLine("                                                  TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL AND")
                .AppendLine("                                                  TBL_EMPRESAS_FILIAIS_SERIE_NFSE_AIDF.NR_RPS_AIDF = TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO")
                .AppendLine("RIGHT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON TBL_NOTAS_FATURAMENTO.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigolancamento}")
                .ToString();
        }

        /// <summary>
        /// Builds the address query for one entity, read by BuscarEndereco. City, state and country
        /// are inner joins, so an entity without a complete city chain returns no row. Hyphens are
        /// removed from Cep in SQL, so 12345-678 becomes 12345678. The city row also supplies Uf,
        /// the national tax code, the ISS rate, the Nfse city code and X_ESTRANGEIRA as
        /// Estrangeiro.
        /// </summary>
        private string GerarSqlPesquisaEndereco(int codigoEntidade)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_ENTIDADES.CD_ENTIDADE AS CodigoEntidade,")
                .AppendLine("       TBL_ENTIDADES.DS_ENDERECO AS Logradouro,")
                .AppendLine("       TBL_ENTIDADES.NR_NUMERO AS Numero,")
                .AppendLine("       TBL_ENTIDADES.DS_BAIRRO AS Bairro,")
                .AppendLine("       TBL_ENTIDADES.DS_COMPLEMENTO AS Complemento,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_CIDADE AS DescricaoMunicipio,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,")
                .AppendLine("       TBL_ENDERECO_PAIS.CD_PAIS_BACEN AS CodigoPais,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_UF AS Uf,")
                .AppendLine("       REPLACE(TBL_ENTIDADES.NR_CEP, '-', '') AS Cep,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_CODIGO_TRIBUTACAO_NFSE AS CodigoTributacaoNacional,")
                .AppendLine("       TBL_ENDERECO_CIDADES.AL_ISS AS AliquotaISS,")
                .AppendLine("       TBL_ENDERECO_ESTADOS.DS_ESTADO AS DescricaoEstado,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_CODIGO_NFSE as CodigoCidadeNfse,")
                .AppendLine("       TBL_ENDERECO_CIDADES.X_ESTRANGEIRA as Estrangeiro")
                .AppendLine("FROM TBL_ENTIDADES")
                .AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO")
                .AppendLine("INNER JOIN TBL_ENDERECO_PAIS ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS")
                .AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}")
                .ToString();
        }

        /// <summary>
        /// Builds the query for the entity linked to a launch through CD_INTERMEDIARIO_SERVICO,
        /// read by BuscarEntidadeIntermediario. Both joins are inner, so a launch with no
        /// intermediary, or one whose entity has no city, yields no row. CpfCnpj is read directly,
        /// without the CASE from ValidarCpfCnpjEstrangeiro, and there are no CNAE or classification
        /// columns.
        /// </summary>
        private string GerarSqlPesquisaBuscarIntermediario(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_ENTIDADES.CD_ENTIDADE AS CodigoEntidade,")
                .AppendLine("       TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,")
                .AppendLine("       TBL_ENTIDADES.DS_FANTASIA AS Fantasia,")
                .AppendLine("       TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,")
                .AppendLine("       TBL_ENTIDADES.NR_INSCMUNICIPAL AS InscricaoMunicipal,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,")
                .AppendLine("       TBL_ENTIDADES.NR_TELEFONE AS telefone,")
                .AppendLine("       TBL_ENTIDADES.NR_DDD AS telefoneDdd,")
                .AppendLine("       TBL_ENTIDADES.DS_EMAIL AS email,")
                .AppendLine("       TBL_ENTIDADES.X_RETEM_ISS as RetemIss")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_INTERMEDIARIO_SERVICO")
                .AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}")
                .ToString();
        }

        /// <summary>
        /// Public builder for the query on the SEL_NOTAS_FATURAMENTO_SERVICOS view, run by
        /// BuscarObraConstrucaoCivil. Only the launch filters it, and the caller maps the result
        /// onto a single ObraNfse.
        /// </summary>
        public string GerarSqlPesquisaBuscarObra(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("	CD_OBRA AS Codigo,")
                .AppendLine("	NR_CD_ART AS CodigoObra,")
                .AppendLine("	NR_CD_OBRA AS CodigoART,")
                .AppendLine("	DS_OBRA AS DescricaoObra")
                .AppendLine("FROM SEL_NOTAS_FATURAMENTO_SERVICOS")
                .AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}")
                .ToString();
        }

        /// <summary>
        /// Builds the customer (CD_CLIENTE) entity query. It writes the FROM tail and hands it to
        /// GerarSqlPesquisaEntidade, which supplies the SELECT list and the FROM keyword. The tail
        /// must start with a table name. It must also expose TBL_ENTIDADES, TBL_ENDERECO_CIDADES,
        /// TBL_ATIVIDADE_FEDERAL and TBL_ENTIDADES_CLASSIFICACAO under those names, because the
        /// shared select list reads them. The activity and classification joins are left joins
        /// here, so a customer without CNAE or classification still returns a row, with NULLs in
        /// those columns.
        /// </summary>
        private string GerarSqlPesquisaTomador(int codigoLancamento)
        {
            var condicoesTomador = new StringBuilder();
            condicoesTomador.AppendLine("TBL_NOTAS_FATURAMENTO");
            condicoesTomador.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            condicoesTomador.AppendLine("LEFT JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            condicoesTomador.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            condicoesTomador.AppendLine("LEFT JOIN TBL_ENTIDADES_CLASSIFICACAO ON TBL_ENTIDADES_CLASSIFICACAO.CD_CLASSIFICACAO = TBL_ENTIDADES.CD_CLASSIFICACAO");
            // The launch key is the only filter, and the note row holds a single CD_CLIENTE, so
            // the customer row comes back when its city exists.
            condicoesTomador.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            return GerarSqlPesquisaEntidade(condicoesTomador.ToString());
        }

        /// <summary>
        /// Provider counterpart of GerarSqlPesquisaTomador. The tail starts at the branch row for
        /// the company and branch and joins the branch entity. Here the federal activity join is
        /// inner, so a provider entity without CD_ATIVIDADE_FEDERAL produces no row, whereas a
        /// customer without it still does.
        /// </summary>
        private string GerarSqlPesquisaPrestador(int codigoEmpresa, int codigoFilial)
        {
            var condicoesTomador = new StringBuilder();
            // The fragment starts at TBL_EMPRESAS_FILIAIS, right after the FROM that
            // GerarSqlPesquisaEntidade writes. The variable keeps the name condicoesTomador even
            // though it builds the provider tail.
            condicoesTomador.AppendLine("TBL_EMPRESAS_FILIAIS ");
            condicoesTomador.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            condicoesTomador.AppendLine("INNER JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            condicoesTomador.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            condicoesTomador.AppendLine("LEFT JOIN TBL_ENTIDADES_CLASSIFICACAO ON TBL_ENTIDADES_CLASSIFICACAO.CD_CLASSIFICACAO = TBL_ENTIDADES.CD_CLASSIFICACAO");
            // Company and branch together select the branch row. Its CD_ENTIDADE is the entity
            // whose data is returned.
            condicoesTomador.AppendLine($"WHERE TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {codigoEmpresa} and TBL_EMPRESAS_FILIAIS.cd_filial = {codigoFilial}");
            return GerarSqlPesquisaEntidade(condicoesTomador.ToString());
        }

        /// <summary>
        /// Builds a query for only the phone, area code and e-mail of one entity, used by
        /// BuscarEntidadeContato. It has no joins, so the entity needs no city to be found.
        /// </summary>
        private string GerarSqlPesquisaContato(int codigoEntidade)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_ENTIDADES.NR_TELEFONE AS telefone,")
                .AppendLine("       TBL_ENTIDADES.NR_DDD AS telefoneDdd,")
                .AppendLine("       TBL_ENTIDADES.DS_EMAIL AS email")
                .AppendLine("FROM TBL_ENTIDADES ")
                .AppendLine($"WHERE TBL_ENTIDADES.CD_ENTIDADE = {codigoEntidade}")
                .ToString();
        }

        /// <summary>
        /// Shared SELECT list for the customer and provider lookups. condicoesPesquisa is appended
        /// unchanged after a FROM line, so it must be a complete table-and-join fragment ending
        /// with its WHERE. The aliases here are what map onto EntidadeNfse, so renaming one changes
        /// which property is filled. The CpfCnpj line comes from ValidarCpfCnpjEstrangeiro and
        /// carries its own trailing comma, which keeps the list well formed.
        /// </summary>
        private string GerarSqlPesquisaEntidade(string condicoesPesquisa)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_ENTIDADES.CD_ENTIDADE AS CodigoEntidade,")
                .AppendLine("       TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,")
                .AppendLine("       TBL_ENTIDADES.DS_FANTASIA AS Fantasia,")
                .AppendLine(ValidarCpfCnpjEstrangeiro() ?? "")
                .AppendLine("       TBL_ENTIDADES.NR_INSCMUNICIPAL AS InscricaoMunicipal,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,")
                .AppendLine("       TBL_ENTIDADES.NR_TELEFONE AS telefone,")
                .AppendLine("       TBL_ENTIDADES.NR_DDD AS telefoneDdd,")
                .AppendLine("       TBL_ENTIDADES.DS_EMAIL AS email,")
                .AppendLine("       TBL_ENTIDADES.X_RETEM_ISS as RetemIss,")
                .AppendLine("       TBL_ATIVIDADE_FEDERAL.NR_CNAE as CodigoCnae,")
                .AppendLine("       TBL_ENTIDADES_CLASSIFICACAO.NR_TIPO_CLASSFICACAO as ConsumidorFinal,")
                .AppendLine("       TBL_ENTIDADES_CLASSIFICACAO.X_GERA_GRUPO_DESTINATARIO_NFCE AS GerarGrupoDestinatario")
                .AppendLine("FROM")
                .Append(condicoesPesquisa)
                .ToString();
        }

        /// <summary>
        /// Returns the CpfCnpj select-list line for GerarSqlPesquisaEntidade. When NR_CPFCNPJ
        /// equals the literal in the CASE, the column comes back NULL; otherwise the stored value
        /// passes through. It always returns this fixed text, including the indentation and the
        /// trailing comma.
        /// </summary>
        private string ValidarCpfCnpjEstrangeiro()
        {
            return "       CASE WHEN TBL_ENTIDADES.NR_CPFCNPJ = '00.000.000/0000-00' THEN NULL ELSE TBL_ENTIDADES.NR_CPFCNPJ END AS CpfCnpj,";
        }

        /// <summary>
        /// Builds the per-item service query behind BuscarServicosNfse. It returns rows for each
        /// TBL_NOTAS_FATURAMENTO_SERVICOS line of the launch, with values, rates, retention flags,
        /// rule columns, service location, works address and IBS/CBS data. emissaoViaNotaFacil
        /// picks one of two blocks of tax columns. isNotaNacional picks how the service
        /// municipality is resolved. codigoRaisCidade switches two city-specific expressions. Every
        /// select line except the last ends with a comma, so any inserted line must follow that
        /// pattern.
        /// </summary>
        private string GerarSqlPesquisaServicos(int codigoLancamento, bool emissaoViaNotaFacil, bool isNotaNacional, int codigoRaisCidade = 0)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO As CodigoLancamento,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.CD_ID As CodigoId,");
            sql.AppendLine("       TBL_MATERIAIS.CD_MATERIAL As CodigoServico,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL AS ValorServico,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_UNITARIO AS ValorUnitario,");
            // The deductions fragment depends on its own lookup. ObterValorDeducoes calls
            // ObterCodigoRaisTomador, which queries the database while this SQL is still being
            // built. Its result decides which of the aliases ValorDeducoes and ValorTotalDeducoes
            // carry which expression.
            sql.AppendLine(ObterValorDeducoes(codigoLancamento));
            // Columns for the emissaoViaNotaFacil path. ValorCofins, ValorPis, ValorCsll and
            // ValorIr read the retained columns, while ValorInss reads VL_INSS rather than
            // VL_INSS_RETIDO.
            if (emissaoViaNotaFacil)
            {
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO AS ValorCofins,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO AS ValorPis,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO AS ValorCsll,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS AS ValorInss,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO AS ValorIr,");

                // For codigoRaisCidade 3504602, VL_ISS and VL_ISS_RETIDO pass through
                // dbo.ARREDONDAMENTOABNT with 2 as the second argument, after NULL is replaced by
                // 0. A NULL VL_ISS therefore goes into the function as 0 rather than staying NULL.
                // Other cities get the stored value unchanged, NULL included. The same test
                // repeats for ValorIssRetido below.
                if (codigoRaisCidade == 3504602)
                {
                    sql.AppendLine("    dbo.ARREDONDAMENTOABNT(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS,0), 2) AS ValorIss,");
                }
                else
                {
                    sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS AS ValorIss,");
                }

                // These four aliases appear again after the branch, reading the same columns, so
                // in this path the result carries each of them twice with identical values.
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO AS ValorCofinsRetido,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO AS ValorPisRetido,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO AS ValorCsllRetido,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO AS ValorIrRetido,");

                if (codigoRaisCidade == 3504602)
                {
                    sql.AppendLine("       dbo.ARREDONDAMENTOABNT(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO,0), 2) AS ValorIssRetido,");
                }
                else
                {
                    sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO AS ValorIssRetido,");

                }

                // CodigoTributacaoMunicipio prefers the provider city's DS_CODIGO_NFSE and falls
                // back to the material's DS_CODIGO_TRIBUTACAO_NFSE. The other path uses the same
                // expression.
                sql.AppendLine("       ISNULL(TBL_ENDERECO_CIDADES.DS_CODIGO_NFSE, TBL_MATERIAIS.DS_CODIGO_TRIBUTACAO_NFSE) AS CodigoTributacaoMunicipio,");
            }
            else
            {
                // Columns for the path where emissaoViaNotaFacil is false. ValorInss and ValorCSLL
                // read retained columns, and the NaoRetido pair reads the plain PIS and COFINS
                // values. ValorIssRetido always passes through dbo.ARREDONDAMENTOABNT with NULL
                // treated as 0, whatever the city.
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS AS ValorIss,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO AS ValorIr,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO AS ValorPis,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO AS ValorCofins,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS_RETIDO AS ValorInss,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO AS ValorCSLL,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS AS ValorCofinsNaoRetido,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS AS ValorPisNaoRetido,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO AS ValorRetidoCSLL,");
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO AS ValorRetidoIRRF,");
                // DS_CFOP has its dots, commas and spaces removed. A NULL value, or one that is
                // empty after stripping, yields 0; otherwise the stripped text is returned, so
                // '1.234' becomes '1234'.
                sql.AppendLine("       CASE WHEN TBL_NOTAS_FATURAMENTO_SERVICOS.DS_CFOP IS NULL OR REPLACE(REPLACE(REPLACE(TBL_NOTAS_FATURAMENTO_SERVICOS.DS_CFOP, '.', ''), ',', ''), ' ', '') = '' THEN 0 " +
                    " ELSE REPLACE(REPLACE(REPLACE(TBL_NOTAS_FATURAMENTO_SERVICOS.DS_CFOP, '.', ''), ',', ''), ' ', '') END AS CodigoFiscalPrestacaoServico,");
                // ValorRetidoCP is a constant 0 in this path.
                sql.AppendLine("       0 AS ValorRetidoCP,");
                sql.AppendLine("       dbo.ARREDONDAMENTOABNT(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO,0), 2) AS ValorIssRetido,");
                sql.AppendLine("       ISNULL(TBL_ENDERECO_CIDADES.DS_CODIGO_NFSE, TBL_MATERIAIS.DS_CODIGO_TRIBUTACAO_NFSE) AS CodigoTributacaoMunicipio,");
                sql.AppendLine("       TBL_MATERIAIS.CD_NBS AS CodigoNBS,");
                sql.AppendLine("       MATERIAIS_NBS.DS_NBS AS DescricaoNbs,");
                sql.AppendLine("       TBL_MATERIAIS.DS_CODIGO_TRIBUTACAO_NFSE AS DescricaoTributacaoNfse,");
                sql.AppendLine("       TBL_CME.CD_SITTRIBUTARIA_PIS_COFINS_SAIDA AS CodigoSituacaoTributariaPisCofins,");
                // RetemPisCofins is 1 only when the material and the customer both flag PIS and
                // COFINS retention, so all four flags must equal 1; any 0 or NULL gives 0.
                // ValorBasePisCofins takes VL_BASE_COFINS when VL_BASE_PIS is above zero and
                // otherwise VL_BASE_PIS itself, so a PIS base of 0 or NULL yields that same 0 or
                // NULL.
                sql.AppendLine("       IIF(TBL_MATERIAIS.X_RETEM_PIS = 1 AND TBL_MATERIAIS.X_RETEM_COFINS = 1 AND CLIENTE.X_RETEM_PIS = 1 AND CLIENTE.X_RETEM_COFINS = 1, 1, 0) AS RetemPisCofins,");
                sql.AppendLine("       IIF(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_PIS > 0, TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_COFINS, TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_PIS) AS ValorBasePisCofins,");
                sql.AppendLine("       TBL_CME.NR_TIPO_RET_ISSQN AS NumeroTipoRetencaoISSQN,");
                sql.AppendLine("       TBL_CME.NR_TRIBUTACAO_ISSQN AS NumeroTributacaoISSQN,");
            }
            // The tail shared by both paths starts here. The Discriminacao line comes from
            // ObterDiscriminacaoBaseIbge, which repeats the city lookup. Together with
            // BuscarServicosNfse and ObterValorDeducoes, one call therefore runs the same query
            // three times.
            sql.AppendLine(ObterDiscriminacaoBaseIbge(codigoLancamento));
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO AS ValorCofinsRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO AS ValorPisRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO AS ValorCsllRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO AS ValorIrRetido,");
            // Material and customer retention flags for CSLL, PIS and COFINS are returned
            // separately, so a caller can combine them in its own way.
            sql.AppendLine("TBL_MATERIAIS.X_RETEM_CSSL as RetemCsllServico,");
            sql.AppendLine("TBL_MATERIAIS.X_RETEM_PIS as RetemPisServico,");
            sql.AppendLine("TBL_MATERIAIS.X_RETEM_COFINS as RetemCofinsServico,");
            sql.AppendLine("CLIENTE.X_RETEM_CSLL as RetemCsllCliente,");
            sql.AppendLine("CLIENTE.X_RETEM_PIS as RetemPisCliente,");
            sql.AppendLine("CLIENTE.X_RETEM_COFINS as RetemCofinsCliente,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.NR_QUANTIDADE AS Quantidade,");
            // Aliquota and PercentualAliquotaISSQN both read the item's ISS rate, and AliquotaIrrf
            // and AliquotaIr both read AL_IRRF. AliquotaRetencaoPis and AliquotaRetencaoCofins
            // come from the company's TBL_IMPOSTOS row through a left join, so they are NULL when
            // that row is missing.
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_ISS AS Aliquota,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.Al_ISS AS PercentualAliquotaISSQN,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS AS ValorReducaoIss,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IRRF AS AliquotaIrrf,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_PIS AS AliquotaPis,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_COFINS AS AliquotaCofins,");
            sql.AppendLine("       IMPOSTOS.PR_PIS_RETENCAO AS AliquotaRetencaoPis,");
            sql.AppendLine("       IMPOSTOS.PR_COFINS_RETENCAO AS AliquotaRetencaoCofins,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS_RETIDO AS ValorInssRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_INSS AS AliquotaInss,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IRRF AS AliquotaIr,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_CSLL AS AliquotaCsll,");
            // The rule columns are read per material. RegraBaseIss and RegraValorIss are selected
            // again further down from the same columns.
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_BASE_ISS AS RegraBaseIss,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_BASE_INSS AS RegraBaseInss,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_ISS AS RegraValorIss,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_INSS AS RegraValorInss,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_IRRF AS RegraValorIrrf,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_BASE_IRRF AS RegraBaseIrrf,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_COFINS_RETIDO AS RegraValorCofinsRetido,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_PIS_RETIDO AS RegraValorPisRetido,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_ISS_RETIDO AS RegraValorIssRetido,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_INSS_RETIDO AS RegraValorInssRetido,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_IRRF_RETIDO AS RegraValorIrrfRetido,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_BASE_CALCULO_CSLL AS RegraBaseCsll,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_CSLL AS RegraValorCsll,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_CSLL_RETIDO AS RegraValorCsllRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_OUTRAS_RETENCOES AS OutrasRetencoes,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS AS BaseCalculo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.DS_UNIDADE AS Unidade,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.DS_SERVICO AS descricaoServico,");
            // codigoMunicipio is resolved in this order: the material's service city
            // (CIDADE_SERVICO), then the note's service city (CIDADE_SERVICO_NOTA), then the
            // provider's own city. TBL_ENDERECO_CIDADES follows TBL_ENTIDADES, and in this query
            // TBL_ENTIDADES is the branch entity; the customer is joined as CLIENTE.
            sql.AppendLine("       CASE WHEN CIDADE_SERVICO.CD_RAIS IS NOT NULL THEN CIDADE_SERVICO.CD_RAIS");
            sql.AppendLine("            WHEN CIDADE_SERVICO_NOTA.CD_RAIS IS NOT NULL THEN CIDADE_SERVICO_NOTA.CD_RAIS");
            sql.AppendLine("           ELSE TBL_ENDERECO_CIDADES.CD_RAIS");
            sql.AppendLine("       END AS codigoMunicipio, ");
            // CodigoTributacaoNacional prefers the provider city's DS_CODIGO_TRIBUTACAO_NFSE and
            // falls back to the material's code.
            sql.AppendLine("       ISNULL(TBL_ENDERECO_CIDADES.DS_CODIGO_TRIBUTACAO_NFSE, TBL_MATERIAIS.DS_CODIGO_TRIBUTACAO_NFSE) AS CodigoTributacaoNacional,");
            sql.AppendLine("       TBL_CME.NR_TIPO_TRIBUTACAO_PRESTADOR AS TipoTributacao,");

            // In the isNotaNacional path, the note's own service city wins. Otherwise
            // NR_TIPO_RET_ISSQN picks the city: 1 for the provider (TBL_ENTIDADES), 2 for the
            // customer (CLIENTE), and 3 for the intermediary but only when the note has one. Any
            // other value, including 3 without an intermediary, falls back to the provider city.
            // The code CASE and the description CASE must keep identical conditions so that both
            // name the same city.
            if (isNotaNacional)
            {
                sql.AppendLine("CASE WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN");
                sql.AppendLine("    (SELECT CIDADE.CD_RAIS FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 1 THEN");
                sql.AppendLine("    (SELECT CIDADES.CD_RAIS FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 2 THEN");
                sql.AppendLine("    (SELECT CIDADES.CD_RAIS FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = CLIENTE.CD_ENTIDADE)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 3 AND TBL_NOTAS_FATURAMENTO.CD_INTERMEDIARIO_SERVICO IS NOT NULL THEN");
                sql.AppendLine("    (SELECT CIDADES.CD_RAIS FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_INTERMEDIARIO_SERVICO)");
                sql.AppendLine("ELSE");
                sql.AppendLine("    TBL_ENDERECO_CIDADES.CD_RAIS");
                sql.AppendLine("END AS CodigoMunicipioPrestacaoServico,");

                sql.AppendLine("CASE WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN");
                sql.AppendLine("    (SELECT CIDADE.DS_CIDADE FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 1 THEN");
                sql.AppendLine("    (SELECT CIDADES.DS_CIDADE FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 2 THEN");
                sql.AppendLine("    (SELECT CIDADES.DS_CIDADE FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = CLIENTE.CD_ENTIDADE)");
                sql.AppendLine("WHEN TBL_CME.NR_TIPO_RET_ISSQN = 3 AND TBL_NOTAS_FATURAMENTO.CD_INTERMEDIARIO_SERVICO IS NOT NULL THEN");
                sql.AppendLine("    (SELECT CIDADES.DS_CIDADE FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_INTERMEDIARIO_SERVICO)");
                sql.AppendLine("ELSE");
                sql.AppendLine("    TBL_ENDERECO_CIDADES.DS_CIDADE");
                sql.AppendLine("END AS DescricaoMunicipioPrestacaoServico,");
            }
            else
            {
                // In the other path, when NR_TRIBUTACAO_ISSQN is in the listed set, the code tries
                // the material's service city, then the note's service city, then the customer's
                // city when CLIENTE.CD_CIDADE > 0. It returns NULL if none applies. Any other code
                // uses the provider city. The code and description CASEs mirror each other.
                sql.AppendLine("       CASE WHEN TBL_CME.NR_TRIBUTACAO_ISSQN IN (1, 2, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120) THEN");
                sql.AppendLine("               CASE WHEN TBL_MATERIAIS.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADES.CD_RAIS FROM TBL_MATERIAIS MATERIAIS JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = MATERIAIS.CD_MUNICIPIO_SERVICO WHERE MATERIAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL)");
                sql.AppendLine("                    WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADE.CD_RAIS FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES  CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)");
                sql.AppendLine("                    WHEN CLIENTE.CD_CIDADE > 0 THEN (SELECT CIDADES.CD_RAIS FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = CLIENTE.CD_ENTIDADE)");
                sql.AppendLine("               END ");
                sql.AppendLine("           ELSE TBL_ENDERECO_CIDADES.CD_RAIS");
                sql.AppendLine("       END AS CodigoMunicipioPrestacaoServico, ");

                sql.AppendLine("       CASE WHEN TBL_CME.NR_TRIBUTACAO_ISSQN IN (1, 2, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120) THEN");
                sql.AppendLine("               CASE WHEN TBL_MATERIAIS.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADES.DS_CIDADE FROM TBL_MATERIAIS MATERIAIS JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = MATERIAIS.CD_MUNICIPIO_SERVICO WHERE MATERIAIS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL)");
                sql.AppendLine("                    WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT CIDADE.DS_CIDADE FROM TBL_NOTAS_FATURAMENTO NOTA JOIN TBL_ENDERECO_CIDADES  CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)");
                sql.AppendLine("                    WHEN CLIENTE.CD_CIDADE > 0 THEN (SELECT CIDADES.DS_CIDADE FROM TBL_ENTIDADES ENTIDADES JOIN TBL_ENDERECO_CIDADES CIDADES ON CIDADES.CD_CIDADE = ENTIDADES.CD_CIDADE WHERE ENTIDADES.CD_ENTIDADE = CLIENTE.CD_ENTIDADE)");
                sql.AppendLine("               END ");
                sql.AppendLine("           ELSE TBL_ENDERECO_CIDADES.DS_CIDADE");
                sql.AppendLine("       END AS DescricaoMunicipioPrestacaoServico, ");
            }

            // CodigoPaisPrestacaoServico always follows the order of the non-national path, even
            // when isNotaNacional changed the municipality rules. It returns CD_PAIS_BACEN of the
            // chosen city, and the provider's country in the ELSE case.
            sql.AppendLine("       CASE WHEN TBL_CME.NR_TRIBUTACAO_ISSQN IN (1, 2, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120) THEN");
            sql.AppendLine("               CASE WHEN TBL_MATERIAIS.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT PAIS.CD_PAIS_BACEN FROM TBL_MATERIAIS AS MATERIAL INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = MATERIAL.CD_MUNICIPIO_SERVICO INNER JOIN TBL_ENDERECO_ESTADOS AS ESTADO ON CIDADE.CD_ESTADO = ESTADO.CD_ESTADO INNER JOIN TBL_ENDERECO_PAIS AS PAIS ON ESTADO.CD_PAIS = PAIS.CD_PAIS WHERE MATERIAL.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL)");
            sql.AppendLine("                    WHEN TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO IS NOT NULL THEN (SELECT PAIS.CD_PAIS_BACEN FROM TBL_NOTAS_FATURAMENTO AS NOTA INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = NOTA.CD_MUNICIPIO_SERVICO INNER JOIN TBL_ENDERECO_ESTADOS AS ESTADO ON CIDADE.CD_ESTADO = ESTADO.CD_ESTADO INNER JOIN TBL_ENDERECO_PAIS AS PAIS ON ESTADO.CD_PAIS = PAIS.CD_PAIS WHERE NOTA.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO)");
            sql.AppendLine("                    WHEN CLIENTE.CD_CIDADE > 0 THEN (SELECT PAIS.CD_PAIS_BACEN FROM TBL_ENTIDADES AS ENTIDADE INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = ENTIDADE.CD_CIDADE INNER JOIN TBL_ENDERECO_ESTADOS AS ESTADO ON CIDADE.CD_ESTADO = ESTADO.CD_ESTADO INNER JOIN TBL_ENDERECO_PAIS AS PAIS ON ESTADO.CD_PAIS = PAIS.CD_PAIS WHERE ENTIDADE.CD_ENTIDADE = CLIENTE.CD_ENTIDADE)");
            sql.AppendLine("               END ");
            sql.AppendLine("           ELSE TBL_ENDERECO_PAIS.CD_PAIS_BACEN");
            sql.AppendLine("       END AS CodigoPaisPrestacaoServico, ");
            // Homologacao is NR_AMBIENTE minus 1, so an ambiente of 1 gives 0 and 2 gives 1.
            // OptanteSimplesNacional here is 1 only when the company's NR_REGIME_TRIBUTACAO is 1,
            // which is a different source from the CD_TRIBUTACAO = 3 test in the header query.
            sql.AppendLine("       TBL_NFSE_CONFIGURACOES.NR_AMBIENTE - 1 AS Homologacao,");
            sql.AppendLine("       CASE");
            sql.AppendLine("           WHEN TBL_EMPRESAS.NR_REGIME_TRIBUTACAO = 1 THEN 1");
            sql.AppendLine("           ELSE 0");
            sql.AppendLine("       END AS OptanteSimplesNacional,");
            sql.AppendLine("       TBL_CME.CD_SITTRIBUTARIA_ISS AS SituacaoTributacao,");
            // CodigoCnae prefers the material's federal activity and falls back to the provider
            // entity's. IdCnae reads NR_CNAE_PMF from the material's activity only, so it is NULL
            // when the material has none. IncentivadorCultural is a constant 2 here, while the
            // header query returns 0.
            sql.AppendLine("       ISNULL(TBL_ATIVIDADE_FEDERAL.NR_CNAE, TBL_ATIVIDADE_FEDERAL_ENTIDADE.NR_CNAE) AS CodigoCnae,");
            sql.AppendLine("       TBL_ATIVIDADE_FEDERAL.NR_CNAE_PMF AS IdCnae,");
            sql.AppendLine("       2 AS IncentivadorCultural,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_BASE_ISS AS RegraBaseIss,");
            sql.AppendLine("       TBL_MATERIAIS.DS_REGRA_VALOR_ISS AS RegraValorIss,");
            sql.AppendLine("       TBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA AS ItemListaServico,");
            sql.AppendLine("       TBL_CME.NR_TRIBUTACAO_ISSQN AS TributacaoIssqn,");
            sql.AppendLine("       TBL_CME.NR_EXIBILIDADE_ISS_NFE AS ExigibilidadeIss,");
            sql.AppendLine("       TBL_CME.X_ENVIAR_CALCULO_ISS_TRANSMISSAO_NFSE AS EnviarCalculoIssTransmissaoNfse,");
            // issRetido is 1 only when both the material and the customer have X_RETEM_ISS = 1; a
            // NULL on either side gives 0.
            sql.AppendLine("       IIF(TBL_MATERIAIS.X_RETEM_ISS = 1 AND CLIENTE.X_RETEM_ISS = 1, 1, 0) AS issRetido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO AS ValorReducaoAlimentacao,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE AS ValorReducaoTransporte,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO AS ValorReducaoSubContratado,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA AS ValorReducaoAssistenciaMedica,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_MATERIAIS AS ValorReducaoMateriais,");

            // For codigoRaisCidade 4209300, ValorDescontoItem is forced to 0, while
            // DescontoIncondicionado still carries VL_DESCONTO_ITEM. The discount therefore stays
            // available under the second alias. Other cities get the item discount under both
            // names.
            if (codigoRaisCidade == 4209300)
            {
                sql.AppendLine("       0 AS ValorDescontoItem,");
            }
            else
            {
                sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DESCONTO_ITEM AS ValorDescontoItem,");
            }

            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DESCONTO_ITEM AS DescontoIncondicionado,");

            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DESCONTO_RATEADO AS ValorDescontoRateado,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.DS_INFO_ADICIONAL_NFE AS Observacoes,");
            sql.AppendLine("       TBL_SERVICOS_LISTA_SERVICOS.DS_SERVICO_LISTA AS DescricaoAtividade,");
            // The works columns come from left joins on the item's CD_OBRA, so an item without a
            // works record returns NULL in every ArtObra, CodigoObra and ObraEndereco column.
            sql.AppendLine("       TBL_OBRAS.NR_CD_ART AS ArtObra,");
            sql.AppendLine("       TBL_OBRAS.CD_OBRA AS CodigoObra,");
            sql.AppendLine("       TBL_OBRAS.NR_CD_OBRA AS CodigoNrObra,");
            sql.AppendLine("       TBL_OBRAS.NR_CD_ENCAP AS CeiObra,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.CD_CIDADE AS ObraEnderecoCodigoCidade,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_BAIRRO AS ObraEnderecoBairro,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.NR_TIPO_BAIRRO AS ObraEnderecoTipoBairro,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_LOGRADOURO AS ObraEnderecoLogradouro,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.NR_TIPO_LOGRADOURO AS ObraEnderecoTipoLogradouro,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_LETRA AS ObraEnderecoLetraEndereco,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.NR_CEP AS ObraEnderecoCep,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.NR_NUMERO AS ObraEnderecoNumero,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_COMPLEMENTO AS ObraEnderecoComplemento,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_UF AS ObraEnderecoUF,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_CIDADE AS ObraEnderecoDescricaoCidade,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.CD_RAIS AS ObraEnderecoCodigoRais,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.CODIGO_PAIS AS ObraEnderecoCodigoPais,");
            sql.AppendLine("       SEL_OBRA_ENDERECO.DS_PAIS AS ObraEnderecoDescricaoPais,");
            // IBS, CBS and selective-tax values, rates and reductions are read per item exactly as
            // stored; nothing is computed here. The GerarGrupo flags come from the CME and from
            // the CST/IBS/CBS classification. The classification is a left join, so its columns
            // may be NULL.
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IMPOSTO_SELETIVO AS ValorImpostoSeletivo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_IMPOSTO_SELETIVO AS ValorBaseCalculoImpostoSeletivo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_CBS AS ValorBaseCalculoIbsCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_CBS AS AliquotaCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_ESTADUAL AS AliquotaIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_MUNICIPAL AS AliquotaIbsMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IMPOSTO_SELETIVO AS AliquotaImpostoSeletivo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_CBS AS PercentualReducaoCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_IBS_ESTADUAL AS PercentualReducaoIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_IBS_MUNICIPAL AS PercentualReducaoIbsMunicipal,");
            sql.AppendLine("       TBL_MATERIAIS.NR_PERCENTUAL_COMPRA_GOVERNAMENTAL AS PercentualRedutorIbsCbs,");
            sql.AppendLine("       TBL_CME.X_CALCULAR_IBS_UF AS GerarGrupoEstadual,");
            sql.AppendLine("       TBL_CME.X_CALCULAR_IBS_MUNICIPAL AS GerarGrupoMunicipal,");
            sql.AppendLine("       TBL_CME.X_CALCULAR_CBS AS GerarGrupoFederal,");
            sql.AppendLine("       TBL_CME.CD_SITTRIBUTARIA_PIS_COFINS_SAIDA AS CodigoSituacaoTributariaPisCofinsSaida,");
            sql.AppendLine("       INDICADOR_OPERACAO.DS_CODIGO_OPERACAO AS CodigoIndicadorOperacao,");
            sql.AppendLine("       CLASSIFICACAO_CST_IBS_CBSALTER.X_DIFERIMENTO AS GerarGrupoDiferimento,");
            sql.AppendLine("       CLASSIFICACAO_CST_IBS_CBSALTER.X_GRUPO_TRIBUTO_REGULAR AS GerarGrupoTributarioRegular,");
            sql.AppendLine("       CLASSIFICACAO_CST_IBS_CBSALTER.CD_CST_IBS_CBS AS CodigoCSTImpostoSeletivo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_DIFERIMENTO_IBS_ESTADUAL AS PercentualDiferimentoIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_DIFERIMENTO_IBS_ESTADUAL AS PercentualDiferimentoIbsMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_DIFERIMENTO_CBS AS PercentualDiferimentoCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_MUNICIPAL AS AliquotaEfetivaIbsMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IBS_MUNICIPAL AS ValorIbsMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DIFERIMENTO_CBS AS ValorDIferimentoCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_ESTADUAL AS AliquotaEfetivaIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IBS_ESTADUAL AS ValorIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DIFERIMENTO_IBS_ESTADUAL AS ValorDiferimentoIbsEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_DIFERIMENTO_IBS_MUNICIPAL AS ValorDiferimentoIbsMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_CBS AS AliquotaEfetivaCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CBS AS ValorCbs,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_IBS_MUNICIPAL AS PercentualReducaoMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_EFETIVA_IBS_MUNICIPAL AS AliquotaEfetivaMunicipal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_IBS_ESTADUAL AS PercentualReducaoEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_EFETIVA_IBS_ESTADUAL AS AliquotaEfetivaEstadual,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_REDUCAO_CBS AS PercentualReducaoFederal,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_EFETIVA_CBS AS AliquotaEfetivaFederal,");
            sql.AppendLine("       TBL_CME.NR_PERCENTUAL_CREDITO_PRESUMIDO AS PercentualCreditoPresumido,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_ESTADUAL_REGULAR AS AliquotaEfetivaEstadualRegular,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_IBS_MUNICIPAL_REGULAR AS AliquotaEfetivaMunicipalRegular,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IBS_MUNICIPAL_REGULAR AS ValorIbsMunicipalRegular,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IBS_ESTADUAL_REGULAR AS ValorIbsEstadualRegular,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.AL_CBS_REGULAR AS AliquotaEfetivaCbsRegular,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CBS_REGULAR AS ValorCbsRegular,");
            sql.AppendLine("       TBL_CME.NR_BENEFICIO_MUNICIPAL AS NumeroBeneficioMunicipal,");
            sql.AppendLine("       CLASSIFICACAO_CST_IBS_CBSALTER.CD_CST_IBS_CBS AS CodigoSituacaoTributaria,");
            sql.AppendLine("       CLASSIFICACAO_CST_IBS_CBSALTER.CD_CLASSIFICACAO_TRIBUTARIA AS CodigoClassificacaoTributariaImpostoSeletivo,");
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.NR_TIPO_AJUSTE AS TipoAjuste,");
            // This is the last select column and has no trailing comma, so any column added after
            // it needs a comma added here.
            sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_AJUSTE_BASE_ISS AS ValorAjusteBaseIss");
            // Because of the inner joins, an item is left out when its material has no
            // service-list entry. It is also left out when the branch, its entity, city, state or
            // country, the configuration, the company, the customer or the CME row is missing.
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO");
            sql.AppendLine("INNER JOIN TBL_SERVICOS_LISTA_SERVICOS ON TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_NOTAS_FATURAMENTO.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_PAIS ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS");
            sql.AppendLine("INNER JOIN TBL_NFSE_CONFIGURACOES ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA");
            // The AND on TBL_NFSE_CONFIGURACOES.CD_FILIAL sits inside the CLIENTE join condition.
            // With inner joins it still restricts rows to the configuration of the note's branch,
            // so a branch without Nfse configuration yields no items.
            sql.AppendLine("JOIN TBL_ENTIDADES CLIENTE ON CLIENTE.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine("AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS ON TBL_NOTAS_FATURAMENTO.CD_EMPRESA = TBL_EMPRESAS.CD_EMPRESA");
            // WITH (NOLOCK) reads the CME table without shared locks, so rows that another
            // transaction is changing can be read before they commit.
            sql.AppendLine("INNER JOIN TBL_CME WITH (NOLOCK) ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_CME = TBL_CME.CD_CME");
            sql.AppendLine("LEFT OUTER JOIN TBL_ATIVIDADE_FEDERAL ON TBL_MATERIAIS.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            sql.AppendLine("LEFT OUTER JOIN TBL_ATIVIDADE_FEDERAL AS TBL_ATIVIDADE_FEDERAL_ENTIDADE ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL_ENTIDADE.CD_ATIVIDADE_FEDERAL");
            sql.AppendLine("LEFT OUTER JOIN TBL_OBRAS ON TBL_OBRAS.CD_OBRA = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_OBRA");
            sql.AppendLine("LEFT OUTER JOIN SEL_OBRA_ENDERECO ON SEL_OBRA_ENDERECO.CD_OBRA = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_OBRA");
            sql.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES AS CIDADE_SERVICO ON CIDADE_SERVICO.CD_CIDADE = TBL_MATERIAIS.CD_MUNICIPIO_SERVICO");
            sql.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES AS CIDADE_SERVICO_NOTA ON CIDADE_SERVICO_NOTA.CD_CIDADE = TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO");
            sql.AppendLine("LEFT JOIN TBL_CLASSIFICACAO_TRIBUTARIA_CST_IBS_CBS AS CLASSIFICACAO_CST_IBS_CBSALTER ON TBL_CME.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS = CLASSIFICACAO_CST_IBS_CBSALTER.CD_ID");
            sql.AppendLine("LEFT JOIN TBL_INDICADOR_OPERACAO AS INDICADOR_OPERACAO ON TBL_CME.CD_INDICADOR_OPERACAO = INDICADOR_OPERACAO.CD_ID");
            // The company tax row is a left join here, unlike the inner join in the header query,
            // so items still come back when that row is missing.
            sql.AppendLine("LEFT JOIN TBL_IMPOSTOS AS IMPOSTOS ON TBL_NOTAS_FATURAMENTO.CD_EMPRESA = IMPOSTOS.CD_EMPRESA");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NBS AS MATERIAIS_NBS ON TBL_MATERIAIS.CD_NBS = MATERIAIS_NBS.NR_NBS");
            sql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            return sql.ToString();
        }

        /// <summary>
        /// Returns one or two select-list lines for deductions, chosen by the city code from
        /// ObterCodigoRaisTomador. In the 4106902 case and the default case the two expressions are
        /// the same, but ValorDeducoes and ValorTotalDeducoes swap places. Each line ends with a
        /// comma because the fragment is spliced into the middle of the service SELECT.
        /// </summary>
        private string ObterValorDeducoes(int codigoLancamento)
        {
            var sql = new StringBuilder();
            var codigoRais = ObterCodigoRaisTomador(codigoLancamento);
            switch (codigoRais)
            {
                case 4106902: //CURITIBA PR 
                    // With VL_OUTRAS_DEDUCOES 0, NR_PERCENTUAL_RED_ISS 40 and VL_TOTAL 1000, the
                    // percentage branch gives 40 / 100 * 1000 = 400. With VL_OUTRAS_DEDUCOES 150
                    // the result is 150 whatever the percentage. A NULL in any of the five
                    // reductions makes their sum NULL.
                    sql.AppendLine("       CASE");
                    sql.AppendLine("           WHEN TBL_NOTAS_FATURAMENTO.VL_OUTRAS_DEDUCOES > 0 THEN TBL_NOTAS_FATURAMENTO.VL_OUTRAS_DEDUCOES");
                    sql.AppendLine("           ELSE TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS / 100 * TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL");
                    sql.AppendLine("       END AS ValorTotalDeducoes,");
                    sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_MATERIAIS as ValorDeducoes,");
                    break;
                // Only ValorDeducoes is produced here. If the five reductions sum above zero, the
                // percentage applies to the total minus that sum: total 1000, reductions 200 and
                // percentage 10 give (1000 - 200) * 0.10 = 80, and a percentage of 0 gives 0. With
                // no reductions and percentage 10 the result is 1000 * 0.10 = 100. With neither it
                // is 0. A NULL reduction makes the sum NULL, so the first WHEN fails and the
                // second one decides.
                case 4317202:
                    sql.AppendLine("    CASE");
                    sql.AppendLine("        WHEN (");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO +");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE +");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO +");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA +");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_MATERIAIS");
                    sql.AppendLine("        ) > 0");
                    sql.AppendLine("        THEN");
                    sql.AppendLine("            (");
                    sql.AppendLine("                TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL");
                    sql.AppendLine("                -");
                    sql.AppendLine("                (");
                    sql.AppendLine("                    TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO +");
                    sql.AppendLine("                    TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE +");
                    sql.AppendLine("                    TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO +");
                    sql.AppendLine("                    TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA +");
                    sql.AppendLine("                    TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_MATERIAIS");
                    sql.AppendLine("                )");
                    sql.AppendLine("            )");
                    sql.AppendLine("            * (TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS / 100)");
                    sql.AppendLine("        WHEN TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS > 0");
                    sql.AppendLine("        THEN");
                    sql.AppendLine("            TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL");
                    sql.AppendLine("            * (TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS / 100)");
                    sql.AppendLine("        ELSE 0");
                    sql.AppendLine("    END AS ValorDeducoes,");
                    break;
                // In the default case, ValorDeducoes takes VL_OUTRAS_DEDUCOES when it is above
                // zero and otherwise the percentage of the item total. ValorTotalDeducoes sums the
                // five reduction columns.
                default:
                    sql.AppendLine("       CASE");
                    sql.AppendLine("           WHEN TBL_NOTAS_FATURAMENTO.VL_OUTRAS_DEDUCOES > 0 THEN TBL_NOTAS_FATURAMENTO.VL_OUTRAS_DEDUCOES");
                    sql.AppendLine("           ELSE TBL_NOTAS_FATURAMENTO_SERVICOS.NR_PERCENTUAL_RED_ISS / 100 * TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL");
                    sql.AppendLine("       END AS ValorDeducoes,");
                    sql.AppendLine("       TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA + TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_MATERIAIS as ValorTotalDeducoes,");
                    break;
            }

            return sql.ToString();
        }

        /// <summary>
        /// Chooses the Discriminacao expression using the same city lookup. For 4308508, CONCAT
        /// joins the item description and DS_INFO_ADICIONAL_NFE with a space. CONCAT treats NULL as
        /// empty, so 'Servico' with no extra information becomes 'Servico ' with a trailing space.
        /// Every other city gets DS_SERVICO alone. Both strings end with a comma for splicing.
        /// </summary>
        private string ObterDiscriminacaoBaseIbge(int codigoLancamento)
        {
            var codigoRais = ObterCodigoRaisTomador(codigoLancamento);
            if (codigoRais == 4308508)
            {
                return "CONCAT(TBL_NOTAS_FATURAMENTO_SERVICOS.DS_SERVICO, ' ', TBL_NOTAS_FATURAMENTO_SERVICOS.DS_INFO_ADICIONAL_NFE ) AS Discriminacao,";
            }

            return "       TBL_NOTAS_FATURAMENTO_SERVICOS.DS_SERVICO AS Discriminacao,";
        }

        /// <summary>
        /// Runs a query at once, rather than returning SQL, and maps the single CodigoIbge column
        /// to int. The entity is found by matching TBL_ENTIDADES.CD_ENTIDADE to the note's
        /// CD_EMPRESA. The CD_RAIS of that entity's city is the value that ObterValorDeducoes,
        /// ObterDiscriminacaoBaseIbge and BuscarServicosNfse switch on.
        /// </summary>
        private int ObterCodigoRaisTomador(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT CIDADE.CD_RAIS AS CodigoIbge");
            sql.AppendLine(" FROM TBL_NOTAS_FATURAMENTO AS NOTA");
            sql.AppendLine(" JOIN TBL_ENTIDADES AS TOMADOR ON TOMADOR.CD_ENTIDADE = NOTA.CD_EMPRESA");
            sql.AppendLine(" JOIN TBL_ENDERECO_CIDADES AS CIDADE ON CIDADE.CD_CIDADE = TOMADOR.CD_CIDADE");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");

            return _repositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// Builds one row per payment of the launch, with its payment-form description and the
        /// count of its parcels. COUNT over the left-joined parcel CD_ID ignores NULLs, so a
        /// payment with no parcels reports 0 and one with three parcels reports 3. The GROUP BY
        /// lists every non-aggregated column, so adding a selected column means adding it there
        /// too.
        /// </summary>
        private string GerarSqlPesquisaPagamentos(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_PAGAMENTO AS CodigoPagamento,")
                .AppendLine("       TBL_FINANCEIRO_FORMAS_PAGAMENTO.DS_FORMA_PAGAMENTO AS TipoCondicaoPagamento,")
                .AppendLine("       COUNT(TBL_NOTAS_FATURAMENTO_PARCELAS.CD_ID) as QuantidadeParcelas")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO")
                .AppendLine("INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO")
                .AppendLine("LEFT OUTER JOIN TBL_NOTAS_FATURAMENTO_PARCELAS ON TBL_NOTAS_FATURAMENTO_PARCELAS.CD_PAGAMENTO = TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_PAGAMENTO")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_LANCAMENTO = {codigoLancamento}")
                .AppendLine("GROUP BY TBL_FINANCEIRO_FORMAS_PAGAMENTO.DS_FORMA_PAGAMENTO, TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_PAGAMENTO")
                .ToString();
        }

        /// <summary>
        /// Builds the parcel list (payment code, number, due date, value) for the parcel rows keyed
        /// to the given CD_LANCAMENTO. There is no ORDER BY, so rows come back in whatever order
        /// the server returns them.
        /// </summary>
        private string GerarSqlpesquisaParcelas(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_NOTAS_FATURAMENTO_PARCELAS.CD_PAGAMENTO AS CodigoPagamento,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO_PARCELAS.NR_PARCELA AS NumeroParcela,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO_PARCELAS.DT_VENCIMENTO AS DataVencimento,")
                .AppendLine("       TBL_NOTAS_FATURAMENTO_PARCELAS.VL_PARCELA AS Valor")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_PARCELAS ON TBL_NOTAS_FATURAMENTO_PARCELAS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}")
                .ToString();
        }

        /// <summary>
        /// Builds the data for cancelling an issued Nfse: date, number, reason, verification code,
        /// lot, protocol and the provider city's CD_RAIS. It adds a constant TipoCancelamento of 1
        /// and Homologacao as NR_AMBIENTE minus 1, so 1 gives 0 and 2 gives 1. Branch, entity, city
        /// and configuration are inner joins, so a branch without Nfse configuration returns no
        /// row.
        /// </summary>
        private string GerarSqlPesquisaDadosNotaCancelamento(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT DT_CANCELAMENTO_NFSE AS DATA,")
                .AppendLine("       NR_NUMERO_NFSE AS NumeroNota,")
                .AppendLine("       DS_MOTIVO_CANCELAMENTO AS MotivoCancelamento,")
                .AppendLine("       DS_VERIFICACAO_NFSE AS CodigoVerificacao,")
                .AppendLine("       CD_LANCAMENTO AS CodigoLancamento,")
                .AppendLine("       NR_LOTE_NFSE AS NumeroLote,")
                .AppendLine("       NR_PROTOCOLO_NFSE AS Protocolo,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoIbgeCidade,")
                .AppendLine("       1 AS TipoCancelamento,")
                .AppendLine("       TBL_NFSE_CONFIGURACOES.NR_AMBIENTE - 1 AS Homologacao")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL ")
                .AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE")
                .AppendLine("INNER JOIN TBL_NFSE_CONFIGURACOES ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA")
                .AppendLine("AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL")
                .AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}")
                .ToString();
        }

        /// <summary>
        /// Builds the provider block for cancellation from the branch entity. It reads
        /// NR_CPFCNPJ_SEM_FORMATO, where GerarSqlPesquisaEntidade reads NR_CPFCNPJ, and aliases the
        /// municipal registration as IM. Every join is inner, so the chain through the country must
        /// be complete for a row to come back.
        /// </summary>
        private string GerarSqlPesquisaPrestadorCancelamento(int codigoEmpresa, int codigoFilial)
        {
            return new StringBuilder()
                .AppendLine("SELECT ")
                .AppendLine("       TBL_ENTIDADES.CD_ENTIDADE AS CodigoEntidade,")
                .AppendLine("       TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,")
                .AppendLine("       TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO AS CpfCnpj,")
                .AppendLine("       TBL_ENTIDADES.NR_INSCMUNICIPAL AS IM,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,")
                .AppendLine("       TBL_ENDERECO_PAIS.CD_PAIS_BACEN AS CodigoPais,")
                .AppendLine("       TBL_ENTIDADES.DS_EMAIL AS Email,")
                .AppendLine("       TBL_ENTIDADES.NR_DDD AS TelefoneDdd,")
                .AppendLine("       TBL_ENTIDADES.NR_TELEFONE AS Telefone")
                .AppendLine("FROM ")
                .AppendLine("TBL_EMPRESAS_FILIAIS ")
                .AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO")
                .AppendLine("INNER JOIN TBL_ENDERECO_PAIS ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS")
                .AppendLine($"WHERE TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {codigoEmpresa} and TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}")
                .ToString();
        }

        /// <summary>
        /// Builds the provider address for cancellation. When codigoEntidade is 0, an empty line is
        /// appended and no entity filter applies; otherwise the branch must also match that entity.
        /// BuscarCancelamentoEndereco never passes it. Cep comes back as stored, hyphen included,
        /// and Uf comes from the state table, both unlike GerarSqlPesquisaEndereco.
        /// </summary>
        private string GerarSqlPesquisaEnderecoCancelamento(int codigoEmpresa, int codigoFilial, int codigoEntidade = 0)
        {
            return new StringBuilder()
                .AppendLine("SELECT TBL_ENTIDADES.DS_ENDERECO AS Logradouro,")
                .AppendLine("       TBL_ENTIDADES.NR_NUMERO AS Numero,")
                .AppendLine("       TBL_ENTIDADES.DS_COMPLEMENTO AS Complemento,")
                .AppendLine("       TBL_ENTIDADES.DS_BAIRRO AS Bairro,")
                .AppendLine("       TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,")
                .AppendLine("       TBL_ENDERECO_PAIS.CD_PAIS_BACEN AS CodigoPais,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_CIDADE AS DescricaoMunicipio,")
                .AppendLine("       TBL_ENDERECO_ESTADOS.DS_UF AS Uf,")
                .AppendLine("       TBL_ENTIDADES.NR_CEP AS Cep,")
                .AppendLine("       TBL_ENDERECO_CIDADES.DS_CIDADE AS Cidade")
                .AppendLine("FROM TBL_EMPRESAS_FILIAIS")
                .AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE")
                .AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO")
                .AppendLine("INNER JOIN TBL_ENDERECO_PAIS ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS")
                .AppendLine($"WHERE TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {codigoEmpresa} AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}")
                .AppendLine(codigoEntidade != 0 ? $" AND TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = {codigoEntidade}" : "")
                .ToString();
        }

        /// <summary>
        /// Builds the query for the protocol, the lot and the branch configuration's
        /// DS_SENHA_CERTIFICADO for a launch, mapped onto ConsultarRps. The configuration join
        /// matches both branch and company, so no row comes back without a configuration.
        /// </summary>
        private string GerarSqlPesquisaDadosRps(int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT NOTA.NR_PROTOCOLO_NFSE AS Protocolo, ")
                .AppendLine("       NOTA.NR_LOTE_NFSE AS NumeroLote, ")
                .AppendLine("       CONFIGURACAO.DS_SENHA_CERTIFICADO AS SenhaCertificado ")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO AS NOTA ")
                .AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS AS FILIAL ON FILIAL.CD_FILIAL = NOTA.CD_FILIAL ")
                .AppendLine("INNER JOIN TBL_NFSE_CONFIGURACOES AS CONFIGURACAO ON CONFIGURACAO.CD_FILIAL = FILIAL.CD_FILIAL AND NOTA.CD_EMPRESA = CONFIGURACAO.CD_EMPRESA ")
                .AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento} ")
                .ToString();
        }

        /// <summary>
        /// Builds a single-column query for the service city code using nested ISNULL: the
        /// material's service city first, then the note's service city, then the customer's city.
        /// It joins every service item of the launch, so a note with several items can return one
        /// row per item.
        /// </summary>
        private string GerarSqlCidadeTributacaoServico(int codigoEmpresa, int codigoFilial, int codigoLancamento)
        {
            return new StringBuilder()
                .AppendLine("SELECT").AppendLine("   ISNULL(CIDADE_SERVICO.CD_RAIS, ISNULL(CIDADE_NOTA.CD_RAIS, CIDADE_CLIENTE.CD_RAIS)) AS CD_RAIS")
                .AppendLine("FROM TBL_NOTAS_FATURAMENTO")
                .AppendLine("   INNER JOIN TBL_ENTIDADES ON TBL_NOTAS_FATURAMENTO.CD_CLIENTE = TBL_ENTIDADES.CD_ENTIDADE")
                .AppendLine("   INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO")
                .AppendLine("   INNER JOIN TBL_MATERIAIS ON TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO = TBL_MATERIAIS.CD_MATERIAL")
                .AppendLine("   INNER JOIN TBL_EMPRESAS ON TBL_NOTAS_FATURAMENTO.CD_EMPRESA = TBL_EMPRESAS.CD_EMPRESA")
                .AppendLine("   INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_NOTAS_FATURAMENTO.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL")
                .AppendLine("   LEFT JOIN TBL_ENDERECO_CIDADES AS CIDADE_NOTA ON TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO = CIDADE_NOTA.CD_CIDADE")
                .AppendLine("   LEFT JOIN TBL_ENDERECO_CIDADES AS CIDADE_SERVICO ON TBL_MATERIAIS.CD_MUNICIPIO_SERVICO = CIDADE_SERVICO.CD_CIDADE")
                .AppendLine("   LEFT JOIN TBL_ENDERECO_CIDADES AS CIDADE_CLIENTE ON TBL_ENTIDADES.CD_CIDADE = CIDADE_CLIENTE.CD_CIDADE")
                .AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento} AND TBL_NOTAS_FATURAMENTO.CD_FILIAL = {codigoFilial} AND")
                .AppendLine($"TBL_NOTAS_FATURAMENTO.CD_EMPRESA = {codigoEmpresa}")
                .ToString();
        }

        /// <summary>
        /// Only a condition text is passed, with the company and branch codes interpolated into it;
        /// the statement around it comes from BuscarPorQueryGerador for the requested type.
        /// </summary>
        public ConfiguracaoNfse BuscarConfiguracao(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracaoNfse>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }

        public Imposto BuscarConfiguracaoImpostos(int codigoEmpresa)
        {
            // Same pattern as BuscarConfiguracao, filtered by company only.
            return _repositorioBase.BuscarPorQueryGerador<Imposto>($"CD_EMPRESA = {codigoEmpresa}");
        }

        /// <summary>
        /// Runs the header query. Callers use it directly, and AtualizarJsonLancamento uses it
        /// internally.
        /// </summary>
        public Nfse BuscarNfse(int codigolancamento, int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQuery<Nfse>(GerarSqlPesquisaDadosNfse(codigolancamento, codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Maps the protocol, the lot and the certificate password of the launch onto ConsultarRps.
        /// </summary>
        public ConsultarRps BuscarRps(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<ConsultarRps>(GerarSqlPesquisaDadosRps(codigoLancamento));
        }

        /// <summary>
        /// Runs the customer query built through GerarSqlPesquisaEntidade. CpfCnpj is NULL when the
        /// stored value matches the literal in ValidarCpfCnpjEstrangeiro.
        /// </summary>
        public EntidadeNfse BuscarEntidadeTomador(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<EntidadeNfse>(GerarSqlPesquisaTomador(codigoLancamento));
        }

        /// <summary>
        /// The intermediary query has no CNAE or classification columns, so those EntidadeNfse
        /// properties get no value from it.
        /// </summary>
        public EntidadeNfse BuscarEntidadeIntermediario(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<EntidadeNfse>(GerarSqlPesquisaBuscarIntermediario(codigoLancamento));
        }

        /// <summary>
        /// Maps the view row onto ObraNfse; only the launch filters the query.
        /// </summary>
        public ObraNfse BuscarObraConstrucaoCivil(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<ObraNfse>(GerarSqlPesquisaBuscarObra(codigoLancamento));
        }

        /// <summary>
        /// Provider lookup by company and branch. Because of the inner activity join, the branch
        /// entity must have a federal activity.
        /// </summary>
        public EntidadeNfse BuscarEntidadePrestador(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQuery<EntidadeNfse>(GerarSqlPesquisaPrestador(codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Returns contact fields only, keyed by entity code rather than by launch.
        /// </summary>
        public ContatoNfse BuscarEntidadeContato(int codigoEntidade)
        {
            return _repositorioBase.BuscarPorQuery<ContatoNfse>(GerarSqlPesquisaContato(codigoEntidade));
        }

        /// <summary>
        /// Looks up the city code first and passes it as codigoRaisCidade, which switches the ISS
        /// rounding (3504602) and the item discount (4209300). The deduction and description
        /// fragments repeat the same lookup on their own while the SQL is built. ToList
        /// materializes the rows as ServicoNfse objects.
        /// </summary>
        public List<ServicoNfse> BuscarServicosNfse(int codigoLancamento, bool emissaoViaNotaFacil, bool isNotaNacional = false)
        {
            var codigoRais = ObterCodigoRaisTomador(codigoLancamento);
            return _repositorioBase.BuscarTodosPorQuery<ServicoNfse>(GerarSqlPesquisaServicos(codigoLancamento, emissaoViaNotaFacil, isNotaNacional, codigoRais)).ToList();
        }

        /// <summary>
        /// The builder takes company, branch and launch in that order, so the arguments are
        /// reordered here. Keep them aligned if either signature changes.
        /// </summary>
        public int BuscarCidadeTributacao(int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQuery<int>(GerarSqlCidadeTributacaoServico(codigoEmpresa, codigoFilial, codigoLancamento));
        }

        /// <summary>
        /// Returns the address by entity code, with CEP already stripped of hyphens by the query.
        /// </summary>
        public EnderecoNfse BuscarEndereco(int codigoEntidade)
        {
            return _repositorioBase.BuscarPorQuery<EnderecoNfse>(GerarSqlPesquisaEndereco(codigoEntidade));
        }

        /// <summary>
        /// Unlike the two configuration lookups above, no condition text is passed.
        /// </summary>
        public ConfiguracoesPadraoSistema BuscarConfiguracaoPadraoSistema()
        {
            return _repositorioBase.BuscarPorQueryGerador<ConfiguracoesPadraoSistema>("");
        }

        /// <summary>
        /// ToList materializes the payments so the query has completed before the list is returned.
        /// </summary>
        public List<PagamentoNfse> BuscarPagamentos(int codigoLancamento)
        {
            return _repositorioBase.BuscarTodosPorQuery<PagamentoNfse>(GerarSqlPesquisaPagamentos(codigoLancamento)).ToList();
        }

        /// <summary>
        /// Runs the parcel query with the given code and materializes the rows with ToList.
        /// </summary>
        public List<ParcelaNfse> BuscarParcelas(int codigoPagamento)
        {
            return _repositorioBase.BuscarTodosPorQuery<ParcelaNfse>(GerarSqlpesquisaParcelas(codigoPagamento)).ToList();
        }

        /// <summary>
        /// Saves the note's control fields with the statement from GeradorSql, restricted to the
        /// launch. It then writes the three XML columns one at a time as byte parameters. The
        /// control update runs first, and each XML update is its own command.
        /// </summary>
        public void AtualizaDadosNfse(NotaFiscal nota, int codigoLancamento)
        {
            _repositorioBase.ExecutarComando(new GeradorSql().GerarSqlAlteracaoControlesIgnorandoPadrao(nota,
                $"CD_LANCAMENTO = {codigoLancamento}"));
            // IM_XML_NFSE stores the request XML when StatusNfse is Erro and the response
            // otherwise. IM_XML_RETORNO_NFSE always stores the response, so outside the error case
            // both columns hold the same bytes.
            AtualizarXml(codigoLancamento, nota.StatusNfse == StatusNfse.Erro ? nota.XmlRequisicao : nota.XmlResposta, "IM_XML_NFSE");
            AtualizarXml(codigoLancamento, nota.XmlResposta, "IM_XML_RETORNO_NFSE");
            AtualizarXml(codigoLancamento, nota.XmlRepostaCancelamento, "IM_XML_NFSE_CANCELAMENTO");
        }

        public void AtualizarXml(int codigo, byte[] xml, string coluna)
        {
            _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NOTAS_FATURAMENTO SET {coluna} = @xml WHERE  CD_LANCAMENTO = {codigo}", new { xml }));
        }

        /// <summary>
        /// Returns the cancellation data for the launch, including the provider city and the
        /// environment flag.
        /// </summary>
        public NotaCancelamento BuscarNotaCancelamento(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<NotaCancelamento>(GerarSqlPesquisaDadosNotaCancelamento(codigoLancamento));
        }

        /// <summary>
        /// Returns the provider identity for cancellation, keyed by company and branch.
        /// </summary>
        public PrestadorCancelamento BuscarCancelamentoPrestador(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQuery<PrestadorCancelamento>(GerarSqlPesquisaPrestadorCancelamento(codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Leaves the optional entity filter at its default of 0, so the address comes from the
        /// branch alone.
        /// </summary>
        public EnderecoCancelamento BuscarCancelamentoEndereco(int codigoEmpresa, int codigoFilial)
        {
            return _repositorioBase.BuscarPorQuery<EnderecoCancelamento>(GerarSqlPesquisaEnderecoCancelamento(codigoEmpresa, codigoFilial));
        }

        /// <summary>
        /// Returns the number, lot, series and AIDF code for the RPS of a launch.
        /// </summary>
        public IdentificacaoRps BuscarIndentificacaoRps(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<IdentificacaoRps>(GerarSqlPesquisaDadosIdentificacaoNfse(codigoLancamento));
        }

        /// <summary>
        /// Reads the cancellation date from TBL_NOTAS_CANCELADAS, not from the note row, and maps
        /// it to a nullable DateTime.
        /// </summary>
        public DateTime? BuscarDataCancelamento(int codigoLancamento)
        {
            return _repositorioBase.BuscarPorQuery<DateTime?>($"SELECT DT_CANCELAMENTO FROM TBL_NOTAS_CANCELADAS WHERE CD_LANCAMENTO = {codigoLancamento}");
        }

        /// <summary>
        /// Marks the launch as cancelled (X_CANCELAMENTO_NFSE = 1, CD_STATUS_NFSE = 5) while
        /// trigger trg_verifica_retorno_nfse is disabled, so the trigger does not run for this
        /// update. The three statements go out as one batch through ExecutarComando. ENABLE must
        /// stay after the UPDATE; otherwise the trigger would remain off for every later write to
        /// the table.
        /// </summary>
        public void AtualizaStatusCancelamentoNotaSarandi(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("ALTER TABLE DBO.TBL_NOTAS_FATURAMENTO DISABLE TRIGGER trg_verifica_retorno_nfse;");
            sql.AppendLine("UPDATE DBO.TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("SET X_CANCELAMENTO_NFSE = 1,");
            sql.AppendLine("    CD_STATUS_NFSE = 5");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento};");
            sql.AppendLine("ALTER TABLE DBO.TBL_NOTAS_FATURAMENTO ENABLE TRIGGER trg_verifica_retorno_nfse;");

            _repositorioBase.ExecutarComando(sql.ToString());
        }

        /// <summary>
        /// Reads the company data for the configuration keyed by CD_CONFIGURACAO: names, document,
        /// registrations, primary CNAE and e-mail of the branch entity. With a start of 0, SQL
        /// Server's SUBSTRING counts from the position before the first character, so at most 59
        /// characters of each name come back. matriz_filial is the constant '1', and Email is ''
        /// instead of NULL. CNAE may be NULL because its join is a left join.
        /// </summary>
        public EmpresaEnvio ObterDadosEmpresaConfiguracao(int codigoConfiguracao)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipio,");
            sql.AppendLine("	SUBSTRING(TBL_ENTIDADES.DS_ENTIDADE,0,60) AS NomeRazaoSocial,");
            sql.AppendLine("	SUBSTRING(TBL_ENTIDADES.DS_FANTASIA,0,60) AS NomeFantasia,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CnpjCpf,");
            sql.AppendLine("	'1' AS matriz_filial,");
            sql.AppendLine("	TBL_ENTIDADES.NR_IE AS InscricaoEstadual,");
            sql.AppendLine("	TBL_ENTIDADES.NR_INSCMUNICIPAL AS InscricaoMunicipal,");
            sql.AppendLine("	TBL_ATIVIDADE_FEDERAL.NR_CNAE AS CnaePrimario,");
            sql.AppendLine("	ISNULL(TBL_ENTIDADES.DS_EMAIL, '') AS Email");
            sql.AppendLine("FROM TBL_NFSE_CONFIGURACOES");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA");
            sql.AppendLine("                                AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("LEFT JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL = TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL");
            sql.AppendLine($"WHERE TBL_NFSE_CONFIGURACOES.CD_CONFIGURACAO = {codigoConfiguracao}");

            return _repositorioBase.BuscarPorQuery<EmpresaEnvio>(sql.ToString());
        }

        /// <summary>
        /// Reads the works code, the ART code and VL_TOTAL_NF as ValorMaterial from the services
        /// view. TOP 1 keeps a single row when the launch matches several.
        /// </summary>
        public ConstrucaoCivil ObterConstrucaoCivil(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("	TOP 1 ");
            sql.AppendLine("	NR_CD_OBRA AS CodigoObra, ");
            sql.AppendLine("	NR_CD_ART AS CodigoArt, ");
            sql.AppendLine("	VL_TOTAL_NF AS ValorMaterial ");
            sql.AppendLine("FROM ");
            sql.AppendLine("	SEL_NOTAS_FATURAMENTO_SERVICOS ");
            sql.AppendLine("WHERE");
            sql.AppendLine($"	CD_LANCAMENTO = {codigoLancamento}");

            return _repositorioBase.BuscarPorQuery<ConstrucaoCivil>(sql.ToString());
        }

        /// <summary>
        /// Reads the street, district, number, complement and CEP of the configuration's branch
        /// entity. The return type is written with its full namespace because
        /// Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades is not among the using directives.
        /// CEP is returned as stored.
        /// </summary>
        public Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Endereco ObterEndereco(int codigoConfiguracao)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENDERECO AS Logradouro,");
            sql.AppendLine("	TBL_ENTIDADES.DS_BAIRRO AS Bairro,");
            sql.AppendLine("	TBL_ENTIDADES.NR_NUMERO AS Numero,");
            sql.AppendLine("	TBL_ENTIDADES.DS_COMPLEMENTO AS Complemento,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CEP AS Cep");
            sql.AppendLine("FROM TBL_NFSE_CONFIGURACOES");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA");
            sql.AppendLine("                                AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine($"WHERE TBL_NFSE_CONFIGURACOES.CD_CONFIGURACAO = {codigoConfiguracao}");

            return _repositorioBase.BuscarPorQuery<Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Endereco>(sql.ToString());
        }

        /// <summary>
        /// Returns only NR_TELEFONE for the configuration's branch entity; the area code is not
        /// included.
        /// </summary>
        public string ObterTelefone(int codigoConfiguracao)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_ENTIDADES.NR_TELEFONE");
            sql.AppendLine("FROM TBL_NFSE_CONFIGURACOES");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA");
            sql.AppendLine("                                AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NFSE_CONFIGURACOES.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine($"WHERE TBL_NFSE_CONFIGURACOES.CD_CONFIGURACAO = {codigoConfiguracao}");

            return _repositorioBase.BuscarPorQuery<string>(sql.ToString());
        }

        /// <summary>
        /// RegimeTributacao comes from the company, while RegimeEspecialTributacao comes from the
        /// configuration. The configuration's DS_CHAVE_NFSE and DS_SENHA columns are mapped as
        /// UsuarioPrefeitura and SenhaPrefeitura.
        /// </summary>
        public Configuracoes ObterConfiguracoesEmpresaEnvio(int codigoConfiguracao)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_NFSE_CONFIGURACOES.CD_NATUREZA_OPERACAO AS NaturezaOperacao,");
            sql.AppendLine("	TBL_EMPRESAS.NR_REGIME_TRIBUTACAO AS RegimeTributacao,");
            sql.AppendLine("	TBL_NFSE_CONFIGURACOES.NR_REGIME_TRIBUTACAO AS RegimeEspecialTributacao,");
            sql.AppendLine("	TBL_NFSE_CONFIGURACOES.DS_CHAVE_NFSE AS UsuarioPrefeitura,");
            sql.AppendLine("	TBL_NFSE_CONFIGURACOES.DS_SENHA AS SenhaPrefeitura");
            sql.AppendLine("FROM TBL_NFSE_CONFIGURACOES");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS ON TBL_EMPRESAS.CD_EMPRESA = TBL_NFSE_CONFIGURACOES.CD_EMPRESA");
            sql.AppendLine($"WHERE TBL_NFSE_CONFIGURACOES.CD_CONFIGURACAO = {codigoConfiguracao}");

            return _repositorioBase.BuscarPorQuery<Configuracoes>(sql.ToString());
        }

        /// <summary>
        /// Stores the returned company identifiers on the configuration row. consumerId is sent as
        /// a parameter with null turned into '', while codigoEmpresa and codigoConfiguracao are
        /// interpolated into the text.
        /// </summary>
        public void AtualizarCodigoEmpresaConfiguracoes(int codigoConfiguracao, string consumerId, int codigoEmpresa)
        {
            _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NFSE_CONFIGURACOES SET DS_ID_EMPRESA_NOTA_FACIL = @consumerId, CD_ID_EMPRESA_NOTA_FACIL = {codigoEmpresa} WHERE CD_CONFIGURACAO = {codigoConfiguracao}", new { consumerId = consumerId ?? "" }));
        }

        /// <summary>
        /// Writes the certificate code to one column chosen by tecnoSpeed:
        /// DS_CODIGO_CERTIFICADO_TECNOSPEED when true, CD_CERTIFICADO_NOTA_FACIL when false. A null
        /// code becomes '' only for the first column; for the second it is sent as null and stored
        /// as NULL.
        /// </summary>
        public void AtualizarCertificadoInstaladoConfiguracaoEmpresa(int codigoConfiguracao, string codigoCertificado, bool tecnoSpeed = false)
        {
            _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NFSE_CONFIGURACOES SET {(tecnoSpeed ? "DS_CODIGO_CERTIFICADO_TECNOSPEED" : "CD_CERTIFICADO_NOTA_FACIL")} = @codigoCertificado WHERE CD_CONFIGURACAO = {codigoConfiguracao}", new { codigoCertificado = tecnoSpeed ? (codigoCertificado ?? "") : codigoCertificado }));
        }

        /// <summary>
        /// Writes the certificate code to the Nota Fácil column, the TecnoSpeed column, or both, as
        /// the two flags say.
        /// </summary>
        public void AtualizarCertificadoInstaladoConfiguracaoEmpresa(int codigoConfiguracao, bool notaFacil, string codigoCertificado, bool tecnoSpeed)
        {
            // When both flags are true, two separate updates run, the CD_CERTIFICADO_NOTA_FACIL
            // column first. When both are false, nothing is written.
            if (notaFacil)
                AtualizarCertificadoInstaladoConfiguracaoEmpresa(codigoConfiguracao, codigoCertificado, false);
            if (tecnoSpeed)
                AtualizarCertificadoInstaladoConfiguracaoEmpresa(codigoConfiguracao, codigoCertificado, true);
        }

        /// <summary>
        /// An empty codigoLancamentoNotaFacil is sent as null so the column becomes NULL rather
        /// than ''. Any other value, null included, is sent unchanged. The WHERE matches launch,
        /// company and branch.
        /// </summary>
        public void AtualizarCodigoNotaFacilLancamento(int codigoLancamento, int codigoEmpresa, int codigoFilial, string codigoLancamentoNotaFacil)
        {
            _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NOTAS_FATURAMENTO SET CD_LANCAMENTO_NOTA_FACIL = @codigoLancamentoNotaFacil WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}", new { codigoLancamentoNotaFacil = codigoLancamentoNotaFacil == "" ? null : codigoLancamentoNotaFacil }));
        }

        /// <summary>
        /// Appends rather than replaces. It reads the stored JsonNfse through the full header query
        /// of BuscarNfse. When nothing is stored it writes json alone; otherwise it writes the old
        /// and new text joined by ' §§ '. For example, stored 'A' and new 'B' give 'A §§ B', and a
        /// later call with 'C' gives 'A §§ B §§ C'.
        /// </summary>
        public void AtualizarJsonLancamento(int codigoLancamento, int codigoEmpresa, int codigoFilial, string json)
        {
            var nfse = BuscarNfse(codigoLancamento, codigoEmpresa, codigoFilial);
            var jsonBanco = nfse.JsonNfse;
            // Null and '' both count as nothing stored. In this branch a null json is written as
            // ''.
            if (jsonBanco == "" || jsonBanco == null)
                _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NOTAS_FATURAMENTO SET IM_JSON_ENVIO_NFSE = @json WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}", new { json = json ?? "" }));
            else
                _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition($"UPDATE TBL_NOTAS_FATURAMENTO SET IM_JSON_ENVIO_NFSE = @json WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}", new { json = $"{jsonBanco} §§ {json}" }));
        }

        /// <summary>
        /// Sets CD_STATUS, not CD_STATUS_NFSE, with every value interpolated into the statement.
        /// </summary>
        public void AtualizarStatusNota(int codigoLancamento, int codigoEmpresa, int codigoFilial, int status)
        {
            _repositorioBase.ExecutarComando($"UPDATE TBL_NOTAS_FATURAMENTO SET CD_STATUS = {status} WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }

        /// <summary>
        /// Copies an emission result into the note row. A Status of 0 returns before any SQL is
        /// built, leaving the row untouched. Otherwise the SET list starts with status-specific
        /// lines and always ends with lot, protocol and number. That is why each conditional line
        /// ends in a comma and the fixed NR_NUMERO_NFSE line does not.
        /// </summary>
        public void AtualizarNotaFiscal(NotaFiscalEmissaoRetorno retorno, string numeroLote, string numero, int codigoLancamento, int codigoEmpresa, int codigoFilial)
        {
            if (retorno.DadosRetorno.Status == 0)
            {
                return;
            }

            var sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_NOTAS_FATURAMENTO SET");
            // Autorizado sets CD_STATUS_NFSE to 4 and also stores DataEmissao as
            // DT_PROTOCOLO_NFSE, along with the verification code and NotaChave. ProcessadoComErro
            // sets 5, and Pendente or ComprovanteEmitido set 2. Any other nonzero status leaves
            // CD_STATUS_NFSE unchanged but still updates the remaining columns.
            if (retorno.DadosRetorno.Status == IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum.StatusRetorno.Autorizado)
            {
                sql.AppendLine($"	CD_STATUS_NFSE = 4,");
                sql.AppendLine($"	DT_PROTOCOLO_NFSE = '{retorno.DadosRetorno.DataEmissao}',");
                sql.AppendLine("	DS_VERIFICACAO_NFSE = @codigoVerificacao,");
                sql.AppendLine("	DS_LINK_IMPRESSAO_RPS_NFSE = @notaChave,");
            }
            else if (retorno.DadosRetorno.Status == IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum.StatusRetorno.ProcessadoComErro)
            {
                sql.AppendLine($"	CD_STATUS_NFSE = 5,");
            }
            else if (retorno.DadosRetorno.Status == IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum.StatusRetorno.Pendente || retorno.DadosRetorno.Status == IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum.StatusRetorno.ComprovanteEmitido)
            {
                sql.AppendLine($"	CD_STATUS_NFSE = 2,");
            }
            // DT_EMISSAO_NFSE is written only when the returned DataEmissao is not null. Its value
            // is placed as text inside quotes in the statement.
            if (retorno.DadosRetorno.DataEmissao != null)
            {
                sql.AppendLine($"	DT_EMISSAO_NFSE = '{retorno.DadosRetorno.DataEmissao}',");
            }
            sql.AppendLine("	NR_LOTE_NFSE = @numeroLote,");
            sql.AppendLine("	NR_PROTOCOLO_NFSE = @protocolo,");
            sql.AppendLine("	NR_NUMERO_NFSE = @numero");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial}");

            // codigoVerificacao and notaChave are built by string interpolation, so a null becomes
            // ''. numeroLote prefers the returned RecebidoLote, then the argument, then ''. numero
            // prefers the returned Numero and falls back to the argument.
            _repositorioBase.ExecutarComandoDireto(new Dapper.CommandDefinition(sql.ToString(), new
            {
                codigoVerificacao = $"{retorno.DadosRetorno.CodigoVerificacao}",
                notaChave = $"{retorno.DadosRetorno.NotaChave}",
                numeroLote = retorno.DadosRetorno.RecebidoLote ?? numeroLote ?? "",
                protocolo = retorno.DadosRetorno.Protocolo ?? "null",
                numero = retorno.DadosRetorno.Numero ?? numero
            }));
        }
    }
}
