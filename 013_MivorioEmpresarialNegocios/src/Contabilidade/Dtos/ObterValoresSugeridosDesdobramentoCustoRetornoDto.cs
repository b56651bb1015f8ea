/*
 * Result of ObterValoresSugeridos holding a suggested percentage and cost value. The parameterless
 * constructor leaves both at zero and is returned when the total to split is not positive.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade.Dtos
{
    public class ObterValoresSugeridosDesdobramentoCustoRetornoDto
    {
        public decimal PercentualSugerido { get; set; }
        public decimal ValorCustoSugerido { get; set; }

        public ObterValoresSugeridosDesdobramentoCustoRetornoDto() { }

        public ObterValoresSugeridosDesdobramentoCustoRetornoDto(decimal percentualSugerido, decimal valorCustoSugerido)
        {
            PercentualSugerido = percentualSugerido;
            ValorCustoSugerido = valorCustoSugerido;
        }
    }
}
