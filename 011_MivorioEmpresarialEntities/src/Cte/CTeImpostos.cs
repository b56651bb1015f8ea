/*
 * Holds the IBS/CBS tax group of a CT-e as a tree of nested classes. The root IBSCBS carries CST,
 * cClassTrib and a gIBSCBS block, which splits into state, municipal and CBS parts, each with its
 * own rate, value and gRed pair. Every nested object is created in its initializer, so a chain
 * such as IBSCBS.gIBSCBS.gCBS.gRed.pAliqEfet can be read or set without null checks.
 */
namespace Mivorio.Empresarial.Entities.Cte
{
    public class CTeImpostos
    {
        public class IBSCBSInfo
        {
            public string CST { get; set; }
            public string cClassTrib { get; set; }
           public GIBSCBSInfo gIBSCBS { get; set; } = new GIBSCBSInfo();
        }

        public class GIBSCBSInfo
        {
            /// <summary>
            /// Decimals default to zero, so an unset amount cannot be told apart from a real zero.
            /// </summary>
            public decimal vBC { get; set; }
            public decimal vIBS { get; set; }
            public GIBSUFInfo gIBSUF { get; set; } = new GIBSUFInfo();
            public GIBSMunInfo gIBSMun { get; set; } = new GIBSMunInfo();
            public GCBSInfo gCBS { get; set; }  = new GCBSInfo();
        }

        public class GIBSUFInfo
        {
            public decimal pIBSUF { get; set; }
            public decimal vIBSUF { get; set; }
            public GRedInfo gRed { get; set; } = new GRedInfo();
        }

        public class GIBSMunInfo
        {
            public decimal pIBSMun { get; set; }
            public decimal vIBSMun { get; set; }
            public GRedInfo gRed { get; set; } = new GRedInfo();
        }

        public class GCBSInfo
        {
            public decimal pCBS { get; set; }
            public decimal vCBS { get; set; }
            public GRedInfo gRed { get; set; } = new GRedInfo();
        }

        public class GRedInfo
        {
            public decimal pRedAliq { get; set; }
            public decimal pAliqEfet { get; set; }
        }

        public IBSCBSInfo IBSCBS { get; set; } = new IBSCBSInfo();
    }
}
