/*
 * Holds one B500 register: REG is fixed to "B500", with two decimal amounts and an int QTD_PROF.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB500
    {
        public string REG
        {
            get { return "B500"; }
        }
        public decimal VL_REC { get; set; }
        public int QTD_PROF { get; set; }
        public decimal VL_OR { get; set; }
    }
}
