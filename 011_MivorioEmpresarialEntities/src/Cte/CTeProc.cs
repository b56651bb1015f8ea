/*
 * Maps an XML document whose root element is cteProc onto nested classes for XmlSerializer,
 * following the single path CTe, infCte, imp, IBSCBS down to the gIBSCBS amounts. No XmlElement
 * attributes are used, so each property name, case included, is the element name matched, and
 * renaming a property changes what it reads. Absent elements leave object properties null and
 * decimal properties zero.
 */
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Entities.Cte
{
    [XmlRoot("cteProc")]
    public class CTeProc
    {
        public CTeInfo CTe { get; set; }
        
        public class CTeInfo
        {
            public InfCteInfo infCte { get; set; }
        }
        
        public class InfCteInfo
        {
            public ImpInfo imp { get; set; }
        }
        
        public class ImpInfo
        {
            public IBSCBSInfo IBSCBS { get; set; }
        }
        
        public class IBSCBSInfo
        {
            public string CST { get; set; }
            public string cClassTrib { get; set; }
            public GIBSCBSInfo gIBSCBS { get; set; }
        }
        
        public class GIBSCBSInfo
        {
            /// <summary>
            /// XmlSerializer reads decimals in XML Schema form regardless of culture, so "12.50"
            /// parses while "12,50" throws.
            /// </summary>
            public decimal vBC { get; set; }
            public GIBSUFInfo gIBSUF { get; set; }
            public GIBSMunInfo gIBSMun { get; set; }
            public decimal vIBS { get; set; }
            public GCBSInfo gCBS { get; set; }
        }
        
        public class GIBSUFInfo
        {
            public decimal pIBSUF { get; set; }
            public GRedInfo gRed { get; set; }
            public decimal vIBSUF { get; set; }
        }
        
        public class GIBSMunInfo
        {
            public decimal pIBSMun { get; set; }
            public GRedInfo gRed { get; set; }
            public decimal vIBSMun { get; set; }
        }
        
        public class GCBSInfo
        {
            public decimal pCBS { get; set; }
            public GRedInfo gRed { get; set; }
            public decimal vCBS { get; set; }
        }
        
        /// <summary>
        /// Shared by the UF, Mun and CBS groups, so changing it alters all three.
        /// </summary>
        public class GRedInfo
        {
            public decimal pRedAliq { get; set; }
            public decimal pAliqEfet { get; set; }
        }
    }
}
