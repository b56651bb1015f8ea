using System;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal.Enum;

namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal
{
    /// <summary>
    /// State of the note in the NFS-e service's answer.
    /// </summary>
    public class NotaFiscalDadosRetorno
    {
        public StatusRetorno Status { get; set; }
        public DateTime? DataEmissao { get; set; }
        public string CodigoVerificacao { get; set; }
        public string NotaChave { get; set; }
        public string RecebidoLote { get; set; }
        public string Protocolo { get; set; }
        public string Numero { get; set; }
        public string Mensagem { get; set; }
        public System.Collections.Generic.List<StatusNota> StatusNota { get; set; }
    }

    /// <summary>
    /// One step of the note's history at the service (Tipo such as "REJEITADO", with its remark).
    /// </summary>
    public class StatusNota
    {
        public string Tipo { get; set; }
        public string Observacao { get; set; }
    }
}
