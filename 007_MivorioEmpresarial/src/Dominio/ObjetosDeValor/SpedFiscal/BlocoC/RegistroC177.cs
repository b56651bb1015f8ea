/*
 * Holds one C177 register whose REG returns "C177". COD_INF_ITEM is also get-only and returns a
 * fixed literal, so neither member can be set.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoC
{
    public class RegistroC177
    {
        public string REG
        {
            get
            {
                return "C177";
            }
        }

        public string COD_INF_ITEM
        {
            get
            {
                return "";
            }
        }
    }
}
