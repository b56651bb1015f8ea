using System.Xml.Serialization;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    /// <summary>
    /// The environment of the tax authority's schemas (tpAmb): 1 production, 2 homologation.
    /// </summary>
    public enum TAmb
    {
        [XmlEnum("1")]
        Item1,

        [XmlEnum("2")]
        Item2,
    }
}
