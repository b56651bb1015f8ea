/*
 * Holds one B420 register: REG is fixed to "B420", five values are decimal, COD_SERV is a string,
 * and nothing is computed here.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB420
    {
        public string REG
        {
            get { return "B420"; }
        }
        public decimal VL_CONT { get; set; }
        public decimal VL_BC_ISS { get; set; }
        public decimal ALIQ_ISS { get; set; }
        public decimal VL_ISNT_ISS { get; set; }
        public decimal VL_ISS { get; set; }
        public string COD_SERV { get; set; }
    }
}
