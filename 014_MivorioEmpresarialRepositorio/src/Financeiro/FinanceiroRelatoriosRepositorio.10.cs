using System.Text;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    public partial class FinanceiroRelatoriosRepositorio
    {
        #region RETORNAR SQL QUERYS

        private string RetornarSqlInsercaoRelatorioContasPagarCP(string filtro, int tipoData)
        {
            filtro = filtro.Replace("CD_LANCAMENTO", "SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            filtro = filtro.Replace("X_BOLETO_AGRUPADO", "SRE_FINANCEIRO_TITULOS_APAGAR.X_BOLETO_AGRUPADO");
            filtro = filtro.Replace("DT_VENCIMENTO", "SRE_FINANCEIRO_TITULOS_APAGAR.DT_VENCIMENTO");
            filtro = filtro.Replace("DT_EMISSAO", "SRE_FINANCEIRO_TITULOS_APAGAR.DT_EMISSAO");
            filtro = filtro.Replace("CD_EMPRESA", "SRE_FINANCEIRO_TITULOS_APAGAR.CD_EMPRESA");
            filtro = filtro.Replace("CD_FILIAL", "SRE_FINANCEIRO_TITULOS_APAGAR.CD_FILIAL");
            filtro = filtro.Replace("CD_CENTRO_CUSTO", "SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO");

            StringBuilder sqlInsert = new StringBuilder();

            sqlInsert.AppendLine("INSERT INTO TMP_FINANCEIRO_FLUXO_CAIXA_PREVISTO_REALIZADO( DS_TIPO, CD_USUARIO, CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_ENTIDADE, CD_CARTEIRA, DT_EMISSAO, DT_VENCIMENTO, DS_CARTEIRA, DS_REFERENTE, DS_ENTIDADE, DS_ORIGEM, NR_DOCUMENTO, NR_PARCELA, NR_PARCELAS, VL_PARCELA, CD_CARTEIRA_PARCELA, VL_SALDO, VL_ARECEBER, VL_APAGAR, VL_ARECEBER_PROJECOES, VL_APAGAR_PROJECOES, X_VISUALIZA_FLUXO, NR_DIAS_ADICIONADOS, NR_DIAS_ADICIONADOS_CARTEIRA, DT_POSICAO, VL_RECEBIMENTO, VL_PAGAMENTO, DT_PAGAMENTO, VL_OUTROS_ACRESCIMOS_CR, VL_OUTRAS_DEDUCOES_CR, VL_OUTROS_ACRESCIMOS_CP, VL_OUTRAS_DEDUCOES_CP, VL_JURO, VL_MULTA, VL_DESCONTO, DT_MOVIMENTO, VL_CUSTO, NR_PERCENTUAL, CD_CENTRO_CUSTO, DT_COMPETENCIA, DS_CENTRO_CUSTO, CD_CONTA_GERENCIAL, DS_CONTA_GERENCIAL)");
            sqlInsert.AppendLine("SELECT ");
            sqlInsert.AppendLine("	'PREVISTO' AS TIPO,");
            sqlInsert.AppendLine($"	{_codigoUsuario} AS CD_USUARIO,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_EMPRESA,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_FILIAL,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_FORNECEDOR AS CD_ENTIDADE,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_CARTEIRA,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.DT_EMISSAO,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.DT_VENCIMENTO,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.DS_CARTEIRA,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.DS_REFERENTE,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.DS_ENTIDADE,");
            sqlInsert.AppendLine("	'CP' AS DS_ORIGEM,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.NR_DOCUMENTO,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA,");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELAS,");
            sqlInsert.AppendLine("	CASE");
            sqlInsert.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sqlInsert.AppendLine("		THEN");
            sqlInsert.AppendLine("			SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA ");
            sqlInsert.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0		");
            sqlInsert.AppendLine("		THEN ");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA			");
            sqlInsert.AppendLine("		ELSE");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sqlInsert.AppendLine("	END AS VL_PARCELA,	");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR.CD_CARTEIRA_PARCELA,");
            sqlInsert.AppendLine("	CASE");
            sqlInsert.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sqlInsert.AppendLine("		THEN");
            sqlInsert.AppendLine("			SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO ");
            sqlInsert.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA <> 0		");
            sqlInsert.AppendLine("		THEN ");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA			");
            sqlInsert.AppendLine("		ELSE");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sqlInsert.AppendLine("	END AS VL_SALDO,	");
            sqlInsert.AppendLine("	0 AS VL_ARECEBER,");
            sqlInsert.AppendLine("	CASE");
            sqlInsert.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sqlInsert.AppendLine("		THEN");
            sqlInsert.AppendLine("			SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO ");
            sqlInsert.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA <> 0		");
            sqlInsert.AppendLine("		THEN ");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA			");
            sqlInsert.AppendLine("		ELSE");
            sqlInsert.AppendLine("			ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sqlInsert.AppendLine("	END AS VL_APAGAR,	");
            sqlInsert.AppendLine("	0 AS VL_ARECEBER_PROJECOES,");
            sqlInsert.AppendLine("	0 AS VL_APAGAR_PROJECOES,");
            sqlInsert.AppendLine("	0 AS X_VISUALIZA_FLUXO,");
            sqlInsert.AppendLine("	0 AS NR_DIAS_ADICIONADOS,");
            sqlInsert.AppendLine("	0 AS NR_DIAS_ADICIONADOS_CARTEIRA,");
            sqlInsert.AppendLine("	NULL AS DT_POSICAO,");
            sqlInsert.AppendLine("	0 AS VL_RECEBIMENTO,");
            sqlInsert.AppendLine("	0 AS VL_PAGAMENTO,");
            sqlInsert.AppendLine("	NULL AS DT_PAGAMENTO,");
            sqlInsert.AppendLine("	0 AS VL_OUTROS_ACRESCIMOS_CR,");
            sqlInsert.AppendLine("	0 AS VL_OUTRAS_DEDUCOES_CR,");
            sqlInsert.AppendLine("	0 AS VL_OUTROS_ACRESCIMOS_CP,");
            sqlInsert.AppendLine("	0 AS VL_OUTRAS_DEDUCOES_CP,");
            sqlInsert.AppendLine("	0 AS VL_JURO,");
            sqlInsert.AppendLine("	0 AS VL_MULTA,");
            sqlInsert.AppendLine("	0 AS VL_DESCONTO,");
            sqlInsert.AppendLine("	" + (tipoData == 0 ? "SRE_FINANCEIRO_TITULOS_APAGAR.DT_VENCIMENTO" : "SRE_FINANCEIRO_TITULOS_APAGAR.DT_EMISSAO") + " AS DT_MOVIMENTO,");
            sqlInsert.AppendLine("	ISNULL(SEL_CUSTOS_DESDOBRADOS.VL_CUSTO,0) AS VL_CUSTO,");
            sqlInsert.AppendLine("	ISNULL(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL,0) AS NR_PERCENTUAL,");
            sqlInsert.AppendLine("	SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO,");
            sqlInsert.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DT_COMPETENCIA,");
            sqlInsert.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DS_CENTRO_CUSTO,");
            sqlInsert.AppendLine("	SEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL,");
            sqlInsert.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DS_CONTA_GERENCIAL");
            sqlInsert.AppendLine("FROM ");
            sqlInsert.AppendLine("	SRE_FINANCEIRO_TITULOS_APAGAR");
            sqlInsert.AppendLine("	LEFT JOIN SEL_CUSTOS_DESDOBRADOS ON SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO");
            sqlInsert.AppendLine("	AND SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM = 'CP'");
            sqlInsert.AppendLine("	LEFT JOIN (SELECT DISTINCT ");
            sqlInsert.AppendLine("				SUM(ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA AS DIFERENCAENCONTRADA,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA,");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("			FROM ");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR");
            sqlInsert.AppendLine("				INNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO					");
            sqlInsert.AppendLine("			GROUP BY");
            sqlInsert.AppendLine("               SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.VL_PARCELA,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO,");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_PARCELA ON SOMATOTAL_VL_PARCELA.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO AND SOMATOTAL_VL_PARCELA.NR_PARCELA = SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA AND SOMATOTAL_VL_PARCELA.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("	LEFT JOIN (SELECT DISTINCT ");
            sqlInsert.AppendLine("				SUM(ROUND(SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO AS DIFERENCAENCONTRADA,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA,");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("			FROM ");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR");
            sqlInsert.AppendLine("				INNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO					");
            sqlInsert.AppendLine("			GROUP BY");
            sqlInsert.AppendLine("               SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.VL_SALDO,");
            sqlInsert.AppendLine("				SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO,");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_SALDO ON SOMATOTAL_VL_SALDO.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO AND SOMATOTAL_VL_SALDO.NR_PARCELA = SRE_FINANCEIRO_TITULOS_APAGAR.NR_PARCELA AND SOMATOTAL_VL_SALDO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("	LEFT JOIN (SELECT DISTINCT ");
            sqlInsert.AppendLine("				MAX(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL) AS PERCENTUALMAIOR, SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO, SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("			FROM	");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS				");
            sqlInsert.AppendLine("			GROUP BY");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO,");
            sqlInsert.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS MAIORLANCAMENTO ON MAIORLANCAMENTO.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO AND MAIORLANCAMENTO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sqlInsert.AppendLine("WHERE");
            sqlInsert.AppendLine("	" + filtro);

            return sqlInsert.ToString();
        }
        #endregion
    }

}
