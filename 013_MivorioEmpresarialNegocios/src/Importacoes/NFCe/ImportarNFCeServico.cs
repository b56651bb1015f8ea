/*
 * Reads an electronic consumer invoice from an already loaded XDocument and fills a set of public
 * objects: the document header, issuer, consumer, item list with per-item taxes, totals, payments,
 * additional information and authorization protocol. LerXml is the only entry point. It resolves
 * the XML namespace, replaces every public property with a fresh object, then runs the private Get
 * methods in a fixed order. All of them read the same stored document and namespace. GetNFCe runs
 * first because the key it extracts is copied into items and payments. Its number field also
 * decides whether the remaining sections are read at all.
 */
using Mivorio.Empresarial.Entities.Importacoes.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Mivorio.Empresarial.Entities.Importacoes.NFCe;
using Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFCe
{
    /// <summary>
    /// Holds the results of the last LerXml call in public properties. The private Get methods
    /// assume LerXml has already set the document and namespace fields.
    /// </summary>
    public class ImportarNFCeServico : IImportarDocumentoFiscal
    {
        #region [ Propriedades ]

        /// <summary>
        /// Header object; the Get methods also attach the issuer, consumer, totals and protocol to
        /// it, so it can be passed on as a single graph.
        /// </summary>
        public nNFCe NFCe { get; set; }

        public nProtNFCe ProtNFCe { get; set; }

        public nEmitenteNFCe Emitente { get; set; }

        public nDestinatarioNFCe Consumidor { get; set; }

        /// <summary>
        /// Item list filled in document order, one entry per det element; it stays empty when the
        /// header has no nNF.
        /// </summary>
        public List<nProdutosNFCe> Produtos { get; set; }
        
        public List<nPagamentoNFCe> Pagamentos { get; set; }

        #endregion

        #region [ Variáveis ]

        /// <summary>
        /// Set only by LerXml and read by every Get method, which is why those methods are private
        /// and called from there.
        /// </summary>
        private XDocument ArquivoXml;
        /// <summary>
        /// Namespace prefixed to every element lookup; with the wrong value no lookup matches and
        /// every section stays empty.
        /// </summary>
        private XNamespace ns;

        #endregion

        #region [ LerXml ]

        /// <summary>
        /// Each call replaces all public properties, so results from a previous document are never
        /// merged with the new one.
        /// </summary>
        public void LerXml(XDocument arquivoXml) {
            ArquivoXml = arquivoXml;

            // Captura o namespace do elemento raiz
            ns = ArquivoXml.Root.Name.Namespace;

            // Fallback
            if (string.IsNullOrEmpty(ns.NamespaceName)) {
                // Descendants() excludes the root itself, which has already shown an empty
                // namespace, so only NFe or nfeProc elements deeper in the tree can supply one.
                var elementoComNS = ArquivoXml.Descendants()
                    .FirstOrDefault(e => e.Name.LocalName == "NFe" || e.Name.LocalName == "nfeProc");

                if (elementoComNS != null) {
                    ns = elementoComNS.Name.Namespace;
                } else {
                    // Used when no element named NFe or nfeProc appears anywhere. Element names
                    // are then qualified with this namespace.
                    ns = "http://www.portalfiscal.inf.br/nfe";
                }
            }

            // New instances are created before any reading, so callers get empty objects rather
            // than null when a section is absent from the XML.
            this.NFCe = new nNFCe();
            this.ProtNFCe = new nProtNFCe();
            this.Emitente = new nEmitenteNFCe();
            this.Consumidor = new nDestinatarioNFCe();
            this.Produtos = new List<nProdutosNFCe>();
            this.Pagamentos = new List<nPagamentoNFCe>();

            // Must run before the other readers: it fills nChave, which GetProdutos and
            // GetPagamentos copy into each item and payment.
            this.GetNFCe();

            // A missing or empty nNF in the ide element is treated as "not an invoice." The public
            // objects stay empty, and no issuer, item, total, payment or protocol data is read.
            if (!string.IsNullOrEmpty(this.NFCe.nNF)) {
                this.GetEmitente();
                this.GetConsumidor();
                this.GetProdutos();
                this.GetTotal();
                this.GetPagamentos();
                this.GetInformacaoAdicional();
                this.GetProtocoloNfce();
            }
        }

        #endregion

        #region [ NFCe ]

        /// <summary>
        /// Reads the first infNFe, ide and transp elements anywhere in the document. Each one is
        /// optional, and a missing one leaves its fields unset.
        /// </summary>
        private void GetNFCe() {

            try {
                var infNFe = ArquivoXml.Descendants(this.ns + "infNFe").FirstOrDefault();

                if (infNFe != null) {
                    var idRaw = infNFe.Attribute("Id")?.Value;

                    // The Id attribute carries a prefix before the 44-character key, so the key is
                    // taken from the end. For a 47-character Id, Substring(3) keeps the last 44
                    // characters. Ids shorter than 44 characters leave nChave unset.
                    if (!string.IsNullOrEmpty(idRaw) && idRaw.Length >= 44) {
                        this.NFCe.nChave = idRaw.Substring(idRaw.Length - 44);
                    }
                }

                var ide = ArquivoXml.Descendants(this.ns + "ide").FirstOrDefault();

                if (ide != null) {
                    this.NFCe.cNF = ide.Element(ns + "cNF")?.Value;
                    this.NFCe.Serie = ide.Element(ns + "serie")?.Value;
                    this.NFCe.nNF = ide.Element(ns + "nNF")?.Value;
                    this.NFCe.Mod = ide.Element(ns + "mod")?.Value;

                    var dhEmi = ide.Element(ns + "dhEmi")?.Value;

                    // TryParse uses the current culture. If dhEmi is missing or does not parse,
                    // dEmi and hEmi stay unset instead of throwing. A parsed value is split into a
                    // day-month-year string and a 24-hour time string.
                    if (DateTime.TryParse(dhEmi, out DateTime dt)) {
                        this.NFCe.dEmi = dt.ToString("dd-MM-yyyy");
                        this.NFCe.hEmi = dt.ToString("HH:mm:ss");
                    }

                    // The whole XDocument is kept on the header, but only when an ide element
                    // exists.
                    this.NFCe.xmlNfce = ArquivoXml;
                }

                var transp = ArquivoXml.Descendants(this.ns + "transp").FirstOrDefault();

                if (transp != null) {
                    this.NFCe.modFrete = transp.Element(ns + "modFrete")?.Value;
                }
            }
            catch (Exception ex) {
                // Every Get method uses this pattern: any failure is rethrown as a plain Exception
                // with the same message and the original as inner exception.
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion        

        #region [ Emitente ]

        /// <summary>
        /// Fills the Emitente property from the first emit element. Absent child elements yield
        /// null fields.
        /// </summary>
        private void GetEmitente() {
            try {
                var emit = ArquivoXml.Descendants(this.ns + "emit").FirstOrDefault();

                if (emit != null) {
                    Emitente.CNPJ = emit.Element(ns + "CNPJ")?.Value;
                    Emitente.CPF = emit.Element(ns + "CPF")?.Value;
                    Emitente.xNome = emit.Element(ns + "xNome")?.Value;
                    Emitente.xFant = emit.Element(ns + "xFant")?.Value;
                    Emitente.IE = emit.Element(ns + "IE")?.Value;
                    Emitente.IM = emit.Element(ns + "IM")?.Value;
                    Emitente.CNAE = emit.Element(ns + "CNAE")?.Value;
                    Emitente.CRT = emit.Element(ns + "CRT")?.Value;

                    var enderEmit = emit.Element(ns + "enderEmit");

                    if (enderEmit != null) {
                        Emitente.xLgr = enderEmit.Element(ns + "xLgr")?.Value;
                        Emitente.nro = enderEmit.Element(ns + "nro")?.Value;
                        Emitente.xCpl = enderEmit.Element(ns + "xCpl")?.Value;
                        Emitente.xBairro = enderEmit.Element(ns + "xBairro")?.Value;
                        Emitente.cMun = enderEmit.Element(ns + "cMun")?.Value;
                        Emitente.xMun = enderEmit.Element(ns + "xMun")?.Value;
                        Emitente.UF = enderEmit.Element(ns + "UF")?.Value;
                        Emitente.CEP = enderEmit.Element(ns + "CEP")?.Value;
                        Emitente.cPais = enderEmit.Element(ns + "cPais")?.Value;
                        Emitente.xPais = enderEmit.Element(ns + "xPais")?.Value;
                        Emitente.Fone = enderEmit.Element(ns + "fone")?.Value;
                    }

                    // The same instance is stored on the header, so the header and the Emitente
                    // property always show identical data.
                    this.NFCe.Emitente = Emitente;
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }

        }

        #endregion

        #region [ Consumidor]
        /// <summary>
        /// Reads the first dest element into Consumidor. If dest is absent, the header's
        /// Destinatario is not assigned.
        /// </summary>
        private void GetConsumidor() {
            try {
                var dest = ArquivoXml.Descendants(this.ns + "dest").FirstOrDefault();

                if (dest != null) {
                    this.Consumidor.CNPJ = dest.Element(ns + "CNPJ")?.Value;
                    this.Consumidor.CPF = dest.Element(ns + "CPF")?.Value;
                    this.Consumidor.xNome = dest.Element(ns + "xNome")?.Value;
                    this.Consumidor.indIEDest = dest.Element(ns + "indIEDest")?.Value;
                    // When indIEDest is "2" or "9", IE is forced to the literal "ISENTO" and any
                    // IE element in the XML is ignored. For any other value, including null, the
                    // IE element is read as-is.
                    this.Consumidor.IE = this.Consumidor.indIEDest == "2" || this.Consumidor.indIEDest == "9"
                        ? "ISENTO"
                        : dest.Element(ns + "IE")?.Value;

                    var enderDest = dest.Element(ns + "enderDest");

                    if (enderDest != null) {
                        this.Consumidor.xLgr = enderDest.Element(ns + "xLgr")?.Value;
                        this.Consumidor.nro = enderDest.Element(ns + "nro")?.Value;
                        this.Consumidor.xBairro = enderDest.Element(ns + "xBairro")?.Value;
                        this.Consumidor.xMun = enderDest.Element(ns + "xMun")?.Value;
                        this.Consumidor.UF = enderDest.Element(ns + "UF")?.Value;
                    }

                    this.NFCe.Destinatario = this.Consumidor;
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region [ Produtos ]

        /// <summary>
        /// Creates one product per det element found anywhere in the document, copying the invoice
        /// key into each one.
        /// </summary>
        private void GetProdutos() {
            try {
                var produtosXml = ArquivoXml.Descendants(this.ns + "det").ToList();

                foreach (var det in produtosXml) {
                    var produto = new nProdutosNFCe();

                    // The four tax objects are attached before any reading, so a product without
                    // an imposto element still exposes non-null tax objects with empty fields.
                    var icms = new nIcmsNFCe();
                    var pis = new nPisNFCe();
                    var cofins = new nCofinsNFCe();
                    var ibsCbs = new nCbsIbsNFCe();

                    produto.Icms = icms;
                    produto.Pis = pis;
                    produto.Cofins = cofins;
                    produto.CbsIbs = ibsCbs;

                    produto.nItem = det.Attribute("nItem")?.Value;

                    produto.nChave = this.NFCe.nChave;
                    produto.infAdProd = det.Element(ns + "infAdProd")?.Value;

                    var prod = det.Element(ns + "prod");

                    if (prod != null) {
                        produto.cProd = prod.Element(ns + "cProd")?.Value;
                        produto.cEAN = prod.Element(ns + "cEAN")?.Value;
                        produto.xProd = prod.Element(ns + "xProd")?.Value;
                        produto.NCM = prod.Element(ns + "NCM")?.Value;
                        produto.CFOP = prod.Element(ns + "CFOP")?.Value;
                        produto.uCom = prod.Element(ns + "uCom")?.Value;
                        produto.qCom = prod.Element(ns + "qCom")?.Value;
                        produto.vUnCom = prod.Element(ns + "vUnCom")?.Value;
                        produto.vProd = prod.Element(ns + "vProd")?.Value;
                        produto.vDesc = prod.Element(ns + "vDesc")?.Value;
                        produto.indTot = prod.Element(ns + "indTot")?.Value;
                    }

                    var imposto = det.Element(ns + "imposto");

                    if (imposto != null) {
                        // The ICMS element wraps a single variant child whose element name varies.
                        // Taking its first child lets the same field reads work for any variant.
                        // Fields a variant lacks, such as CSOSN or CST, stay null.
                        var icmsItem = imposto.Descendants(ns + "ICMS").FirstOrDefault()?.Elements().FirstOrDefault();
                        if (icmsItem != null) {
                            icms.orig = icmsItem.Element(ns + "orig")?.Value;
                            icms.CST = icmsItem.Element(ns + "CST")?.Value;
                            icms.CSOSN = icmsItem.Element(ns + "CSOSN")?.Value;
                            // Missing ICMS amounts default to "0.00", but only when a variant
                            // child exists. PIS and COFINS amounts below get no default and stay
                            // null.
                            icms.vBC = icmsItem.Element(ns + "vBC")?.Value ?? "0.00";
                            icms.pICMS = icmsItem.Element(ns + "pICMS")?.Value ?? "0.00";
                            icms.vICMS = icmsItem.Element(ns + "vICMS")?.Value ?? "0.00";
                        }

                        // Same first-child approach as ICMS, applied to the PIS group.
                        var pisItem = imposto.Descendants(ns + "PIS").FirstOrDefault()?.Elements().FirstOrDefault();

                        if (pisItem != null) {
                            pis.CST = pisItem.Element(ns + "CST")?.Value;
                            pis.vBC = pisItem.Element(ns + "vBC")?.Value;
                            pis.pPIS = pisItem.Element(ns + "pPIS")?.Value;
                            pis.vPIS = pisItem.Element(ns + "vPIS")?.Value;
                        }

                        var cofinsItem = imposto.Descendants(ns + "COFINS").FirstOrDefault()?.Elements().FirstOrDefault();

                        if (cofinsItem != null) {
                            cofins.CST = cofinsItem.Element(ns + "CST")?.Value;
                            cofins.vBC = cofinsItem.Element(ns + "vBC")?.Value;
                            cofins.pCOFINS = cofinsItem.Element(ns + "pCOFINS")?.Value;
                            cofins.vCOFINS = cofinsItem.Element(ns + "vCOFINS")?.Value;
                        }

                        // Unlike the other taxes, IBSCBS is looked up only as a direct child of
                        // imposto. Its values sit in nested groups that are each optional.
                        var ibsCbsItem = imposto.Element(ns + "IBSCBS");

                        if (ibsCbsItem != null) {
                            ibsCbs.CST = ibsCbsItem.Element(ns + "CST")?.Value;
                            ibsCbs.cClassTrib = ibsCbsItem.Element(ns + "cClassTrib")?.Value;

                            var gIBSCBS = ibsCbsItem.Element(ns + "gIBSCBS");

                            if (gIBSCBS != null) {
                                ibsCbs.vBC = gIBSCBS.Element(ns + "vBC")?.Value;
                                ibsCbs.vIBS = gIBSCBS.Element(ns + "vIBS")?.Value;

                                var gIBSUF = gIBSCBS.Element(ns + "gIBSUF");
                                
                                if (gIBSUF != null) {
                                    ibsCbs.pIBSUF = gIBSUF.Element(ns + "pIBSUF")?.Value;
                                    ibsCbs.vIBSUF = gIBSUF.Element(ns + "vIBSUF")?.Value;
                                }

                                var gCBS = gIBSCBS.Element(ns + "gCBS");

                                if (gCBS != null) {
                                    ibsCbs.pCBS = gCBS.Element(ns + "pCBS")?.Value;
                                    ibsCbs.vCBS  = gCBS.Element(ns + "vCBS")?.Value;
                                }
                            }
                        }
                    }

                    // Items are added even when prod is missing, so the list count always equals
                    // the number of det elements.
                    this.Produtos.Add(produto);
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region [ Total ]

        /// <summary>
        /// Builds a new totals object only when total/ICMSTot exists. Otherwise the header's Total
        /// is left as set when nNFCe was constructed.
        /// </summary>
        private void GetTotal() {
            try {
                var total = ArquivoXml.Descendants(this.ns + "total").FirstOrDefault();

                if (total != null) {
                    var icmsTot = total.Element(ns + "ICMSTot");

                    if (icmsTot != null) {
                        // Each value is the first matching descendant of ICMSTot. The vNF element
                        // is stored as vTotal; all values are kept as the raw XML strings.
                        this.NFCe.Total = new nTotalNFCe {
                            vBC = icmsTot.Descendants(ns + "vBC").FirstOrDefault()?.Value,
                            vICMS = icmsTot.Descendants(ns + "vICMS").FirstOrDefault()?.Value,
                            vICMSDeson = icmsTot.Descendants(ns + "vICMSDeson").FirstOrDefault()?.Value,
                            vBCST = icmsTot.Descendants(ns + "vBCST").FirstOrDefault()?.Value,
                            vPIS = icmsTot.Descendants(ns + "vPIS").FirstOrDefault()?.Value,
                            vCOFINS = icmsTot.Descendants(ns + "vCOFINS").FirstOrDefault()?.Value,
                            vTotal = icmsTot.Descendants(ns + "vNF").FirstOrDefault()?.Value,
                            vProd = icmsTot.Descendants(ns + "vProd").FirstOrDefault()?.Value,
                            vDesc = icmsTot.Descendants(ns + "vDesc").FirstOrDefault()?.Value,
                            vFrete = icmsTot.Descendants(ns + "vFrete").FirstOrDefault()?.Value
                        };

                    }
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region [ Pagamento ]

        /// <summary>
        /// Only direct detPag children of the first pag element are read, one payment per detPag,
        /// in document order.
        /// </summary>
        private void GetPagamentos() {
            try {
                var pag = ArquivoXml.Descendants(ns + "pag").FirstOrDefault();

                if (pag != null) {
                    foreach (var detPag in pag.Elements(ns + "detPag")) {
                        var pagamento = new nPagamentoNFCe {
                            nChave = this.NFCe.nChave,
                            tPag = detPag.Element(ns + "tPag")?.Value,
                            vPag = detPag.Element(ns + "vPag")?.Value
                        };                        

                        // Card details are optional per payment; without a card element, those
                        // four fields stay null.
                        var card = detPag.Element(ns + "card");

                        if (card != null) {
                            pagamento.tpIntegra = card.Element(ns + "tpIntegra")?.Value;
                            pagamento.CNPJ = card.Element(ns + "CNPJ")?.Value;
                            pagamento.tBand = card.Element(ns + "tBand")?.Value;
                            pagamento.cAut = card.Element(ns + "cAut")?.Value;
                        }

                        this.Pagamentos.Add(pagamento);
                    }
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region [ Informação Adicionável ]

        /// <summary>
        /// Copies the complementary and tax-authority notes from the first infAdic element, if any.
        /// </summary>
        private void GetInformacaoAdicional() {
            try {
                var infAdic = ArquivoXml.Descendants(this.ns + "infAdic").FirstOrDefault();

                if (infAdic != null) {
                    this.NFCe.infCpl = infAdic.Element(ns + "infCpl")?.Value;
                    this.NFCe.infAdFisco = infAdic.Element(ns + "infAdFisco")?.Value;
                }
            }
            catch (Exception ex) {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region [ Protocolo Nfce ]

        /// <summary>
        /// Reads the first infProt in the document. When it is absent, the header's Protocolo is
        /// not assigned.
        /// </summary>
        private void GetProtocoloNfce() {
            try {
                var infProt = ArquivoXml.Descendants(ns + "infProt").FirstOrDefault();

                if (infProt != null) {

                    // The info object is created only if ProtNFCe does not already hold one, so an
                    // instance supplied by the nProtNFCe constructor is reused.
                    if (this.ProtNFCe.Informacoes == null) {
                        this.ProtNFCe.Informacoes = new nInfProtNFCe();
                    }

                    this.ProtNFCe.Informacoes.tpAmb = infProt.Element(ns + "tpAmb")?.Value;
                    this.ProtNFCe.Informacoes.verAplic = infProt.Element(ns + "verAplic")?.Value;
                    this.ProtNFCe.Informacoes.chNFe = infProt.Element(ns + "chNFe")?.Value;
                    this.ProtNFCe.Informacoes.dhRecbto = infProt.Element(ns + "dhRecbto")?.Value;
                    this.ProtNFCe.Informacoes.nProt = infProt.Element(ns + "nProt")?.Value;
                    this.ProtNFCe.Informacoes.cStat = infProt.Element(ns + "cStat")?.Value;
                    this.ProtNFCe.Informacoes.xMotivo = infProt.Element(ns + "xMotivo")?.Value;                   

                    this.NFCe.Protocolo = this.ProtNFCe;
                }
            }
            catch (Exception ex) {
                // Unlike the other readers, the rethrown message here is prefixed with the method
                // name, so the failing step can be identified from the message alone.
                throw new Exception("Erro em GetProtocoloNfce: " + ex.Message, ex);
            }
        }

        #endregion

    }

}
