/*
 * One status entry: an int Code, a Message, a possibly null Duimp key pair and an Errors list of
 * DuimpApiMessageCover.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApiBuscaChaveMultiStatus
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public DuimpChaveCover Duimp { get; set; }
        public List<DuimpApiMessageCover> Errors { get; set; }
    }
}
