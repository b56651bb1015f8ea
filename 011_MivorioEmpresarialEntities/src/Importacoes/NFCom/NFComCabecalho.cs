/*
 * Aggregates one NFCom document: header fields, emitter, recipient, item list and totals, all
 * created empty so that they can be filled in any order.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Cadastros;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
public    class NFComCabecalho
    {
        public string CaminhoArquivo { get; set; }
        public string ChaveAcesso { get; set; }
        public string CodigoChaveAcesso { get; set; }
        public string Serie { get; set; }
        public string NumeroDocumento { get; set; }
        /// <summary>
        /// DateTime is not nullable, so if it is never set it stays DateTime.MinValue.
        /// TipoEnteGovernamental likewise stays at its enum's zero value.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        public ETipoEnteGovernamental TipoEnteGovernamental { get; set; }
        public string Observacao { get; set; }
        public NFComEmitente Emitente { get; set; } = new NFComEmitente();
        public NFComDestinatario Destinatario { get; set; } = new NFComDestinatario();
        public List<NFComItem> Itens { get; set; } = new List<NFComItem>();
        public NFComTotal Total { get; set; } = new NFComTotal();
    }
}
