/*
 * Numero and Versao strings nested in RespostaApi, RespostaApiErro and RespostaApiItens.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificacaoDuimpRespostaApi
    {
        public string Numero { get; set; }
        public string Versao { get; set; }
    }
}
