/*
 * Holds one B470 register: REG is fixed to "B470" and fourteen decimal amounts follow. None is
 * derived from another inside the class, so each must be assigned on its own, and any left unset
 * stays 0.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB470
    {
        public string REG
        {
            get { return "B470"; }
        }
        public decimal VL_CONT { get; set; }
        public decimal VL_MAT_TERC { get; set; }
        public decimal VL_MAT_PROP { get; set; }
        public decimal VL_SUB { get; set; }
        public decimal VL_ISNT { get; set; }
        public decimal VL_DED_BC { get; set; }
        public decimal VL_BC_ISS { get; set; }
        public decimal VL_BC_ISS_RT { get; set; }
        public decimal VL_ISS { get; set; }
        public decimal VL_ISS_RT { get; set; }
        public decimal VL_DED { get; set; }
        public decimal VL_ISS_REC { get; set; }
        public decimal VL_ISS_ST { get; set; }
        public decimal VL_ISS_REC_UNI { get; set; }
    }
}
