/*
 * Carries one imported NF-e header: plain string fields, the loaded XDocument, and nested totals,
 * emitter, recipient, transport and installment objects. Dates, times, amounts and codes stay
 * unparsed strings, so any conversion happens wherever they are read.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nNFe
    {
        public string cNF { get; set; }
        public string Serie { get; set; }
        public string nNF { get; set; }
        public string dEmi { get; set; }
        public string hEmi { get; set; }
        public string dSaiEnt { get; set; }
        public string nChave { get; set; }
        public string IndPag { get; set; }
        public string InfAdic { get; set; }
        public string infCpl { get; set; }
        public string infAdFisco { get; set; }
        public string TpNF { get; set; }
        public string FinNFe { get; set; }
        public string xNomeEmitente { get; set; }
        public string xNomeDestinatario { get; set; }
        public string xUFDestinatario { get; set; }
        public string vTotal { get; set; }
        public string xImportado { get; set; }
        public string cFornecedor { get; set; }
        public string cCliente { get; set; }
        public string ModFrete { get; set; }
        /// <summary>
        /// Defaults to false, and nothing in this class sets it.
        /// </summary>
        public bool xImportar { get; set; }
        /// <summary>
        /// Null until assigned. Nothing here ties it to the string fields, so the two can disagree
        /// if only one is updated.
        /// </summary>
        public XDocument XmlNFe { get; set; }
        /// <summary>
        /// These nested objects and the installment list are created with each instance. Code can
        /// fill them at once without null checks, unless something assigns null to them.
        /// </summary>
        public nTotal Total { get; set; } = new nTotal();
        public nEmitente Emitente { get; set; } = new nEmitente();
        public nDestinatario Destinatario { get; set; } = new nDestinatario();
        public nTransportador Transportador { get; set; } = new nTransportador();
        public List<nDuplicata> DuplicataLista { get; set; } = new List<nDuplicata>();
        public string CodigoLancamento { get; set; }
    }
}
