/*
 * Builds and runs the SQL for two record sets over TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS. One
 * holds header rows chosen by caller filter text; the other holds message rows of a single
 * document chosen by its code. Each public method passes the text from its private builder to the
 * shared RepositorioBaseEmpresarial instance. That instance maps the columns onto RegistroD100 or
 * RegistroD195 by name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoD;
using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    public class ConsultasBlocoDRegistroD100
    {
        public ConsultasBlocoDRegistroD100()
        {

        }

        public IEnumerable<RegistroD100> ConsultarCteOsRegistroD100(string filtro)
        {
            var registroD100Empresarial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroD100>(BuscarCteOsRegistroD100(filtro));
            
            return registroD100Empresarial;
        }

        public IEnumerable<RegistroD195> ConsultarCteOsRegistroD195(int codigoConhecimento)
        {
            var registroD195Empresarial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroD195>(GerarBlocoD195CteOs(codigoConhecimento));

            return registroD195Empresarial;
        }

        /// <summary>
        /// filtro must be a non-null SQL condition written with unqualified CD_FILIAL and
        /// CD_EMPRESA. Replace prefixes every occurrence with the CTEOS alias, so text already
        /// written as CTEOS.CD_FILIAL would become CTEOS.CTEOS.CD_FILIAL.
        /// </summary>
        private string BuscarCteOsRegistroD100(string filtro)
        {
            var sql = new StringBuilder();

            filtro = filtro.Replace("CD_FILIAL", "CTEOS.CD_FILIAL")
                           .Replace("CD_EMPRESA", "CTEOS.CD_EMPRESA");

            // IND_OPER, IND_EMIT, CD_MOD, COD_SIT, VL_NT and the empty-string columns are
            // literals, the same on every row, not values read from the tables.
            sql.AppendLine("SELECT 1 AS IND_OPER, 0 AS IND_EMIT, TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_TIPO_PAGAMENTO, 67 AS CD_MOD,  CTEOS.CD_FILIAL, CTEOS.CD_CONHECIMENTO, 0 AS COD_SIT,");
            sql.AppendLine("TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA, TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE, CTEOS.NR_CHAVE_CTE, CTEOS.NR_CONHECIMENTO, CTEOS.DT_EMISSAO,");
            sql.AppendLine("CTEOS.DT_VIAGEM as DT_PREVISAO_ENTREGA, CTEOS.CD_TIPO_CONHECIMENTO AS TP_CTE, '' AS CHV_CTE_REF,  CTEOS.VL_TOTAL, CTEOS.VL_DESCONTO, CTEOS.VL_FRETE,");
            sql.AppendLine("CTEOS.VL_ICMS, CTEOS.VL_BASE_ICMS, '0,00' AS VL_NT, '' AS COD_CTA, CTEOS.CD_TIPO_SERVICO AS IND_FRT, CTEOS.CD_EMPRESA, CTEOS.CD_STATUS, CTEOS.CD_DESTINATARIO,");
            sql.AppendLine("CTEOS.CD_DESTINATARIO, CTEOS.AL_FCP_UF_FIM, CTEOS.AL_ICMS_UF_FIM, CTEOS.AL_ICMS_INTER, CTEOS.AL_ICMS_INTER_PART, CTEOS.VL_BC_UF_FIM,  CTEOS.VL_FCP_UF_FIM, CTEOS.VL_ICMS_UF_FIM, ");
            sql.AppendLine("CTEOS.VL_ICMS_UF_INI, CIDADEINICIAL.CD_RAIS AS CD_IBGE_INICIAL, CIDADEFINAL.CD_RAIS AS CD_IBGE_FINAL, CTEOS.DS_CFOP, CTEOS.AL_ICMS, CTEOS.PR_REDUCAO,");
            // SUBSTRING takes two characters starting at the second, so a DS_SITTRIBUTARIA of
            // '090' yields '90' as CST.
            sql.AppendLine("SUBSTRING(TBL_CME.DS_SITTRIBUTARIA, 2, 2) AS CST, '' AS COD_OBS, 0 as VL_CREDITO_OUTORGADO, CTEOS.VL_OUTROS, TBL_CME.DS_EXTENSAO_CONTABIL, TBL_CME.DS_EXTENSAO_CONTABIL_AVISTA");
            sql.AppendLine("FROM TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS AS CTEOS WITH (NOLOCK)");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS WITH (NOLOCK) ON CTEOS.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE");
            // The LEFT JOINs keep a document with no matching payment form or city and leave those
            // columns NULL. The INNER JOINs to the series table and TBL_CME drop any document
            // lacking either.
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO WITH (NOLOCK) ON CTEOS.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES CIDADEINICIAL ON CIDADEINICIAL.CD_CIDADE = CTEOS.CD_CIDADE_INICIAL");
            sql.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES CIDADEFINAL ON CIDADEFINAL.CD_CIDADE = CTEOS.CD_CIDADE_FINAL");
            sql.AppendLine("INNER JOIN TBL_CME ON TBL_CME.CD_CME = CTEOS.CD_CME");
            // On top of whatever filtro selects, only documents whose CD_STATUS is 2 or 4 are
            // returned.
            sql.AppendLine(string.Format("WHERE {0} AND (CTEOS.CD_STATUS = 2 OR CTEOS.CD_STATUS = 4)", filtro));

            return sql.ToString();
        }

        /// <summary>
        /// Returns one row per message of the given document, and only when its CD_STATUS is 2. A
        /// document with no message rows yields nothing. TBL_EMPRESAS_FILIAIS adds no columns, but
        /// its inner join drops a document whose CD_FILIAL has no match there.
        /// </summary>
        private string GerarBlocoD195CteOs(int codigoConhecimento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CTEOS.CD_CONHECIMENTO, CTEOS.CD_STATUS, CTEOS.CD_EMPRESA, CTEOS.CD_FILIAL, CTEOS.DT_EMISSAO, MSGCTEOS.CD_MENSAGEM, MSGCTEOS.DS_MENSAGEM, CTEOS.DS_OBS_GERAIS");
            sql.AppendLine("FROM TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS AS CTEOS INNER JOIN ");
            sql.AppendLine("TBL_TRANSPORTES_CONHECIMENTO_FRETE_MENSAGENS_OS AS MSGCTEOS ON MSGCTEOS.CD_CONHECIMENTO = CTEOS.CD_CONHECIMENTO INNER JOIN");
            sql.AppendLine(string.Format("TBL_EMPRESAS_FILIAIS ON CTEOS.CD_FILIAL = TBL_EMPRESAS_FILIAIS.CD_FILIAL WHERE (CTEOS.CD_STATUS = 2) AND CTEOS.CD_CONHECIMENTO = {0}", codigoConhecimento));

            return sql.ToString();
        }
    }
}
