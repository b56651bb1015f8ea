/*
 * Builds raw SQL Server statements for prescriptions (receituarios) linked to billing notes
 * (TBL_NOTAS_FATURAMENTO) or other emitted notes (TBL_NOTAS_EMITIDAS), runs them through a
 * RepositorioBase, and keeps TBL_RECEITUARIOS_TRANSMITIDOS as the record of which prescriptions
 * were sent. BuscarReceituarios lists candidates, either not yet recorded or recorded recently for
 * cancelling. ObterReceituario then loads one prescription, reads the OrigemLancamento it returns,
 * and uses that value to pick the note table for its address, location and diagnosis queries.
 * InsertMovimentacoes and DeletarReceituarioTransmitido add and remove record rows, which moves a
 * prescription between the two listings. Callers pass filters as WHERE text using unqualified
 * column names, which each builder rewrites for its own joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Cidasc
{
    /// <summary>
    /// Has no state of its own beyond the repository, so every public call rebuilds its SQL from
    /// the arguments and hits the database directly.
    /// </summary>
    public class CidascReceituario
    {
        #region Propriedades Privadas
        /// <summary>
        /// The repository every query and command in this class goes through; each instance creates
        /// its own in the constructor.
        /// </summary>
        private RepositorioBase repositorio;
        #endregion

        #region Construtores

        /// <summary>
        /// Creates the repository this instance uses; no connection details are passed here.
        /// </summary>
        public CidascReceituario()
        {
            this.repositorio = new RepositorioBase();
        }

        /// <summary>
        /// Creates the same kind of repository as the parameterless constructor.
        /// </summary>
        public CidascReceituario(ApiCidasc servidorCidasc)
        {
            this.repositorio = new RepositorioBase();
        }

        #endregion

        #region Funções Privadas

        /// <summary>
        /// Builds the INSERT that records one prescription as transmitted; InsertMovimentacoes
        /// executes it, and its presence is what the NOT EXISTS and EXISTS filters in
        /// ObterSqlReceituario look for.
        /// </summary>
        private string ObterSqlInsertReceituarios(Receituario receituario, int codigoTransmitido, int codigoUsuario, string origemLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO TBL_RECEITUARIOS_TRANSMITIDOS(");
            sql.AppendLine("	 CD_LANCAMENTO");
            sql.AppendLine("	,CD_RECEITUARIO");
            sql.AppendLine("	,CD_CODIGO_TRANSMISSAO");
            sql.AppendLine("	,CD_EMPRESA");
            sql.AppendLine("	,CD_FILIAL");
            sql.AppendLine("	,DT_TRANSMISSAO");
            sql.AppendLine("	,CD_USUARIO");
            sql.AppendLine("	,DS_ORIGEM");
            sql.AppendLine(") VALUES (");
            // Numeric values go into the statement as text, so CD_LANCAMENTO takes whichever code
            // CodigoLancamento held, either a billing CD_LANCAMENTO or an emitted note's CD_NOTA
            // depending on origin.
            sql.AppendLine($"	 {receituario.CodigoLancamento}");
            // CD_RECEITUARIO in the record table stores the prescription number (NR_RECEITA), not
            // CD_RECEITUARIO of TBL_RECEITUARIOS_GERADOS; every later lookup joins NR_RECEITA to
            // this column, so the two must stay in step.
            sql.AppendLine($"	,{receituario.NumeroReceituario}");
            sql.AppendLine($"	,{codigoTransmitido}");
            sql.AppendLine($"	,{receituario.CodigoEmpresa}");
            sql.AppendLine($"	,{receituario.CodigoFilial}");
            // Only the local date is written, as an eight-digit year-month-day string, which SQL
            // Server reads the same way under any date format setting; stored as a date, it lands
            // at midnight, which matters for the 15-day window in the cancel listing.
            sql.AppendLine($"	,'{DateTime.Now.ToString("yyyyMMdd")}'");
            sql.AppendLine($"	,{codigoUsuario}");
            // Single quotes are doubled so the origin stays one literal, e.g. a value O'X is
            // written as 'O''X'; the same escaping is used in the DELETE, so both statements match
            // the same stored text.
            sql.AppendLine($"	,'{origemLancamento?.Replace("'", "''")}'");
            sql.AppendLine(")");
            return sql.ToString();
        }

        /// <summary>
        /// Returns one query that unions prescriptions from billing notes and from emitted notes
        /// under identical column aliases, then filters the combined set by whether it already
        /// appears in TBL_RECEITUARIOS_TRANSMITIDOS, according to tipoExportacao.
        /// </summary>
        private string ObterSqlReceituario(string parametros, CidascTipoExportacao tipoExportacao)
        {
            var sql = new StringBuilder();

            // The union is wrapped in a derived table so the outer EXISTS or NOT EXISTS filter can
            // refer to the aliased columns CodigoLancamento and NumeroReceituario of both branches
            // at once.
            sql.AppendLine("SELECT * FROM (");

            sql.AppendLine("SELECT ");
            sql.AppendLine("	  TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sql.AppendLine("     TBL_NOTAS_FATURAMENTO.CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("	  TBL_NOTAS_FATURAMENTO.CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("     TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            sql.AppendLine("	  NR_REGISTRO_CIDASC AS Registro,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.NR_CREA AS CreaSC,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.NR_CPFCNPJ AS CpfResponsavelTecnicoFormatado,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.DS_ENTIDADE AS ResponsavelTecnico,");
            sql.AppendLine("	  TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.X_ARTTRT AS TipoDocumentoResponsabilidadeTecnica,");
            sql.AppendLine("	  TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.NR_ART AS DocumentoResponsabilidadeTecnica,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO AS CodigoReceituario,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS NumeroReceituario,");
            sql.AppendLine("	  TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataEmissao,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_CPFCNPJ AS DocumentoProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.DS_ENTIDADE AS NomeProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.DS_EMAIL AS EmailProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_DDD_CELULAR AS DddCelularProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_CELULAR AS CelularProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_LATITUDE AS LatitudeProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_LONGITUDE AS LongitudeProdutor,");
            // A null property code comes back as a string of spaces instead of null.
            sql.AppendLine("	  ISNULL(TBL_RECEITUARIOS_GERADOS.DS_PROPRIEDADE_CIDASC, '     ') AS Propriedade,");
            sql.AppendLine("	  TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipioIbgeProdutor,");
            sql.AppendLine("     TBL_RECEITUARIOS_GERADOS.CD_CULTURA_SIGA AS CodigoNomeComumEspecieVegetal,");
            // Each branch tags its rows with its source table name; ObterReceituario later
            // compares this exact text with "TBL_NOTAS_FATURAMENTO" to choose which version of the
            // follow-up queries to build.
            sql.AppendLine("     'TBL_NOTAS_FATURAMENTO' AS OrigemLancamento");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("	ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("	AND TBL_RECEITUARIOS_GERADOS.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA");
            sql.AppendLine("	AND TBL_RECEITUARIOS_GERADOS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_RECEITUARIOS_GERADOS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_PRODUTOR");
            sql.AppendLine("	ON TBL_ENTIDADES_PRODUTOR.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_TECNICO");
            sql.AppendLine("	ON TBL_ENTIDADES_TECNICO.CD_ENTIDADE = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("      ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES_PRODUTOR.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_RECEITAS_CREA");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_RESPONSAVEL = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("	AND TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_FILIAL = TBL_RECEITUARIOS_GERADOS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_RECEITUARIOS_GERADOS.CD_MATERIAL");
            // Turns the caller's unqualified filter into one valid for this branch, e.g. "WHERE
            // CD_LANCAMENTO = 10 AND CD_EMPRESA = 1" becomes "WHERE
            // TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = 10 AND TBL_NOTAS_FATURAMENTO.CD_EMPRESA = 1".
            // Names outside the list, such as NR_RECEITA or CD_STATUS, pass through unchanged, and
            // a name the caller already prefixed would be prefixed a second time.
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO").Replace("DT_EMISSAO", "TBL_NOTAS_FATURAMENTO.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");
            sql.AppendLine("");
            // UNION ALL keeps every row from both branches; it does not collapse identical rows.
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	  TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("     TBL_NOTAS_EMITIDAS.CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("	  TBL_NOTAS_EMITIDAS.CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("     TBL_MATERIAIS.DS_MATERIAL AS DescricaoMaterial,");
            sql.AppendLine("	  NR_REGISTRO_CIDASC AS Registro,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.NR_CREA AS CreaSC,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.NR_CPFCNPJ AS CpfResponsavelTecnicoFormatado,");
            sql.AppendLine("	  TBL_ENTIDADES_TECNICO.DS_ENTIDADE AS ReponsavelTecnico,");
            sql.AppendLine("	  TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.X_ARTTRT AS TipoDocumentoResponsabilidadeTecnica,");
            sql.AppendLine("	  TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.NR_ART AS DocumentoResponsabilidadeTecnica,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO AS CodigoReceituario,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS NumeroReceituario,");
            sql.AppendLine("	  TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DataEmissao,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_CPFCNPJ AS DocumentoProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.DS_ENTIDADE AS NomeProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.DS_EMAIL AS EmailProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_DDD_CELULAR AS DddCelularProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_CELULAR AS CelularProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_LATITUDE AS LatitudeProdutor,");
            sql.AppendLine("	  TBL_ENTIDADES_PRODUTOR.NR_LONGITUDE AS LongitudeProdutor,");
            sql.AppendLine("	  ISNULL(TBL_RECEITUARIOS_GERADOS.DS_PROPRIEDADE_CIDASC, '     ') AS Propriedade,");
            sql.AppendLine("	  TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipioIbgeProdutor,");
            sql.AppendLine("     TBL_RECEITUARIOS_GERADOS.CD_CULTURA_SIGA AS CodigoNomeComumEspecieVegetal,");
            sql.AppendLine("     'TBL_NOTAS_EMITIDAS' AS OrigemLancamento");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            // Emitted notes link to prescriptions through CD_LANCAMENTO_OUTRAS rather than
            // CD_LANCAMENTO, and the note's CD_NOTA is exposed as CodigoLancamento so both
            // branches share one key column.
            sql.AppendLine("	ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("	AND TBL_RECEITUARIOS_GERADOS.CD_EMPRESA = TBL_NOTAS_EMITIDAS.CD_EMPRESA");
            sql.AppendLine("	AND TBL_RECEITUARIOS_GERADOS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_RECEITUARIOS_GERADOS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_PRODUTOR");
            sql.AppendLine("	ON TBL_ENTIDADES_PRODUTOR.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_TECNICO");
            sql.AppendLine("	ON TBL_ENTIDADES_TECNICO.CD_ENTIDADE = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("      ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES_PRODUTOR.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_RECEITAS_CREA");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_RESPONSAVEL = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("	AND TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_FILIAL = TBL_RECEITUARIOS_GERADOS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_RECEITUARIOS_GERADOS.CD_MATERIAL");
            // The same filter is rewritten for emitted notes, so CD_LANCAMENTO now means the note
            // code: "WHERE CD_LANCAMENTO = 10" becomes "WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = 10".
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_EMITIDAS.CD_NOTA").Replace("DT_EMISSAO", "TBL_NOTAS_EMITIDAS.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");
            // The filter text was appended to each branch separately, so parametros must hold a
            // complete WHERE clause that is valid for both.
            sql.AppendLine(") RECEITUARIOS_GERADOS");
            // Cancelling keeps only prescriptions that already have a record row; any other export
            // type keeps only those with none.
            if (tipoExportacao == CidascTipoExportacao.Cancelar)
            {
                sql.AppendLine("WHERE EXISTS(");
                sql.AppendLine("    SELECT * FROM TBL_RECEITUARIOS_TRANSMITIDOS");
                sql.AppendLine("    WHERE CD_LANCAMENTO = RECEITUARIOS_GERADOS.CodigoLancamento AND");
                sql.AppendLine("    CD_RECEITUARIO = RECEITUARIOS_GERADOS.NumeroReceituario AND");
                // GETDATE() - 15 subtracts 15 days from the current date and time. At 10:00 on
                // some day, a record dated 15 days earlier at midnight falls before the lower
                // bound and drops out, while one dated 14 days earlier stays in.
                sql.AppendLine("    DT_TRANSMISSAO BETWEEN (GETDATE() - 15) AND GETDATE() AND");
                sql.AppendLine("    NR_STATUS_TRANSMISSAO <> 3)");
            }
            else
            {
                // The match uses launch code and prescription number only, not company, branch or
                // origin, so any record row with that pair hides the prescription from this
                // listing.
                sql.AppendLine("WHERE NOT EXISTS(SELECT * FROM TBL_RECEITUARIOS_TRANSMITIDOS WHERE CD_LANCAMENTO = RECEITUARIOS_GERADOS.CodigoLancamento AND CD_RECEITUARIO = RECEITUARIOS_GERADOS.NumeroReceituario)");
            }
            return sql.ToString();
        }

        /// <summary>
        /// Builds the address query for one prescription. The street data comes from the note's
        /// client or entity in TBL_ENTIDADES, while locality and street type come from the
        /// generated prescription row.
        /// </summary>
        private string ObterSqlEnderecoReceituario(string parametros, string OrigemLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("    TBL_RECEITUARIOS_GERADOS.CD_LOCALIDADE_CIDASC AS Localidade,");
            sql.AppendLine("    TBL_RECEITUARIOS_GERADOS.CD_TIPO_LOGRADOURO_CIDASC AS TipoLogradouro,");
            sql.AppendLine("    NR_NUMERO AS NumeroLogradouro,");
            sql.AppendLine("    DS_COMPLEMENTO ComplementoLogradouro,");
            sql.AppendLine("    TBL_ENTIDADES.NR_CEP AS CepLogradouro,");
            sql.AppendLine("    TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipioIbge,");
            sql.AppendLine("    TBL_ENTIDADES.DS_ENDERECO AS Logradouro,");
            sql.AppendLine("    TBL_ENTIDADES.DS_BAIRRO AS Bairro,");
            sql.AppendLine("    TBL_ENTIDADES.NR_LATITUDE AS Latitude,");
            sql.AppendLine("    TBL_ENTIDADES.NR_LONGITUDE AS Longitude");
            sql.AppendLine("FROM ");
            sql.AppendLine("    TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("    ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("    ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("    ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            // The filter is rewritten against the billing tables in the same way as in
            // ObterSqlReceituario; the columns named in the filter must exist under the qualified
            // names produced here.
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO").Replace("DT_EMISSAO", "TBL_NOTAS_FATURAMENTO.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_FATURAMENTO.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            // Only an exact "TBL_NOTAS_FATURAMENTO" keeps the billing version; any other origin,
            // null included, falls through to the emitted-notes version.
            if (OrigemLancamento == "TBL_NOTAS_FATURAMENTO")
                return sql.ToString();

            // The billing statement already built is discarded here, so only one of the two
            // statements is ever returned.
            sql.Clear();

            sql.AppendLine("SELECT ");
            sql.AppendLine("    TBL_RECEITUARIOS_GERADOS.CD_LOCALIDADE_CIDASC AS Localidade,");
            sql.AppendLine("    TBL_RECEITUARIOS_GERADOS.CD_TIPO_LOGRADOURO_CIDASC AS TipoLogradouro,");
            sql.AppendLine("    NR_NUMERO AS NumeroLogradouro,");
            sql.AppendLine("    DS_COMPLEMENTO ComplementoLogradouro,");
            sql.AppendLine("    TBL_ENTIDADES.NR_CEP AS CepLogradouro,");
            sql.AppendLine("    TBL_ENDERECO_CIDADES.CD_RAIS AS CodigoMunicipioIbge,");
            sql.AppendLine("    TBL_ENTIDADES.DS_ENDERECO AS Logradouro,");
            sql.AppendLine("    TBL_ENTIDADES.DS_BAIRRO AS Bairro,");
            sql.AppendLine("    TBL_ENTIDADES.NR_LATITUDE AS Latitude,");
            sql.AppendLine("    TBL_ENTIDADES.NR_LONGITUDE AS Longitude");
            sql.AppendLine("FROM ");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("    ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("    ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            // As in the listing query, emitted notes join through CD_LANCAMENTO_OUTRAS and the
            // caller's CD_LANCAMENTO is read as CD_NOTA.
            sql.AppendLine("    ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_EMITIDAS.CD_NOTA").Replace("DT_EMISSAO", "TBL_NOTAS_EMITIDAS.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_EMITIDAS.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            return sql.ToString();
        }

        /// <summary>
        /// Builds the coordinates query for one prescription, joining the note's entity so the
        /// location columns come from that joined data. It follows the same billing-or-emitted
        /// pattern and filter rewriting as the address query.
        /// </summary>
        private string ObterSqlGeorreferenciamentoReceituario(string parametros, string OrigemLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("   NR_LATITUDE AS Latitude,");
            sql.AppendLine("   NR_LONGITUDE AS Longitude,");
            sql.AppendLine("   NR_ALTITUDE AS Altitude,");
            sql.AppendLine("   CD_CODIGO_LEITURA_GPS AS CodigoLeituraGps");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("   ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO").Replace("DT_EMISSAO", "TBL_NOTAS_FATURAMENTO.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_FATURAMENTO.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            // Same origin test as in the address query: exact billing text returns now, everything
            // else is rebuilt against TBL_NOTAS_EMITIDAS.
            if (OrigemLancamento == "TBL_NOTAS_FATURAMENTO")
                return sql.ToString();

            sql.Clear();

            sql.AppendLine("SELECT ");
            sql.AppendLine("   NR_LATITUDE AS Latitude,");
            sql.AppendLine("   NR_LONGITUDE AS Longitude,");
            sql.AppendLine("   NR_ALTITUDE AS Altitude,");
            sql.AppendLine("   CD_CODIGO_LEITURA_GPS AS CodigoLeituraGps");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("   ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_EMITIDAS.CD_NOTA").Replace("DT_EMISSAO", "TBL_NOTAS_EMITIDAS.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_EMITIDAS.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            return sql.ToString();
        }

        /// <summary>
        /// Builds the diagnosis query, reaching the prescription through the note's items so the
        /// prescribed material must also be an item on that note and be marked as an agrochemical
        /// in TBL_MATERIAIS.
        /// </summary>
        private string ObterSqlDiagnosticoReceituario(string parametros, string OrigemLancamento)
        {
            var sql = new StringBuilder();
            // TOP 1 caps the result at one row even though the caller reads it as a list, so the
            // Diagnosticos list holds at most one entry.
            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine("   TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS Agrotoxico,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_DIAGNOSTICO_SIGA AS Praga,");
            sql.AppendLine("   TBL_MATERIAIS_UNIDADE.CD_UNIDADE_AGROTOXICO AS UnidadeMedidaAdquirida,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_AREA_TRATAR_SIGA AS UnidadeMedidaArea,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_DOSAGEM AS UnidadeMedidaDosagem,");
            sql.AppendLine("   ISNULL(TBL_RECEITUARIOS_GERADOS.NR_QUANTIDADE, 0) AS QuantidadeAdquirida,");
            // A blank area is first turned into null and then into 0, e.g. '' becomes 0 while a
            // filled value passes through as stored.
            sql.AppendLine("   ISNULL(NULLIF(TBL_RECEITUARIOS_GERADOS.DS_AREA_TRATAR, ''), 0) AS Area,");
            sql.AppendLine("   ISNULL(TBL_RECEITUARIOS_GERADOS.NR_DOSAGEM_PRODUTO, 0) AS Dosagem,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_CARRENCIA AS Intervalo,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_DIAGNOSTICO AS Diagnostico,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EPOCA_APLICAR AS ModalidadeEpoca,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EQUIPAMENTO AS Precaucao,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_ORIENTACOES_MANEJO AS Orientacao,");
            // Precaucao and Epi are both filled from DS_EQUIPAMENTO.
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EQUIPAMENTO AS Epi,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_OBSERVACOES AS Outros,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_CULTURA_SIGA AS CodigoCultura,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_CULTURA AS DescricaoCultura");
            sql.AppendLine("  FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("   ON TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            // Matching on material as well as launch code keeps prescriptions for other materials
            // on the same note out of the result.
            sql.AppendLine("   AND TBL_RECEITUARIOS_GERADOS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("   ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            // Materials not flagged with X_AGROTOXICO = 1 are excluded by the join itself, so such
            // a prescription yields no diagnosis row.
            sql.AppendLine("   AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("   ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO").Replace("DT_EMISSAO", "TBL_NOTAS_FATURAMENTO.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_FATURAMENTO.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            if (OrigemLancamento == "TBL_NOTAS_FATURAMENTO")
                return sql.ToString();

            sql.Clear();

            sql.AppendLine("SELECT TOP 1");
            sql.AppendLine("   TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS Agrotoxico,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_DIAGNOSTICO_SIGA AS Praga,");
            sql.AppendLine("   TBL_MATERIAIS_UNIDADE.CD_UNIDADE_AGROTOXICO AS UnidadeMedidaAdquirida,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_AREA_TRATAR_SIGA AS UnidadeMedidaArea,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_DOSAGEM AS UnidadeMedidaDosagem,");
            sql.AppendLine("   ISNULL(TBL_RECEITUARIOS_GERADOS.NR_QUANTIDADE, 0) AS QuantidadeAdquirida,");
            // In this emitted-notes version the area is returned as stored, without the
            // blank-to-zero conversion of the billing version.
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_AREA_TRATAR AS Area,");
            sql.AppendLine("   ISNULL(TBL_RECEITUARIOS_GERADOS.NR_DOSAGEM_PRODUTO, 0) AS Dosagem,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_CARRENCIA AS Intervalo,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_DIAGNOSTICO AS Diagnostico,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EPOCA_APLICAR AS ModalidadeEpoca,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EQUIPAMENTO AS Precaucao,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_ORIENTACOES_MANEJO AS Orientacao,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_EQUIPAMENTO AS Epi,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_OBSERVACOES AS Outros,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.CD_CULTURA_SIGA AS CodigoCultura,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.DS_CULTURA AS DescricaoCultura");
            sql.AppendLine("  FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("   ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("   AND TBL_RECEITUARIOS_GERADOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("   ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("   AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("   ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine($"   {parametros.Replace("CD_LANCAMENTO", "TBL_NOTAS_EMITIDAS.CD_NOTA").Replace("DT_EMISSAO", "TBL_NOTAS_EMITIDAS.DT_EMISSAO").Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL").Replace("CD_RESPTECNICO", "TBL_NOTAS_EMITIDAS.CD_RESPTECNICO").Replace("CD_RECEITUARIO", "TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO")}");

            return sql.ToString();
        }

        /// <summary>
        /// Builds the lookup for registration and technical-responsibility data of a prescription
        /// already present in TBL_RECEITUARIOS_TRANSMITIDOS, keyed by launch code, prescription
        /// number, company and branch.
        /// </summary>
        private string ObterSqlReceituarioTransmitido(int codigoLancamento, long numeroReceituario, int empresa, int filial, string origemLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT NR_REGISTRO_CIDASC AS Registro,");
            sql.AppendLine("   TBL_ENTIDADES_TECNICO.NR_CREA AS CreaSC,");
            sql.AppendLine("   TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.NR_ART AS Art,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.CD_RECEITUARIO AS CodigoReceituario,");
            sql.AppendLine("	  TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS NumeroReceituario");
            sql.AppendLine("FROM TBL_RECEITUARIOS_TRANSMITIDOS ");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("   ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_RECEITUARIOS_TRANSMITIDOS.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_RECEITUARIOS_TRANSMITIDOS.CD_LANCAMENTO");
            // The record row is tied back to its prescription by NR_RECEITA, matching what
            // ObterSqlInsertReceituarios stored in CD_RECEITUARIO.
            sql.AppendLine("   AND TBL_RECEITUARIOS_GERADOS.NR_RECEITA = TBL_RECEITUARIOS_TRANSMITIDOS.CD_RECEITUARIO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_RECEITAS_CREA");
            sql.AppendLine("   ON TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_RESPONSAVEL = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("   AND TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_FILIAL = TBL_RECEITUARIOS_GERADOS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_TECNICO");
            sql.AppendLine("   ON TBL_ENTIDADES_TECNICO.CD_ENTIDADE = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("      ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine($"WHERE TBL_RECEITUARIOS_TRANSMITIDOS.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_RECEITUARIO = {numeroReceituario}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_EMPRESA = {empresa}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_FILIAL = {filial}");

            // The origin decides which note table CD_LANCAMENTO of the record row is matched
            // against, since that column holds a billing CD_LANCAMENTO or an emitted CD_NOTA
            // depending on the source.
            if (origemLancamento == "TBL_NOTAS_FATURAMENTO")
                return sql.ToString();

            sql.Clear();

            sql.AppendLine("SELECT NR_REGISTRO_CIDASC AS Registro,");
            sql.AppendLine("   TBL_ENTIDADES_TECNICO.NR_CREA AS CreaSC,");
            sql.AppendLine("   TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.NR_ART AS Art,");
            sql.AppendLine("   TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS NumeroReceituario");
            sql.AppendLine("FROM TBL_RECEITUARIOS_TRANSMITIDOS ");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS");
            sql.AppendLine("   ON TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_RECEITUARIOS_TRANSMITIDOS.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("   ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("   AND TBL_RECEITUARIOS_GERADOS.NR_RECEITA = TBL_RECEITUARIOS_TRANSMITIDOS.CD_RECEITUARIO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_RECEITAS_CREA");
            sql.AppendLine("   ON TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_RESPONSAVEL = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("   AND TBL_EMPRESAS_FILIAIS_RECEITAS_CREA.CD_FILIAL = TBL_RECEITUARIOS_GERADOS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_TECNICO");
            sql.AppendLine("   ON TBL_ENTIDADES_TECNICO.CD_ENTIDADE = TBL_RECEITUARIOS_GERADOS.CD_RESPTECNICO");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("      ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine($"WHERE TBL_RECEITUARIOS_TRANSMITIDOS.CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_RECEITUARIO = {numeroReceituario}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_EMPRESA = {empresa}");
            sql.AppendLine($"   AND TBL_RECEITUARIOS_TRANSMITIDOS.CD_FILIAL = {filial}");

            return sql.ToString();
        }
        #endregion

        #region Funções Publicas
        /// <summary>
        /// Lists prescriptions for export or cancelling; parametros must already be a WHERE clause
        /// with at least one condition, because the status filter is joined to it with AND.
        /// </summary>
        public List<Receituario> BuscarReceituarios(string parametros, CidascTipoExportacao tipoExportacao)
        {
            try
            {
                // Adds the status condition to the caller's filter, and the builder copies it into
                // both union branches. An empty parametros would leave the statement starting with
                // AND and fail in the database.
                parametros += " AND CD_STATUS = 2";

                // Materialises the rows into a list before returning, so the query has run by the
                // time the method returns.
                return this.repositorio.BuscarTodosPorQuery<Receituario>(this.ObterSqlReceituario(parametros, tipoExportacao)).ToList();
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace; no handling happens
                // here, and the same applies to the other public methods.
                throw;
            }
        }

        /// <summary>
        /// Assembles a full prescription from four queries: the header first, then address,
        /// coordinates and diagnoses, each built for the note table named by the header's
        /// OrigemLancamento.
        /// </summary>
        public Receituario ObterReceituario(int codigoEmpresa, int codigoFilial, int codigoLancamento, long numeroReceituario, int codigoMaterial, int codigoUsuario, CidascTipoExportacao tipoExportacao)
        {
            try
            {
                // Calls the builder directly rather than through BuscarReceituarios, so the status
                // condition is written here; NR_RECEITA is not in the rewrite list and reaches
                // both branches as written.
                var receituario = repositorio.BuscarPorQuery<Receituario>(ObterSqlReceituario($"WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial} AND NR_RECEITA = {numeroReceituario} AND CD_STATUS = 2", tipoExportacao));
                // The three follow-up queries read receituario.OrigemLancamento, so they depend on
                // the header lookup returning an object.
                var endereco = repositorio.BuscarPorQuery<Endereco>(ObterSqlEnderecoReceituario($"WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}  AND NR_RECEITA = {numeroReceituario}", receituario.OrigemLancamento));
                var georreferenciamento = repositorio.BuscarPorQuery<Georreferenciamento>(ObterSqlGeorreferenciamentoReceituario($"WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}  AND NR_RECEITA = {numeroReceituario}", receituario.OrigemLancamento));
                // CD_MATERIAL is written already qualified because the rewrite step does not touch
                // it; it narrows the diagnosis to the material the caller asked about.
                var diagnosticos = repositorio.BuscarTodosPorQuery<Diagnosticos>(ObterSqlDiagnosticoReceituario($"WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial} AND NR_RECEITA = {numeroReceituario} AND TBL_RECEITUARIOS_GERADOS.CD_MATERIAL = {codigoMaterial}", receituario.OrigemLancamento)).ToList();

                // The parts are attached only after all four queries succeed; if any query throws,
                // nothing is returned.
                receituario.CodigoUsuarioProcessamento = codigoUsuario;
                receituario.Endereco = endereco;
                receituario.Georreferenciamento = georreferenciamento;
                receituario.Diagnosticos = diagnosticos;

                return receituario;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Records one prescription as transmitted by executing the INSERT from
        /// ObterSqlInsertReceituarios. The stored company and branch come from the receituario
        /// object.
        /// </summary>
        public void InsertMovimentacoes(Receituario receituario, int codigoTransmitido, int codigoUsuario, string origemLancamento, int codigoFilial)
        {
            try
            {
                // Once this row exists, the prescription drops out of the non-cancel listing. It
                // shows up in the cancel listing only while its date is within the 15-day window
                // and its status is not 3.
                string query = this.ObterSqlInsertReceituarios(receituario, codigoTransmitido, codigoUsuario, origemLancamento);
                this.repositorio.Query(query);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the record row for one prescription, which makes it eligible again for the
        /// non-cancel listing unless another record row with the same launch code and number
        /// remains.
        /// </summary>
        public void DeletarReceituarioTransmitido(int codigoLancamento, long numeroReceituario, int empresa, int filial, string origemLancamento)
        {
            try
            {
                // Unlike the listing filters, this DELETE also matches company, branch and the
                // escaped origin, so a row stored under a different origin text is left in place.
                this.repositorio.Query($"DELETE FROM TBL_RECEITUARIOS_TRANSMITIDOS WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_RECEITUARIO = {numeroReceituario} AND CD_EMPRESA = {empresa} AND CD_FILIAL = {filial} AND DS_ORIGEM = '{origemLancamento?.Replace("'", "''")}'");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the registration data of a transmitted prescription using the builder's billing
        /// or emitted-notes variant chosen by origemLancamento.
        /// </summary>
        public ReceituarioTransmitido ObterReceituarioTransmitido(int codigoEmpresa, int codigoFilial, int codigoLancamento, long numeroReceituario, string origemLancamento)
        {
            try
            {
                // The argument order differs from this method's signature: the builder takes
                // launch code and prescription number before company and branch.
                return repositorio.BuscarPorQuery<ReceituarioTransmitido>(ObterSqlReceituarioTransmitido(codigoLancamento, numeroReceituario, codigoEmpresa, codigoFilial, origemLancamento));
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
