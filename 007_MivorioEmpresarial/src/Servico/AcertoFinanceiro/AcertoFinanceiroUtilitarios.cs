/*
 * Loads one financial settlement by its code. It builds a SELECT that joins the settlement table
 * to its advance table and hands the text to RepositorioBase, which maps the aliased columns onto
 * AcertoFinanceiroModel. Any failure is rethrown as AcertoFinanceiroException with a fixed
 * message.
 */
using Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.AcertoFinanceiro
{
    public class AcertoFinanceiroUtilitarios
    {

        public static AcertoFinanceiroModel ObterAcertoFinanceiro(int codigoAcerto)
        {
            RepositorioBase repositorio = new RepositorioBase();
            try
            {
                StringBuilder select = new StringBuilder();

                select.AppendLine("SELECT TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_ACERTO_FINANCEIRO AS CodigoAcertoFinanceiro,");
                select.AppendLine("       CD_EMPRESA AS CodigoEmpresa,");
                select.AppendLine("	   CD_FILIAL AS CodigoFilial,");
                select.AppendLine("	   CD_CLIENTE AS CodigoEntidade,");
                select.AppendLine("	   DT_RECEBIMENTO AS DataAcerto,");
                select.AppendLine("	   X_TIPO AS TipoOperacao, ");
                select.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO.VL_ADIANTAMENTO AS ValorAdiantamento, ");
                select.AppendLine("       ADIANTAMENTO.CD_ADIANTAMENTO AS CodigoAdiantamento ");
                select.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO ");
                // The LEFT JOIN keeps the settlement even when it has no advance row, and in that
                // case the advance code comes back null.
                select.AppendLine("LEFT JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_ADIANTAMENTO ADIANTAMENTO ");
                select.AppendLine("ON ADIANTAMENTO.CD_ACERTO_FINANCEIRO = TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_ACERTO_FINANCEIRO ");
                // codigoAcerto is formatted directly into the text, so a value of 42 produces a
                // WHERE clause ending in = 42.
                select.AppendLine(string.Format("WHERE TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_ACERTO_FINANCEIRO = {0}", codigoAcerto));

                return repositorio.BuscarPorQuery<AcertoFinanceiroModel>(select.ToString());
            }
            catch (Exception)
            {
                throw new AcertoFinanceiroException("Erro ao buscar dados do acerto financeiro");
            }
        }
    }
}
