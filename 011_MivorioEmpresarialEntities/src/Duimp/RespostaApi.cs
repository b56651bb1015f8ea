/*
 * Pairs a Message with an Identificacao carrying a number and a version.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApi
    {
        public string Message { get; set; }
        public IdentificacaoDuimpRespostaApi Identificacao { get; set; }
    }
}
