/*
 * Bundles the inputs for computing a due date; the nullable ints stand for values not supplied,
 * and the base date travels as an unparsed string.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class CalculoDataVencimentoOpcoes
    {
        public int CodigoCliente { get; set; }

        public int CodigoConvenio { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public int CodigoFormaPagamentoObterDataVencimentoFinalSemana { get; set; }

        public int? MelhorDiaVencimentoPersonalizado { get; set; }

        public string DataBaseVencimento { get; set; }

        public bool ValidarPrimeiroDiaVencimentoFormaPagamento { get; set; }

        public int? DiaVencimentoContrato { get; set; }
    }
}
