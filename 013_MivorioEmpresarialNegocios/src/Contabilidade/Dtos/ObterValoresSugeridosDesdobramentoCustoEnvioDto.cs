/*
 * Input for ObterValoresSugeridos: a launch code plus installment and item codes, where zero or
 * negative codes act as wildcards in the query.
 */
using Mivorio.Empresarial.Negocios.Contabilidade.Enum;

namespace Mivorio.Empresarial.Negocios.Contabilidade.Dtos
{
    public class ObterValoresSugeridosDesdobramentoCustoEnvioDto
    {
        public long CodigoLancamento { get; set; }
        public int NumeroParcela { get; set; }
        public int CodigoItemParcela { get; set; }
        public int CodigoItemNotaFiscal { get; set; }
        public decimal ValorTotalDesdobramento { get; set; }

        /// <summary>
        /// Picks which origin codes are summed, widened to related origins by
        /// ObterOrigensDependentes.
        /// </summary>
        public OrigemCustosDesdobramentosEnum Origem { get; set; }
    }
}
