/*
 * Builds, as text, one T-SQL INSERT ... SELECT that copies service billing rows from
 * SRE_REL_FATURAMENTO_SERVICOS, joined to each launch's payment forms, into DBO.TMP_FATURAMENTO,
 * tagging every row with the current user's code. The caller's filter is first rewritten so its
 * column names point at the right joined table. It is then placed, together with the competence
 * filter, in the WHERE clause. Money columns pass through a ratio expression against
 * ValorTotalNota, and target columns this source does not supply get constants.
 */
using System;
using System.Data.Common;
using System.Text;
using Dapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public partial class FaturamentoRelatoriosRepositorio
    {
        #region [ Métodos Privados ]

        #region [ Serviço ]

        /// <summary>
        /// Filter must not be null, since Replace is called on it at once; both strings are spliced
        /// in verbatim, so each must already be valid T-SQL where it lands in the WHERE clause.
        /// </summary>
        private string RetornarSqlInsercaoFaturamentoServico(string filtro, string dsFitroCompetencia)
        {
            // Qualifies column names the filter may use, since after the join a name held by both
            // tables would be ambiguous (CD_LANCAMENTO is in both, as the join shows). Replace is
            // a plain text substitution over the whole string, so CD_CARTEIRA = 3 becomes
            // SRE_REL_FATURAMENTO_SERVICOS.CD_CARTEIRA = 3.
            filtro = filtro.Replace("CD_LANCAMENTO", "SRE_REL_FATURAMENTO_SERVICOS.CD_LANCAMENTO");
            // Payment form is tested on the joined payment-forms table, so a launch passes when
            // any of its payment-form rows matches, while the value selected below still comes
            // from SRE_REL_FATURAMENTO_SERVICOS.
            filtro = filtro.Replace("CD_FORMA_PAGAMENTO", "TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            filtro = filtro.Replace("CD_CARTEIRA", "SRE_REL_FATURAMENTO_SERVICOS.CD_CARTEIRA");

            var sql = new StringBuilder();
            // The INSERT list and the SELECT list are matched by position, not by name: both hold
            // 66 entries and the n-th selected expression fills the n-th column. Changing one side
            // without the other shifts every later value into the wrong column.
            sql.AppendLine("INSERT INTO DBO.TMP_FATURAMENTO (CD_USUARIO, CD_ID_ITEM, CD_CONVENIO_LANCAMENTO, CD_ENTIDADE_AUTORIZADA, CD_STATUS, DS_STATUS, CD_FORNECEDOR_PRINCIPAL, CD_LANCAMENTO, CD_ITEM, CD_EMPRESA, CD_FILIAL, CD_VEICULO, CD_MATERIAL, DS_SUBGRUPO, DS_GRUPO, CD_CME, CD_CLIENTE, CD_VENDEDOR, CD_TRANSPORTADOR, CD_CARTEIRA, CD_FORMA_PAGAMENTO, DS_MATERIAL, DS_UNIDADE, DS_CFOP, DS_NATUREZA_OPERACAO, DT_EMISSAO, DT_ENTREGA, DT_SAIDA, NR_DOCUMENTO, NR_CUPOM_FISCAL, NR_QUANTIDADE, NR_QUANTIDADE_PESO, NR_PLACA, VL_UNITARIO, VL_TOTAL_PRODUTOS, VL_ULTIMA_COMPRA, VL_CUSTO_MEDIO, VL_CUSTO_REPOSICAO, VL_COMISSAO, PR_COMISSAO, VL_ICMS, VL_ICMS_SUBSTITUICAO, VL_PIS, VL_COFINS, NR_ORDEM_CARREGAMENTO, DS_OBS, DS_MOTIVO_CANCELAMENTO, VL_FRETE_FOB, PR_DESCONTO_FINANCEIRO, AL_ISS, VL_BASE_ISS, VL_ISS, VL_FRETE, VL_SEGURO, VL_OUTRAS, VL_DESCONTO_RETENCOES, VL_DESCONTO, VL_DESCONTO_ITEM, CD_NOME_PROMOCAO, DT_INICIO_PROMOCAO, DT_FIM_PROMOCAO, DS_ORIGEM, CD_CLASSIFICACAO, CD_ESTADO_ENTIDADE, CD_OBRA, VL_FCP_ST)");
            // The user code is concatenated as a literal into CD_USUARIO, so rows from this run
            // can be told apart from other users' rows in the same table.
            sql.AppendLine("SELECT " + this._codigoUsuario + ",");
            // CD_ID fills CD_ID_ITEM; likewise CD_SERVICO and DS_SERVICO fill CD_MATERIAL and
            // DS_MATERIAL, and DS_NATUREZA fills DS_NATUREZA_OPERACAO.
            sql.AppendLine("       CD_ID,");
            sql.AppendLine("       CD_CONVENIO_LANCAMENTO,");
            sql.AppendLine("       CD_ENTIDADE_AUTORIZADA,");
            sql.AppendLine("       CD_STATUS,");
            sql.AppendLine("       DS_STATUS,");
            sql.AppendLine("       CD_FORNECEDOR_PRINCIPAL,");
            sql.AppendLine("       SRE_REL_FATURAMENTO_SERVICOS.CD_LANCAMENTO,");
            sql.AppendLine("       CD_ITEM,");
            sql.AppendLine("       CD_EMPRESA,");
            sql.AppendLine("       CD_FILIAL,");
            sql.AppendLine("       CD_VEICULO,");
            sql.AppendLine("       CD_SERVICO,");
            sql.AppendLine("       DS_SUBGRUPO,");
            sql.AppendLine("       DS_GRUPO,");
            sql.AppendLine("       CD_CME,");
            sql.AppendLine("       CD_CLIENTE,");
            sql.AppendLine("       CD_VENDEDOR,");
            sql.AppendLine("       CD_TRANSPORTADOR,");
            sql.AppendLine("       SRE_REL_FATURAMENTO_SERVICOS.CD_CARTEIRA,");
            sql.AppendLine("       SRE_REL_FATURAMENTO_SERVICOS.CD_FORMA_PAGAMENTO,");
            sql.AppendLine("       DS_SERVICO,");
            sql.AppendLine("       DS_UNIDADE,");
            sql.AppendLine("       DS_CFOP,");
            sql.AppendLine("       DS_NATUREZA,");
            sql.AppendLine("       DT_EMISSAO,");
            // Constant 0 fills DT_ENTREGA; the later zeros do the same for NR_CUPOM_FISCAL,
            // NR_QUANTIDADE_PESO, VL_ULTIMA_COMPRA, VL_ICMS, VL_ICMS_SUBSTITUICAO, VL_FRETE,
            // VL_SEGURO and VL_OUTRAS.
            sql.AppendLine("       0,");
            sql.AppendLine("       DT_SAIDA,");
            // A null document number is stored as 0; GROUP BY uses the raw column, so null and
            // non-null numbers still form separate groups.
            sql.AppendLine("       ISNULL(NR_DOCUMENTO, 0) AS NR_DOCUMENTO,");
            sql.AppendLine("       0,");
            sql.AppendLine("       NR_QUANTIDADE,");
            sql.AppendLine("       0,");
            sql.AppendLine("       NR_PLACA,");
            // Each value V is computed as (T * ((V * 100) / NULLIF(T, 0))) / 100 with T =
            // ValorTotalNota, which gives back V apart from rounding in the inner division: T =
            // 200, V = 50 gives 5000 / 200 = 25, 200 * 25 = 5000, 5000 / 100 = 50. When T is 0,
            // NULLIF yields NULL, the whole product is NULL and ISNULL falls back to V itself.
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_UNITARIO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_UNITARIO) AS VL_UNITARIO,");
            // VL_TOTAL fills VL_TOTAL_PRODUTOS; aliases such as AS VL_CUSTO_OS only name the
            // result and do not steer which column a value goes to.
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_TOTAL * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_TOTAL) AS VL_TOTAL,");
            sql.AppendLine("       0,");
            // By position VL_CUSTO_OS lands in VL_CUSTO_MEDIO.
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_CUSTO_OS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_CUSTO_OS) AS VL_CUSTO_OS,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_CUSTO_REPOSICAO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_CUSTO_REPOSICAO) AS VL_CUSTO_REPOSICAO,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_COMISSAO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_COMISSAO) AS VL_COMISSAO,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.PR_COMISSAO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.PR_COMISSAO) AS PR_COMISSAO,");
            sql.AppendLine("       0,");
            sql.AppendLine("       0,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_PIS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_PIS) AS VL_PIS,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_COFINS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_COFINS) AS VL_COFINS,");
            sql.AppendLine("       NR_ORDEM_CARREGAMENTO,");
            sql.AppendLine("       DS_OBS,");
            sql.AppendLine("       DS_MOTIVO_CANCELAMENTO,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_FRETE_FOB * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_FRETE_FOB) AS VL_FRETE_FOB,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.PR_DESCONTO_FINANCEIRO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.PR_DESCONTO_FINANCEIRO) AS PR_DESCONTO_FINANCEIRO,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.AL_ISS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.AL_ISS) AS AL_ISS,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_BASE_ISS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_BASE_ISS) AS VL_BASE_ISS,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_ISS * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_ISS) AS VL_ISS,");
            sql.AppendLine("       0,");
            sql.AppendLine("       0,");
            sql.AppendLine("       0,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_RETENCOES * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_RETENCOES) AS VL_DESCONTO_RETENCOES,");
            // VL_DESCONTO_RATEADO fills VL_DESCONTO.
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_RATEADO * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO,");
            sql.AppendLine("       ISNULL((SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota * ((SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_ITEM * 100) / NULLIF(SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota, 0))) / 100, SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM,");
            sql.AppendLine("       CD_NOME_PROMOCAO,");
            sql.AppendLine("       DT_INICIO_PROMOCAO,");
            sql.AppendLine("       DT_FIM_PROMOCAO,");
            // Literal origin tag stored in DS_ORIGEM for every row this statement inserts.
            sql.AppendLine("       'NFS',");
            sql.AppendLine("       CD_CLASSIFICACAO,");
            sql.AppendLine("       CD_ESTADO_ENTIDADE,");
            sql.AppendLine("       CD_OBRA,");
            // Last entry, mapped to VL_FCP_ST, which this statement fills with 0.
            sql.AppendLine("       0 AS VL_FCP_ST");
            sql.AppendLine("FROM SRE_REL_FATURAMENTO_SERVICOS");
            // Inner join: a launch with no row in TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO is left
            // out, and one with several payment forms yields one joined row per form before
            // grouping.
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO ON TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO.CD_LANCAMENTO = SRE_REL_FATURAMENTO_SERVICOS.CD_LANCAMENTO");
            // The competence text follows the filter after one space inside the same parentheses,
            // so it must read as a continuation of that expression, for example starting with AND,
            // or be empty.
            sql.AppendLine("WHERE (" + filtro + " " + dsFitroCompetencia + ")");
            // With no aggregates, GROUP BY acts like DISTINCT over these columns; since
            // CD_FORMA_PAGAMENTO is taken from the service table, the rows the join repeats per
            // payment form are identical and merge into one. Every non-constant column read by the
            // SELECT must be listed, which is why ValorTotalNota appears although it is only used
            // inside the ratio expressions; a new selected column must be added here too or SQL
            // Server rejects the query.
            sql.AppendLine("GROUP BY CD_ID,");
            sql.AppendLine("         CD_CONVENIO_LANCAMENTO,");
            sql.AppendLine("         CD_ENTIDADE_AUTORIZADA,");
            sql.AppendLine("         CD_STATUS,");
            sql.AppendLine("         DS_STATUS,");
            sql.AppendLine("         CD_FORNECEDOR_PRINCIPAL,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.CD_LANCAMENTO,");
            sql.AppendLine("         CD_ITEM,");
            sql.AppendLine("         CD_EMPRESA,");
            sql.AppendLine("         CD_FILIAL,");
            sql.AppendLine("         CD_VEICULO,");
            sql.AppendLine("         CD_SERVICO,");
            sql.AppendLine("         DS_SUBGRUPO,");
            sql.AppendLine("         DS_GRUPO,");
            sql.AppendLine("         CD_CME,");
            sql.AppendLine("         CD_CLIENTE,");
            sql.AppendLine("         CD_VENDEDOR,");
            sql.AppendLine("         CD_TRANSPORTADOR,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.CD_CARTEIRA,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.CD_FORMA_PAGAMENTO,");
            sql.AppendLine("         DS_SERVICO,");
            sql.AppendLine("         DS_UNIDADE,");
            sql.AppendLine("         DS_CFOP,");
            sql.AppendLine("         DS_NATUREZA,");
            sql.AppendLine("         DT_EMISSAO,");
            sql.AppendLine("         DT_SAIDA,");
            sql.AppendLine("         NR_DOCUMENTO,");
            sql.AppendLine("         NR_QUANTIDADE,");
            sql.AppendLine("         NR_PLACA,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_UNITARIO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.ValorTotalNota,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_TOTAL,");
            sql.AppendLine("         VL_CUSTO_OS,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_CUSTO_REPOSICAO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_COMISSAO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.PR_COMISSAO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_PIS,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_COFINS,");
            sql.AppendLine("         NR_ORDEM_CARREGAMENTO,");
            sql.AppendLine("         DS_OBS,");
            sql.AppendLine("         DS_MOTIVO_CANCELAMENTO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_FRETE_FOB,");
            sql.AppendLine("         PR_DESCONTO_FINANCEIRO,");
            sql.AppendLine("         AL_ISS,");
            sql.AppendLine("         VL_BASE_ISS,");
            sql.AppendLine("         VL_ISS,");
            sql.AppendLine("         VL_DESCONTO_RETENCOES,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_RATEADO,");
            sql.AppendLine("         SRE_REL_FATURAMENTO_SERVICOS.VL_DESCONTO_ITEM,");
            sql.AppendLine("         CD_NOME_PROMOCAO,");
            sql.AppendLine("         DT_INICIO_PROMOCAO,");
            sql.AppendLine("         DT_FIM_PROMOCAO,");
            sql.AppendLine("         CD_CLASSIFICACAO,");
            sql.AppendLine("         CD_ESTADO_ENTIDADE,");
            sql.AppendLine("         CD_OBRA");
            // AppendLine ends each fragment with a newline, which T-SQL treats as whitespace, so
            // adjacent fragments never run together.
            return sql.ToString();
        }

        #endregion [ Serviço ]

        #endregion [ Métodos Privados ]
    }
}
