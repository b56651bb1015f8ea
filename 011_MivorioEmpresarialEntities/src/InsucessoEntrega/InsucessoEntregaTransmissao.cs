/*
 * Adds reason type, justification and hash to the base; the attempt time comes from the clock.
 */
using System;

namespace Mivorio.Empresarial.Entities.InsucessoEntrega
{
    public class InsucessoEntregaTransmissao : InsucessoEntregaBase
    {
        /// <summary>
        /// Like DataHoraEvento, it is recomputed on every read rather than stored.
        /// </summary>
        public DateTime DataHoraTentativaEntrega { get { return DateTime.Now; } }
        public int TipoMotivo { get; set; }
        public string JustificativaMotivo { get; set; }
        public string HashTentativaEntrega { get; set; }
    }
}
