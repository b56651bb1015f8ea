/*
 * A top-level Message with a MultiStatus list of RespostaApiBuscaChaveMultiStatus entries; the
 * list is null until assigned.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RespostaApiBuscaChave
    {
        public string Message { get; set; }
        public List<RespostaApiBuscaChaveMultiStatus> MultiStatus { get; set; }
    }
}
