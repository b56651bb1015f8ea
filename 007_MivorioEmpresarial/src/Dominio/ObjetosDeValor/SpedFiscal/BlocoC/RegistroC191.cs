/*
 * Holds one C191 register: REG is fixed to "C191", with three decimal amounts and two bool flags
 * that stay false until set.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoC
{
    public class RegistroC191
    {
        public string REG
        {
            get
            {
                return "C191";
            }
        }
        public decimal VL_FCP_OP { get; set; }
        public decimal VL_FCP_ST { get; set; }
        public decimal VL_FCP_RET { get; set; }

        public bool X_CALCULA_FCP { get; set; }
        public bool X_CALCULA_FCP_ST { get; set; }
    }
}
