/*
 * Gathers what a cancellation request needs about one NFS-e; value-type fields default to 0 or
 * false, so an unset Homologacao reads false.
 */
using System;

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento
{
    /// <summary>
    /// Data of an NFS-e to cancel.
    /// </summary>
    public class NotaCancelamento
    {
        /// <summary>
        /// Nullable, so an unknown date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? Data { get; set; }
        public string NumeroNota { get; set; }
        public string MotivoCancelamento { get; set; }
        public string CodigoVerificacao { get; set; }
        public int CodigoLancamento { get; set; }
        public string NumeroLote { get; set; }
        public string Protocolo { get; set; }
        public string CodigoIbgeCidade { get; set; }
        public int TipoCancelamento { get; set; }
        public bool Homologacao { get; set; }
    }
}
