using System.Text;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{

    public partial class FinanceiroRelatoriosRepositorio
    {

        private string RetornarSqlInsercaoRelatorioContasReceberCR(string filtro, int numeroDiasAdicionarVencimento, int tipoData)
        {
            filtro = filtro.Replace("CD_LANCAMENTO", "SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO");
            filtro = filtro.Replace("X_BOLETO_AGRUPADO", "SRE_FINANCEIRO_TITULOS_ARECEBER.X_BOLETO_AGRUPADO");
            filtro = filtro.Replace("DT_VENCIMENTO", "SRE_FINANCEIRO_TITULOS_ARECEBER.DT_VENCIMENTO");
            filtro = filtro.Replace("DT_EMISSAO", "SRE_FINANCEIRO_TITULOS_ARECEBER.DT_EMISSAO");
            filtro = filtro.Replace("CD_EMPRESA", "SRE_FINANCEIRO_TITULOS_ARECEBER.CD_EMPRESA");
            filtro = filtro.Replace("CD_FILIAL", "SRE_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL");
            filtro = filtro.Replace("CD_CENTRO_CUSTO", "SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO");

            var sql = new StringBuilder();

            sql.AppendLine("INSERT INTO TMP_FINANCEIRO_FLUXO_CAIXA_PREVISTO_REALIZADO( DS_TIPO, CD_USUARIO, CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_ENTIDADE, CD_CARTEIRA, DT_EMISSAO, DT_VENCIMENTO, DS_CARTEIRA, DS_REFERENTE, DS_ENTIDADE, DS_ORIGEM, NR_DOCUMENTO, NR_PARCELA, NR_PARCELAS, VL_PARCELA, CD_CARTEIRA_PARCELA, VL_SALDO, VL_ARECEBER, VL_APAGAR, VL_ARECEBER_PROJECOES, VL_APAGAR_PROJECOES, X_VISUALIZA_FLUXO, NR_DIAS_ADICIONADOS, NR_DIAS_ADICIONADOS_CARTEIRA, DT_POSICAO, VL_RECEBIMENTO, VL_PAGAMENTO, DT_PAGAMENTO, VL_OUTROS_ACRESCIMOS_CR, VL_OUTRAS_DEDUCOES_CR, VL_OUTROS_ACRESCIMOS_CP, VL_OUTRAS_DEDUCOES_CP, VL_JURO, VL_MULTA, VL_DESCONTO, DT_MOVIMENTO, VL_CUSTO, NR_PERCENTUAL, CD_CENTRO_CUSTO, DT_COMPETENCIA, DS_CENTRO_CUSTO, CD_CONTA_GERENCIAL, DS_CONTA_GERENCIAL) ");
            sql.AppendLine("SELECT ");
            sql.AppendLine("\t'PREVISTO' AS TIPO,");
            sql.AppendLine($"\t{_codigoUsuario} AS CD_USUARIO,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_EMPRESA,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_FILIAL,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_CLIENTE AS CD_ENTIDADE,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_CARTEIRA,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.DT_EMISSAO,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.DT_VENCIMENTO,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.DS_CARTEIRA,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.DS_REFERENTE,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.DS_ENTIDADE,");
            sql.AppendLine("\t'CR' AS DS_ORIGEM,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.NR_DOCUMENTO,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.NR_PARCELA,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.NR_PARCELAS,");
            sql.AppendLine("\tCASE");
            sql.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sql.AppendLine("\t\tTHEN");
            sql.AppendLine("\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA ");
            sql.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0\t\t");
            sql.AppendLine("\t\tTHEN ");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA\t\t\t");
            sql.AppendLine("\t\tELSE");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sql.AppendLine("\tEND AS VL_PARCELA, \t\t");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_CARTEIRA_PARCELA,");
            sql.AppendLine("\tCASE");
            sql.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sql.AppendLine("\t\tTHEN");
            sql.AppendLine("\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO ");
            sql.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA <> 0\t\t");
            sql.AppendLine("\t\tTHEN ");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA\t\t\t");
            sql.AppendLine("\t\tELSE");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sql.AppendLine("\tEND AS VL_SALDO, ");
            sql.AppendLine("\tCASE");
            sql.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            sql.AppendLine("\t\tTHEN");
            sql.AppendLine("\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO ");
            sql.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA <> 0\t\t");
            sql.AppendLine("\t\tTHEN ");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_SALDO.DIFERENCAENCONTRADA\t\t\t");
            sql.AppendLine("\t\tELSE");
            sql.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            sql.AppendLine("\tEND AS VL_ARECEBER, \t");
            sql.AppendLine("\t0 AS VL_APAGAR,");
            sql.AppendLine("\t0 AS VL_ARECEBER_PROJECOES,");
            sql.AppendLine("\t0 AS VL_APAGAR_PROJECOES,");
            sql.AppendLine("\t0 AS X_VISUALIZA_FLUXO,");
            sql.AppendLine("\t(CASE");
            sql.AppendLine("\t\tWHEN NR_VENCIMENTO_COBRANCA > 0 THEN NR_VENCIMENTO_COBRANCA");
            sql.AppendLine($"\t\tELSE {numeroDiasAdicionarVencimento}");
            sql.AppendLine("\tEND) AS NR_DIAS_ADICIONADOS,");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER.NR_VENCIMENTO_COBRANCA AS NR_DIAS_ADICIONADOS_CARTEIRA,");
            sql.AppendLine("\tNULL AS DT_POSICAO,");
            sql.AppendLine("\t0 AS VL_RECEBIMENTO,");
            sql.AppendLine("\t0 AS VL_PAGAMENTO,");
            sql.AppendLine("\tNULL AS DT_PAGAMENTO,");
            sql.AppendLine("\t0 AS VL_OUTROS_ACRESCIMOS_CR,");
            sql.AppendLine("\t0 AS VL_OUTRAS_DEDUCOES_CR,");
            sql.AppendLine("\t0 AS VL_OUTROS_ACRESCIMOS_CP,");
            sql.AppendLine("\t0 AS VL_OUTRAS_DEDUCOES_CP,");
            sql.AppendLine("\t0 AS VL_JURO,");
            sql.AppendLine("\t0 AS VL_MULTA,");
            sql.AppendLine("\t0 AS VL_DESCONTO,");
            sql.AppendLine("\t" + (tipoData == 0 ? "SRE_FINANCEIRO_TITULOS_ARECEBER.DT_VENCIMENTO" : "SRE_FINANCEIRO_TITULOS_ARECEBER.DT_EMISSAO") + " AS DT_MOVIMENTO,");
            sql.AppendLine("\tISNULL(SEL_CUSTOS_DESDOBRADOS.VL_CUSTO,0) AS VL_CUSTO,");
            sql.AppendLine("\tISNULL(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL,0) AS NR_PERCENTUAL,");
            sql.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO,");
            sql.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DT_COMPETENCIA,");
            sql.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DS_CENTRO_CUSTO,");
            sql.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL,");
            sql.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DS_CONTA_GERENCIAL");
            sql.AppendLine("FROM ");
            sql.AppendLine("\tSRE_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("\tLEFT JOIN SEL_CUSTOS_DESDOBRADOS ON SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO");
            sql.AppendLine("\tAND SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM = 'CR'");
            sql.AppendLine("\tLEFT JOIN (SELECT ");
            sql.AppendLine("\t\t\t\t\tSUM(ROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA AS DIFERENCAENCONTRADA,");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("\t\t\t\tFROM ");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("\t\t\t\t\tINNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO\t\t\t\t\t");
            sql.AppendLine("\t\t\t\tGROUP BY");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA,");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_PARCELA ON SOMATOTAL_VL_PARCELA.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO AND SOMATOTAL_VL_PARCELA.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("\tLEFT JOIN (SELECT ");
            sql.AppendLine("\t\t\t\t\tSUM(ROUND(SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO AS DIFERENCAENCONTRADA,");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("\t\t\t\tFROM ");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER");
            sql.AppendLine("\t\t\t\t\tINNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO\t\t\t\t\t");
            sql.AppendLine("\t\t\t\tGROUP BY");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO,");
            sql.AppendLine("\t\t\t\t\tSRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO,");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_SALDO ON SOMATOTAL_VL_SALDO.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO AND SOMATOTAL_VL_SALDO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("\tLEFT JOIN (SELECT ");
            sql.AppendLine("\t\t\t\t\tMAX(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL) AS PERCENTUALMAIOR, SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO, SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("\t\t\t\tFROM\t");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS\t\t\t\t");
            sql.AppendLine("\t\t\t\tGROUP BY");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO,");
            sql.AppendLine("\t\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS MAIORLANCAMENTO ON MAIORLANCAMENTO.CD_LANCAMENTO = SRE_FINANCEIRO_TITULOS_ARECEBER.CD_LANCAMENTO AND MAIORLANCAMENTO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            sql.AppendLine("WHERE");
            sql.AppendLine("\t" + filtro);

            return sql.ToString();
        }
    }
}
