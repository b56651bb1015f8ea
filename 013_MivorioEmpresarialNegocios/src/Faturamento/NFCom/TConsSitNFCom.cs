namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.portalfiscal.inf.br/nfcom")]
    [XmlRootAttribute("consSitNFCom", Namespace = "http://www.portalfiscal.inf.br/nfcom", IsNullable = false)]
    public class TConsSitNFCom
    {

        private TAmb tpAmbField;

        private string xServField;

        private string chNFComField;

        private string versaoField;

        public TConsSitNFCom()
        {
            this.xServField = "CONSULTAR";
        }

        public TAmb tpAmb {
            get {
                return this.tpAmbField;
            }
            set {
                this.tpAmbField = value;
            }
        }

        public string xServ {
            get {
                return this.xServField;
            }
            set {
                this.xServField = value;
            }
        }

        public string chNFCom {
            get {
                return this.chNFComField;
            }
            set {
                this.chNFComField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string versao {
            get {
                return this.versaoField;
            }
            set {
                this.versaoField = value;
            }
        }
    }


}
