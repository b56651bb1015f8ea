/*
 * Holds one B990 register: REG is fixed to "B990", with one int, QTD_LIN_C.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB990
    {
        public string REG
        {
            get { return "B990"; }
        }
        public int QTD_LIN_C { get; set; }
    }
}
