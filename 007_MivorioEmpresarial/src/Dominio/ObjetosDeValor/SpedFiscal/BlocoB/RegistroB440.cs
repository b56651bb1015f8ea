/*
 * Holds one B440 register whose REG is fixed to "B440", with two int codes and three decimal
 * amounts.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB440
    {
        public string REG { get { return "B440"; } }
        public int IND_OPER { get; set; }
        public int COD_PART { get; set; }
        public decimal VL_CONT_RT { get; set; }
        public decimal VL_BC_ISS_RT { get; set; }
        public decimal VL_ISS_RT { get; set; }
    }
}
