/*
 * Reads branch (filial) data through the query helpers inherited from RepositorioBasico and
 * reached as bcd. Most methods build SQL text or filter fragments by concatenating integer codes
 * straight into the statement. The series-number lookup, the only one taking a string, doubles any
 * single quotes first. Results are mapped to entities, a string, a bool, DadosErp or EstadoEnum,
 * depending on the query. Some lookups filter by company and branch together, while others filter
 * by branch code alone.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Armamento.Enum;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.IntegracaoSyn.Entidades;

namespace Mivorio.Empresarial.Repositorio.FilialRepositorio
{
    public class FilialRepositorio : RepositorioBasico
    {
        /// <summary>
        /// The parameterless constructor uses the shared instance from
        /// RepositorioBaseEmpresarial.ObterInstancia. The other constructor accepts an injected
        /// repository.
        /// </summary>
        public FilialRepositorio() : base(RepositorioBaseEmpresarial.ObterInstancia)
        {

        }

        public FilialRepositorio(IRepositorioBase repositorio) : base(repositorio)
        {

        }

        public Entities.Filial.Filial ObterFilial(int codigoFilial, int codigoEmpresa)
        {
            // For company 3 and branch 7 the filter becomes "CD_EMPRESA = 3 AND CD_FILIAL = 7".
            return bcd.BuscarPorQueryGerador<Entities.Filial.Filial>("CD_EMPRESA = " + codigoEmpresa + " AND CD_FILIAL = " + codigoFilial);
        }

        public List<Entities.Filial.Filial> ObterFiliais(int codigoEmpresa)
        {
            // Returns every branch of the company as a list.
            return bcd.BuscarTodosPorQueryGerador<Entities.Filial.Filial>("CD_EMPRESA = " + codigoEmpresa).ToList();
        }

        public string ObterUrlWebServiceFilial(int codigoEmpresa, int codigoFilial)
        {
            var sb = new StringBuilder();
            // The URL is returned only when the NFS-e software is configured and the URL is not
            // empty; otherwise the result is ''. A missing web-service row leaves DS_URL NULL, the
            // comparison is then not true, and the ELSE branch applies.
            sb.AppendLine("   SELECT CASE WHEN TBL_EMPRESAS_FILIAIS.DS_SOFTWARE_NFSE <> 'NÃO CONFIGURADO' AND TBL_NFSE_WEBSERVICE.DS_URL <> ''");
            sb.AppendLine("          THEN TBL_NFSE_WEBSERVICE.DS_URL");
            sb.AppendLine("          ELSE ''");
            sb.AppendLine("      END RETORNO");
            sb.AppendLine("     FROM TBL_EMPRESAS_FILIAIS");
            sb.AppendLine("LEFT JOIN TBL_NFSE_WEBSERVICE ON TBL_NFSE_WEBSERVICE.CD_EMPRESA = TBL_EMPRESAS_FILIAIS.CD_EMPRESA AND TBL_NFSE_WEBSERVICE.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL");
            // The service filter sits in the join condition rather than in WHERE, so a branch
            // without a 'Link Impressão RPS' row still returns one row, with ''.
            sb.AppendLine("      AND TBL_NFSE_WEBSERVICE.DS_SERVICO = 'Link Impressão RPS'");
            sb.AppendLine("    WHERE TBL_EMPRESAS_FILIAIS.CD_EMPRESA = " + codigoEmpresa);
            sb.AppendLine("\t   AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = " + codigoFilial);

            return bcd.BuscarPorQuery<string>(sb.ToString());
        }

        public SerieNota ObterSerieNota(int codigoSerie)
        {
            // Looks the series up by its key value.
            return bcd.BuscarPorQueryGerador<SerieNota>(codigoSerie);
        }

        public SerieNota ObterSerieNotaPorNumeroSerie(string numeroSerieDanfe)
        {
            // Quotes are doubled before embedding, so "1'A" is sent as '1''A'. A null argument
            // yields the fragment NR_SERIE_DANFE = ''.
            return bcd.BuscarPorQueryGerador<SerieNota>("NR_SERIE_DANFE = '" + numeroSerieDanfe?.Replace("'", "''") + "'");
        }

        public bool BuscarQuantidadeMetasComissaoFiliais() =>
            bcd.BuscarPorQuery<bool>("SELECT COUNT(1) FROM TBL_EMPRESAS_FILIAIS_METAS_COMISSAO");

        public string RetornarCnpjFilial(int codigoEmpresa, int codigoFilial)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT TBL_ENTIDADES.NR_CPFCNPJ ");
            sb.Append("FROM TBL_EMPRESAS_FILIAIS ");
            sb.Append("JOIN TBL_EMPRESAS ON TBL_EMPRESAS.CD_EMPRESA = TBL_EMPRESAS_FILIAIS.CD_EMPRESA ");
            sb.Append("JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE ");
            // Both joins are inner joins, so a branch with no matching company or entity row
            // returns no CNPJ.
            sb.Append("WHERE TBL_EMPRESAS_FILIAIS.CD_EMPRESA = " + codigoEmpresa + " AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = " + codigoFilial + " ");

            return bcd.BuscarPorQuery<string>(sb.ToString());
        }

        public DadosErp RetornarDadosErp(int codigoFilial)
        {
            var st = new StringBuilder();
            // The column aliases name the DadosErp members that the row is mapped onto.
            st.AppendLine(@"SELECT ENTIDADE_CLIENTE.NR_CPFCNPJ_SEM_FORMATO AS CnpjCliente,");
            st.AppendLine(@"       ENTIDADE_ESCRITORIO.NR_CPFCNPJ_SEM_FORMATO AS CnpjEscritorio,");
            st.AppendLine(@"       ENTIDADE_CLIENTE.DS_EMAIL AS Email,");
            st.AppendLine(@"       DS_CHAVE_INTEGRACAO_ESCRITORIO_CONTABIL AS Token,");
            st.AppendLine(@"       DT_CHAVE_INTEGRACAO_ULTIMA_GERACAO AS TokenUltimaGeracao");
            st.AppendLine(@"FROM TBL_EMPRESAS_FILIAIS");
            st.AppendLine(@"INNER JOIN TBL_ENTIDADES AS ENTIDADE_CLIENTE ON ENTIDADE_CLIENTE.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            // TBL_ENTIDADES is joined twice: once as the branch's own entity (the client) and once
            // as its accounting office. A branch without an accounting office therefore returns no
            // row.
            st.AppendLine(@"INNER JOIN TBL_ENTIDADES AS ENTIDADE_ESCRITORIO ON ENTIDADE_ESCRITORIO.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ESCRITORIO_CONTABIL");
            // Only the branch code is filtered; the company code is not part of this query.
            st.AppendLine(@"WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = " + codigoFilial);

            return bcd.BuscarPorQuery<DadosErp>(st.ToString());
        }

        public bool BuscarValidacaoNomeVendaProdutoNfe(int codigoFilial)
        {
            // Loads the whole branch entity by key just to read its NomeVendaMateriaisNfe flag.
            return bcd.BuscarPorQueryGerador<Entities.Filial.Filial>(codigoFilial).NomeVendaMateriaisNfe;
        }

        public EstadoEnum ObterEstadoFilial(int codigoFilial)
        {
            StringBuilder st = new StringBuilder();
            // Walks from branch to entity to city to state, and returns the state's CD_ESTADO
            // mapped onto EstadoEnum.
            st.AppendLine("SELECT TBL_ENDERECO_ESTADOS.CD_ESTADO");
            st.AppendLine("FROM TBL_EMPRESAS_FILIAIS");
            st.AppendLine("JOIN TBL_ENTIDADES ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            st.AppendLine("JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            st.AppendLine("JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            st.AppendLine("WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = " + codigoFilial);

            return bcd.BuscarPorQuery<EstadoEnum>(st.ToString());
        }
    }
}
