/*
 * Repeats RespostaApi's Message and Identificacao and adds an Errors list of DuimpApiMessageCover
 * entries.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApiErro
    {
        public string Message { get; set; }
        public IdentificacaoDuimpRespostaApi Identificacao { get; set; }
        public List<DuimpApiMessageCover> Errors { get; set; }
    }
}
