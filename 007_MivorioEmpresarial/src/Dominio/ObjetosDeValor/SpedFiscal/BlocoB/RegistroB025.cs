/*
 * Holds one B025 register. Alongside REG, fixed to "B025", it carries an int CodigoLancamento, an
 * OrigemNota of the TipoNota enum, five decimal values and a string COD_SERV.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB025
    {
        public string REG
        {
            get { return "B025"; }
        }
        public int CodigoLancamento { get; set; }
        public Mivorio.Empresarial.Enumerador.TipoNota OrigemNota { get; set; }
        public decimal VL_CONT_P { get; set; }
        public decimal VL_BC_ISS_P { get; set; }
        public decimal ALIQ_ISS { get; set; }
        public decimal VL_ISS_P { get; set; }
        public decimal VL_ISNT_ISS_P { get; set; }
        public string COD_SERV { get; set; }
    }
}
