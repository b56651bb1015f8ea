/*
 * Gives the accounting-value base the query for one freight transport document. It reads, in a
 * single row, the document's accounting table code, freight, commission base, weight, fees,
 * discount, totals, ICMS figures, toll and insured goods value. The constructor only forwards its
 * arguments, so the overridden query text is the only behavior this type adds.
 */
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoValorConhecimentoTransporte : ContabilizacaoValor
    {
        public ContabilizacaoValorConhecimentoTransporte(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela) : base(codigoLancamento, contabilizacaoRegra, codigoFilial, numeroParcela)
        {
        }

        /// <summary>
        /// codigoItem is not used, so for a given instance the text is the same on every call.
        /// </summary>
        protected override string ObterSqlLancamento(int codigoItem = 0)
        {
            return new StringBuilder()
                .AppendLine("SELECT")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.CD_TABELA_CONTABIL,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_FRETE,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_BASE_COMISSAO_MOTORISTA,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.NR_PESO,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_DESPACHO,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_DESCONTO,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_OUTROS,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_TOTAL_MERCADORIA,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_TOTAL,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_TOTAL_TRIBUTOS,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_RECEBER,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_BASE_ICMS,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.AL_ICMS,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_ICMS,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.PR_REDUCAO,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_PEDAGIO,")
                .AppendLine("\tCONHECIMENTO_TRANSPORTE.VL_MERCADORIA_SEGURO\t")
                .AppendLine("FROM")
                .AppendLine("\tTBL_TRANSPORTES_CONHECIMENTO_FRETE CONHECIMENTO_TRANSPORTE")
                .AppendLine("WHERE")
                .AppendLine(string.Format("\tCONHECIMENTO_TRANSPORTE.CD_CONHECIMENTO = {0}", _codigoLancamento))
                .ToString();
        }
    }
}
