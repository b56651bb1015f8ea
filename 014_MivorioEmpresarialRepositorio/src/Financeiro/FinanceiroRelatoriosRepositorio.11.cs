using System.Linq.Expressions;
using Mivorio.Empresarial.Entities;
using System.Text;
using System;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    public partial class FinanceiroRelatoriosRepositorio
    {
        private string RetornarSqlInsercaoRelatorioProjecoesPagarCPP(string filtro, int tipoData)
        {
            //Alterando para o filtro a tabela desejada
            filtro = filtro.Replace("CD_LANCAMENTO", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO");
            filtro = filtro.Replace("X_BOLETO_AGRUPADO", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.X_BOLETO_AGRUPADO");
            filtro = filtro.Replace("DT_VENCIMENTO", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_VENCIMENTO");
            filtro = filtro.Replace("DT_EMISSAO", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_EMISSAO");
            filtro = filtro.Replace("CD_EMPRESA", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_EMPRESA");
            filtro = filtro.Replace("CD_FILIAL", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_FILIAL");
            filtro = filtro.Replace("DT_PAGAMENTO", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_PAGAMENTO");
            filtro = filtro.Replace("X_GEROU_CP", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.X_GEROU_CP");
            filtro = filtro.Replace("CD_CENTRO_CUSTO", "SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO");
            filtro = filtro.Replace("CD_ENTIDADE", "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_ENTIDADE");
            
            StringBuilder query = new StringBuilder();
            query.AppendLine("INSERT INTO TMP_FINANCEIRO_FLUXO_CAIXA_PREVISTO_REALIZADO( DS_TIPO, CD_USUARIO, CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_ENTIDADE, CD_CARTEIRA, DT_EMISSAO, DT_VENCIMENTO, DS_CARTEIRA, DS_REFERENTE, DS_ENTIDADE, DS_ORIGEM, NR_DOCUMENTO, NR_PARCELA, NR_PARCELAS, VL_PARCELA, CD_CARTEIRA_PARCELA, VL_SALDO, VL_ARECEBER, VL_APAGAR, VL_ARECEBER_PROJECOES, VL_APAGAR_PROJECOES, X_VISUALIZA_FLUXO, NR_DIAS_ADICIONADOS, NR_DIAS_ADICIONADOS_CARTEIRA, DT_POSICAO, VL_RECEBIMENTO, VL_PAGAMENTO, DT_PAGAMENTO, VL_OUTROS_ACRESCIMOS_CR, VL_OUTRAS_DEDUCOES_CR, VL_OUTROS_ACRESCIMOS_CP, VL_OUTRAS_DEDUCOES_CP, VL_JURO, VL_MULTA, VL_DESCONTO, DT_MOVIMENTO, VL_CUSTO, NR_PERCENTUAL, CD_CENTRO_CUSTO, DT_COMPETENCIA, DS_CENTRO_CUSTO, CD_CONTA_GERENCIAL, DS_CONTA_GERENCIAL)");
            query.AppendLine("SELECT");
            query.AppendLine("	'PREVISTO' AS TIPO,");
            query.AppendLine("	" + _codigoUsuario + " AS CD_USUARIO,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_EMPRESA,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_FILIAL,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_ENTIDADE,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_CARTEIRA,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_EMISSAO,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_VENCIMENTO,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DS_CARTEIRA,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DS_REFERENTE,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DS_ENTIDADE,");
            query.AppendLine("	'CPP' AS DS_ORIGEM,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO AS NR_DOCUMENTO,");
            query.AppendLine("	0 AS NR_PARCELA,");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.NR_PARCELA AS NR_PARCELAS,");
            query.AppendLine("	CASE");
            query.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("		THEN");
            query.AppendLine("			SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA ");
            query.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0		");
            query.AppendLine("		THEN ");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA			");
            query.AppendLine("		ELSE");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("	END AS VL_PARCELA,	");
            query.AppendLine("	NULL AS CD_CARTEIRA_PARCELA,");
            query.AppendLine("	CASE");
            query.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("		THEN");
            query.AppendLine("			SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA ");
            query.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0		");
            query.AppendLine("		THEN ");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA			");
            query.AppendLine("		ELSE");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("	END AS VL_SALDO,	");
            query.AppendLine("	0 AS VL_ARECEBER,");
            query.AppendLine("	0 AS VL_APAGAR,");
            query.AppendLine("	0 AS VL_ARECEBER_PROJECOES,");
            query.AppendLine("	CASE");
            query.AppendLine("		WHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("		THEN");
            query.AppendLine("			SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA ");
            query.AppendLine("		WHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0		");
            query.AppendLine("		THEN ");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA			");
            query.AppendLine("		ELSE");
            query.AppendLine("			ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("	END AS VL_APAGAR_PROJECOES,	");
            query.AppendLine("	0 AS X_VISUALIZA_FLUXO,");
            query.AppendLine("	0 AS NR_DIAS_ADICIONADOS,");
            query.AppendLine("	0 AS NR_DIAS_ADICIONADOS_CARTEIRA,");
            query.AppendLine("	NULL AS DT_POSICAO,");
            query.AppendLine("	0 AS VL_RECEBIMENTO,");
            query.AppendLine("	0 AS VL_PAGAMENTO,");
            query.AppendLine("	NULL AS DT_PAGAMENTO,");
            query.AppendLine("	0 AS VL_OUTROS_ACRESCIMOS_CR,");
            query.AppendLine("	0 AS VL_OUTRAS_DEDUCOES_CR,");
            query.AppendLine("	0 AS VL_OUTROS_ACRESCIMOS_CP,");
            query.AppendLine("	0 AS VL_OUTRAS_DEDUCOES_CP,");
            query.AppendLine("	0 AS VL_JURO,");
            query.AppendLine("	0 AS VL_MULTA,");
            query.AppendLine("	0 AS VL_DESCONTO,");
            query.AppendLine("	" + (tipoData == 0 ? "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_VENCIMENTO" : "SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.DT_EMISSAO") + " AS DT_MOVIMENTO,");
            query.AppendLine("	ISNULL(SEL_CUSTOS_DESDOBRADOS.VL_CUSTO,0) AS VL_CUSTO,");
            query.AppendLine("	ISNULL(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL,0) AS NR_PERCENTUAL,");
            query.AppendLine("	SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO,");
            query.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DT_COMPETENCIA,");
            query.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DS_CENTRO_CUSTO,");
            query.AppendLine("	SEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL,");
            query.AppendLine("	SEL_CUSTOS_DESDOBRADOS.DS_CONTA_GERENCIAL");
            query.AppendLine("FROM ");
            query.AppendLine("	SRE_FINANCEIRO_PAGAMENTOS_PROJECOES");
            query.AppendLine("	LEFT JOIN SEL_CUSTOS_DESDOBRADOS ON SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO");
            query.AppendLine("	AND SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM = 'CPP'");
            query.AppendLine("	LEFT JOIN (SELECT ");
            query.AppendLine("				SUM(ROUND(SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA AS DIFERENCAENCONTRADA,");
            query.AppendLine("				SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO,");
            query.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("			FROM ");
            query.AppendLine("				SRE_FINANCEIRO_PAGAMENTOS_PROJECOES");
            query.AppendLine("				INNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO					");
            query.AppendLine("			GROUP BY");
            query.AppendLine("				SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.VL_PARCELA,");
            query.AppendLine("				SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO,");
            query.AppendLine("				SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_PARCELA ON SOMATOTAL_VL_PARCELA.CD_LANCAMENTO = SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO AND SOMATOTAL_VL_PARCELA.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("	LEFT JOIN (SELECT ");
            query.AppendLine("					MAX(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL) AS PERCENTUALMAIOR, SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO, SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("				FROM	");
            query.AppendLine("					SEL_CUSTOS_DESDOBRADOS				");
            query.AppendLine("				GROUP BY");
            query.AppendLine("					SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO,");
            query.AppendLine("					SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS MAIORLANCAMENTO ON MAIORLANCAMENTO.CD_LANCAMENTO = SRE_FINANCEIRO_PAGAMENTOS_PROJECOES.CD_LANCAMENTO AND MAIORLANCAMENTO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("WHERE");
            query.AppendLine("	" + filtro);

            return query.ToString();
        }
    }
}
