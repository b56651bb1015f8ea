/*
 * Maps the NF-e status query reply for XmlSerializer. The root holds the reply's status and key,
 * an optional authorization protocol, and any number of event records. Each event record pairs the
 * event that was sent with the authority's reply to it. Properties with no attribute bind to child
 * elements of the same name, and those marked XmlAttribute bind to the versao attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Negocios.Faturamento.NotaVenda.EstruturasSchemasNfe
{
    /// <summary>
    /// The NF-e status query reply (retConsSitNFe) as RetornoConsultaNfeConversaoServico reads it:
    /// the reply, its authorization protocol and the events registered for the key.
    /// </summary>
    public class TRetConsSitNFe
    {
        /// <summary>
        /// Read through TAmb's XmlEnum values, so the text "1" becomes Item1 and "2" becomes Item2;
        /// any other text makes deserialization throw.
        /// </summary>
        public TAmb tpAmb { get; set; }
        public string verAplic { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chNFe { get; set; }
        public TProtNFe protNFe { get; set; }

        /// <summary>
        /// XmlElement on the array binds each repeated procEventoNFe sibling directly, with no
        /// wrapping element around the list.
        /// </summary>
        [XmlElement("procEventoNFe")]
        public TProcEvento[] procEventoNFe { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    public class TProtNFe
    {
        public TProtNFeInfProt infProt { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    public class TProtNFeInfProt
    {
        public string chNFe { get; set; }
        public DateTime? dhRecbto { get; set; }
        public string nProt { get; set; }

        /// <summary>
        /// The element's text is decoded from base64 into raw bytes.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] digVal { get; set; }

        public string cStat { get; set; }
        public string xMotivo { get; set; }
    }

    public class TProcEvento
    {
        public TEvento evento { get; set; }
        public TRetEvento retEvento { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    public class TEvento
    {
        public TEventoInfEvento infEvento { get; set; }
    }

    public class TEventoInfEvento
    {
        public string chNFe { get; set; }
        public string tpEvento { get; set; }
        public TEventoInfEventoDetEvento detEvento { get; set; }
    }

    /// <summary>
    /// The event's detail, whose content differs by event type; it is kept as XML.
    /// </summary>
    public class TEventoInfEventoDetEvento
    {
        /// <summary>
        /// The event-specific child of detEvento lands here as raw XML, so callers read it with
        /// XmlElement methods rather than typed properties.
        /// </summary>
        [XmlAnyElement]
        public XmlElement Any { get; set; }

        [XmlAttribute]
        public string versao { get; set; }
    }

    public class TRetEvento
    {
        public TRetEventoInfEvento infEvento { get; set; }
    }

    public class TRetEventoInfEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chNFe { get; set; }
        public string tpEvento { get; set; }
        public string xEvento { get; set; }
        public string nProt { get; set; }
    }
}
