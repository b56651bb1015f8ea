/*
 * Holds a Code and Message together with the created item's identification, an error list and
 * links; the lists stay null unless something assigns them.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApiMultiStatus
    {
        public int Code { get; set; }
        public string Message { get; set; }

        public IdentificacaoItemCriadoCover Identificacao { get; set; }
        public List<DuimpApiMessageCover> Errors { get; set; }
        public List<LinkCover> Links { get; set; }
    }
}
