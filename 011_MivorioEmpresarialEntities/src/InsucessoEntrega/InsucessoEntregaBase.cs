/*
 * Common base for the delivery-failure classes: batch code, environment type, NF-e key and
 * sequence number, plus two computed values.
 */
using System;

namespace Mivorio.Empresarial.Entities.InsucessoEntrega
{
    public class InsucessoEntregaBase
    {
        public string CodigoLote { get; set; }
        public int TipoAmbiente { get; set; }
        public string ChaveNFe { get; set; }
        /// <summary>
        /// Not stored: each read returns the current local time, so two reads can differ.
        /// </summary>
        public DateTime DataHoraEvento { get { return DateTime.Now; } }
        public int NumeroSequenciaEvento { get; set; }
        public string VersaoEvento { get { return "1.00"; } }
    }
}
