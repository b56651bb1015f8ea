/*
 * Adds a MultiStatus list and a list of LinkCover entries to RespostaApi's Message and
 * Identificacao; both lists start null.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApiItens
    {
        public string Message { get; set; }
        public IdentificacaoDuimpRespostaApi Identificacao { get; set; }
        public List<RespostaApiMultiStatus> MultiStatus { get; set; }
        public List<LinkCover> Links { get; set; }
    }
}
