/*
 * A register with a read-only REG fixed to "B001" and a single settable int, IND_DAD.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB
{
    public class RegistroB001
    {
        public string REG
        {
            get
            {
                return "B001";
            }
        }
        public int IND_DAD { get; set; }
    }
}
