/*
 * Holds one D195 register: REG is fixed to "D195", with an int CD_MENSAGEM and a string
 * DS_OBS_GERAIS.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoD
{
    public class RegistroD195
    {

        public string REG
        {
            get{ return "D195"; }
        }
        public int CD_MENSAGEM { get; set; }
        public string DS_OBS_GERAIS { get; set; }
    }
}
