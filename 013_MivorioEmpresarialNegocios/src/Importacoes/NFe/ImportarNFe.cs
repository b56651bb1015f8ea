/*
 * Turns an NF-e XML document into entity objects: the note header, protocol, issuer, recipient,
 * carrier, installments, items with their taxes, totals and additional information. LerXml is the
 * only entry point; it resets every result, then calls the private readers in a fixed order.
 * GetNFe fills the key and the nature of operation that GetDuplicatas and GetProdutos later copy
 * into each installment and item. All readers search from the document root in its namespace and
 * take the first match. Any failure inside a reader surfaces as an Excessao naming that reader.
 */
using Mivorio.Empresarial.Entities.Importacoes.Interfaces;
using Mivorio.Empresarial.Entities.Importacoes.NFe;
using Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFe {
    public class ImportarNFe : IImportarDocumentoFiscal {
        /// <summary>
        /// Built by GetNFe and then filled by the other readers, which also hang the issuer,
        /// recipient, carrier and totals on it. Set to null when the document has no nNF.
        /// </summary>
        public nNFe NFe { get; set; }
        /// <summary>
        /// Filled from infProt when the document carries a protocol; otherwise left as the empty
        /// object created in LerXml.
        /// </summary>
        public nProtNFe ProtNFe { get; set; }
        /// <summary>
        /// Replaced by GetEmitente only when an emit element exists, so a missing issuer leaves the
        /// empty object from LerXml.
        /// </summary>
        public nEmitente Emitente { get; set; }
        public nDestinatario Destinatario { get; set; }
        public nTransportador Transportador { get; set; }
        /// <summary>
        /// Created by GetTransportador only when a transporta group exists; otherwise the empty
        /// object from LerXml stays.
        /// </summary>
        public nVeicTransp Veiculo { get; set; }
        /// <summary>
        /// Attached to the carrier even when no vol element exists, so consumers always find a
        /// volume object once transp is present.
        /// </summary>
        public nVolTransp Volume { get; set; }
        /// <summary>
        /// Holds whichever weapon GetProdutos built last; the per-item lists go onto each product
        /// instead.
        /// </summary>
        public nArma Arma { get; set; }
        /// <summary>
        /// The initializer only covers use before LerXml runs; LerXml replaces this list, and
        /// GetProdutos rebuilds it per item and sets it to null after each item.
        /// </summary>
        public List<nArma> Armas { get; set; } = new List<nArma>();
        /// <summary>
        /// One entry per dup element in the document, in document order; an empty list when there
        /// are none.
        /// </summary>
        public List<nDuplicata> Duplicatas { get; set; }
        /// <summary>
        /// Receives only det items that contain a prod element; items without one are skipped
        /// entirely.
        /// </summary>
        public List<nProdutos> Produtos { get; set; }
        /// <summary>
        /// Document being read; set by LerXml and shared by every reader, so readers must not run
        /// before LerXml.
        /// </summary>
        private XDocument ArquivoXml = null;
        /// <summary>
        /// Namespace of the root element. Every lookup prefixes names with it, so elements declared
        /// in any other namespace are not found.
        /// </summary>
        private XNamespace ns = null;
        /// <summary>
        /// Nature of operation read by GetNFe and copied into each product's natOp by GetProdutos,
        /// which therefore has to run after GetNFe.
        /// </summary>
        private string natureza = null;

        /// <summary>
        /// Resets all results before reading, so one instance can be reused for several documents
        /// without data leaking between them. The call order matters: GetNFe sets the key and
        /// natureza, which GetDuplicatas and GetProdutos copy, and GetTotal and
        /// GetInformacaoAdicional write into the NFe object GetNFe filled.
        /// </summary>
        public void LerXml(XDocument arquivoXml) {
            ArquivoXml = arquivoXml;
            // Taking the namespace from the root means a document wrapped in an outer element (for
            // example a processed note with its protocol) still resolves, provided the wrapper
            // shares the inner namespace.
            ns = ArquivoXml.Root.Name.Namespace;

            NFe = new nNFe();
            ProtNFe = new nProtNFe();
            Emitente = new nEmitente();
            Destinatario = new nDestinatario();
            Transportador = new nTransportador();
            Veiculo = new nVeicTransp();
            Volume = new nVolTransp();
            Duplicatas = new List<nDuplicata>();
            Produtos = new List<nProdutos>();
            Armas = new List<nArma>();

            // The header and protocol are read before the nNF check, so ProtNFe is filled even
            // when the note itself is rejected below.
            GetNFe();
            GetProtNFe();
            // A document without nNF is treated as no note: NFe becomes null and the issuer,
            // recipient, carrier, items, totals and additional information are never read, leaving
            // their fresh empty values.
            if(NFe.nNF == null) {
                NFe = null;
                return;
            }
            GetEmitente();
            GetDestinatario();
            GetTransportador();
            GetDuplicatas();
            GetProdutos();
            GetTotal();
            GetInformacaoAdicional();
        }

        private void GetNFe() {
            try {
                // Takes the first infNFe anywhere in the document; a second one is ignored.
                var lt = (from xmlLinq in ArquivoXml.Descendants(ns + "infNFe") select xmlLinq).FirstOrDefault();

                if(lt != null) {
                    // The key is the last 44 characters of Id. With an Id of the form "NFe"
                    // followed by 44 digits, the length is 47, so Substring starts at 47 - 44 = 3
                    // and drops the prefix. When Id is missing, the null-conditional leaves nChave
                    // null.
                    NFe.nChave = lt.Attribute("Id")?.Value.Substring(lt.Attribute("Id").Value.Length - 44);
                }

                var i = (from xmlLinq in ArquivoXml.Descendants(ns + "ide") select xmlLinq).FirstOrDefault();

                if(i != null) {
                    // Descendants never returns null; the guard that matters is the one after
                    // FirstOrDefault, which turns a missing tag into a null field instead of an
                    // exception. The same pattern is used throughout.
                    NFe.cNF = i.Descendants(ns + "cNF")?.FirstOrDefault()?.Value;
                    NFe.Serie = i.Descendants(ns + "serie")?.FirstOrDefault()?.Value;
                    NFe.nNF = i.Descendants(ns + "nNF")?.FirstOrDefault()?.Value;
                    NFe.IndPag = i.Descendants(ns + "indPag")?.FirstOrDefault()?.Value;
                    NFe.dEmi = i.Descendants(ns + "dEmi")?.FirstOrDefault()?.Value;
                    NFe.FinNFe = i.Descendants(ns + "finNFe")?.FirstOrDefault()?.Value;
                    natureza = i.Descendants(ns + "natOp")?.FirstOrDefault()?.Value;
                    // Documents with dhEmi and no dEmi get their emission date from dhEmi, so dEmi
                    // ends up set when either element is present.
                    if (string.IsNullOrWhiteSpace(NFe.dEmi)) {
                        NFe.dEmi = i.Descendants(ns + "dhEmi")?.FirstOrDefault()?.Value;
                    }

                    // Parsing uses the current culture. On success the date is rewritten as
                    // day-month-year separated by dashes and any time part is dropped; on failure
                    // dEmi keeps the raw text from the XML.
                    if (DateTime.TryParse(NFe.dEmi, out var result)) {
                        NFe.dEmi = result.ToString("dd-MM-yyyy");
                    }

                    // The time is always read from dhEmi, never from dEmi, on a 24-hour clock. If
                    // dhEmi is absent or does not parse, hEmi stays unset.
                    if (DateTime.TryParse(i.Descendants(ns + "dhEmi").FirstOrDefault()?.Value, out var resultHora))
                        NFe.hEmi = resultHora.ToString("HH:mm:ss");

                    NFe.TpNF = i.Descendants(ns + "tpNF")?.FirstOrDefault()?.Value;
                    NFe.xImportado = "NÃO";
                    // Keeps a reference to the whole source document on the header object for
                    // later use by callers.
                    NFe.XmlNFe = ArquivoXml;
                }
            } catch(Exception ex) {
                // Every reader wraps its failure this way: the original message, a line break,
                // then the label followed by the reader's own method name (here GetNFe), with the
                // original exception kept as the inner exception.
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetProtNFe() {
            try {
                // The protocol's Id is its own number, not the key: the key is chNFe.
                var lt = (from xml_linq in ArquivoXml.Descendants(ns + "infProt") select xml_linq).FirstOrDefault();

                if(lt != null) {
                    // Stays null if infProt exists but has no direct chNFe child, because Element
                    // looks only one level down.
                    ProtNFe.nChave = lt.Element(ns + "chNFe")?.Value;
                }

                var p = (from xml_linq in ArquivoXml.Descendants(ns + "infProt") select xml_linq).FirstOrDefault();

                if(p != null) {
                    // The details object is created only when infProt exists; without a protocol,
                    // Informacoes keeps whatever nProtNFe starts with.
                    ProtNFe.Informacoes = new nInfProt();
                    // Unlike the other readers, these reads have no null-conditional after
                    // FirstOrDefault, so each of these seven tags must be present inside infProt
                    // for the read to complete.
                    ProtNFe.Informacoes.tpAmb = p.Descendants(ns + "tpAmb").FirstOrDefault().Value;
                    ProtNFe.Informacoes.verAplic = p.Descendants(ns + "verAplic").FirstOrDefault().Value;
                    ProtNFe.Informacoes.chNFe = p.Descendants(ns + "chNFe").FirstOrDefault().Value;
                    ProtNFe.Informacoes.dhRecbto = p.Descendants(ns + "dhRecbto").FirstOrDefault().Value;
                    ProtNFe.Informacoes.nProt = p.Descendants(ns + "nProt").FirstOrDefault().Value;
                    ProtNFe.Informacoes.cStat = p.Descendants(ns + "cStat").FirstOrDefault().Value;
                    ProtNFe.Informacoes.xMotivo = p.Descendants(ns + "xMotivo").FirstOrDefault().Value;
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetEmitente() {
            try {
                // The first emit in the document; its descendants are searched deeply, so CNPJ or
                // CPF are taken from wherever they first appear under emit.
                var e = (from xmlLinq in ArquivoXml.Descendants(ns + "emit") select xmlLinq).FirstOrDefault();

                if(e != null) {
                    // A new object replaces the empty one from LerXml, so nothing from an earlier
                    // document survives.
                    Emitente = new nEmitente();
                    Emitente.CNPJ = e.Descendants(ns + "CNPJ")?.FirstOrDefault()?.Value;
                    Emitente.CPF = e.Descendants(ns + "CPF")?.FirstOrDefault()?.Value;
                    Emitente.xNome = e.Descendants(ns + "xNome")?.FirstOrDefault()?.Value;
                    Emitente.xFant = e.Descendants(ns + "xFant")?.FirstOrDefault()?.Value;
                    Emitente.IE = e.Descendants(ns + "IE")?.FirstOrDefault()?.Value;
                    Emitente.IM = e.Descendants(ns + "IM")?.FirstOrDefault()?.Value;
                    Emitente.CNAE = e.Descendants(ns + "CNAE")?.FirstOrDefault()?.Value;
                    Emitente.CRT = e.Descendants(ns + "CRT")?.FirstOrDefault()?.Value;
                    // The issuer name is also copied onto the header so list views can show it
                    // without loading the issuer.
                    NFe.xNomeEmitente = Emitente.xNome;

                    // Address fields are filled only when enderEmit exists; otherwise they stay
                    // null while the identity fields above are kept.
                    var ee = (from xmlLinq in e.Descendants(ns + "enderEmit") select xmlLinq).FirstOrDefault();

                    if(ee != null) {
                        Emitente.xLgr = ee.Descendants(ns + "xLgr")?.FirstOrDefault()?.Value;
                        Emitente.nro = ee.Descendants(ns + "nro")?.FirstOrDefault()?.Value;
                        Emitente.xCpl = ee.Descendants(ns + "xCpl")?.FirstOrDefault()?.Value;
                        Emitente.xBairro = ee.Descendants(ns + "xBairro")?.FirstOrDefault()?.Value;
                        Emitente.cMun = ee.Descendants(ns + "cMun")?.FirstOrDefault()?.Value;
                        Emitente.xMun = ee.Descendants(ns + "xMun")?.FirstOrDefault()?.Value;
                        Emitente.UF = ee.Descendants(ns + "UF")?.FirstOrDefault()?.Value;
                        Emitente.CEP = ee.Descendants(ns + "CEP")?.FirstOrDefault()?.Value;
                        Emitente.cPais = ee.Descendants(ns + "cPais")?.FirstOrDefault()?.Value;
                        Emitente.xPais = ee.Descendants(ns + "xPais")?.FirstOrDefault()?.Value;
                        Emitente.Fone = ee.Descendants(ns + "fone")?.FirstOrDefault()?.Value;
                    }
                    // Links the issuer to the header only when emit exists; otherwise NFe.Emitente
                    // is not set here.
                    NFe.Emitente = Emitente;
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetDestinatario() {
            try {
                var d = (from xmlLinq in ArquivoXml.Descendants(ns + "dest") select xmlLinq).FirstOrDefault();

                if(d != null) {
                    Destinatario = new nDestinatario();
                    Destinatario.CNPJ = d.Descendants(ns + "CNPJ")?.FirstOrDefault()?.Value;
                    Destinatario.CPF = d.Descendants(ns + "CPF")?.FirstOrDefault()?.Value;
                    Destinatario.xNome = d.Descendants(ns + "xNome")?.FirstOrDefault()?.Value;
                    Destinatario.xFant = d.Descendants(ns + "xFant")?.FirstOrDefault()?.Value;
                    Destinatario.indIEDest = d.Descendants(ns + "indIEDest")?.FirstOrDefault()?.Value;
                    // When indIEDest is "2" the registration is forced to the text ISENTO
                    // regardless of any IE element; for any other value, including null, the IE
                    // element's text (or null) is used.
                    Destinatario.IE = (Destinatario.indIEDest == "2") ? "ISENTO" : d.Descendants(ns + "IE")?.FirstOrDefault()?.Value;
                    // Copied to the header for the same reason as the issuer name.
                    NFe.xNomeDestinatario = Destinatario.xNome;

                    var ed = (from xmlLinq in d.Descendants(ns + "enderDest") select xmlLinq).FirstOrDefault();

                    if(ed != null) {
                        Destinatario.xLgr = ed.Descendants(ns + "xLgr")?.FirstOrDefault()?.Value;
                        Destinatario.nro = ed.Descendants(ns + "nro")?.FirstOrDefault()?.Value;
                        Destinatario.xCpl = ed.Descendants(ns + "xCpl")?.FirstOrDefault()?.Value;
                        Destinatario.xBairro = ed.Descendants(ns + "xBairro")?.FirstOrDefault()?.Value;
                        Destinatario.cMun = ed.Descendants(ns + "cMun")?.FirstOrDefault()?.Value;
                        Destinatario.xMun = ed.Descendants(ns + "xMun")?.FirstOrDefault()?.Value;
                        Destinatario.UF = ed.Descendants(ns + "UF")?.FirstOrDefault()?.Value;
                        Destinatario.CEP = ed.Descendants(ns + "CEP")?.FirstOrDefault()?.Value;
                        Destinatario.cPais = ed.Descendants(ns + "cPais")?.FirstOrDefault()?.Value;
                        Destinatario.xPais = ed.Descendants(ns + "xPais")?.FirstOrDefault()?.Value;
                        Destinatario.Fone = ed.Descendants(ns + "fone")?.FirstOrDefault()?.Value;
                        // The recipient's state reaches the header only when an enderDest group
                        // exists.
                        NFe.xUFDestinatario = Destinatario.UF;
                    }
                    // Linked only when dest exists; otherwise the header's recipient is not set
                    // here.
                    NFe.Destinatario = Destinatario;
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetTransportador() {
            try {
                var tr = (from xmlLinq in ArquivoXml.Descendants(ns + "transp") select xmlLinq).FirstOrDefault();
                // The freight mode goes on the header, not on the carrier object.
                NFe.ModFrete = tr.Descendants(ns + "modFrete")?.FirstOrDefault()?.Value;

                if(tr != null) {
                    Transportador = new nTransportador();

                    var v = (from xmlLinq in tr.Descendants(ns + "vol") select xmlLinq).FirstOrDefault();
                    // A fresh volume is attached before checking for vol, so the carrier always
                    // has one; only the first vol element is read.
                    Volume = new nVolTransp();
                    Transportador.VolTransp = Volume;

                    if(v != null) {
                        Volume.QtdeVol = v.Descendants(ns + "qVol")?.FirstOrDefault()?.Value;
                        Volume.PesoLiquido = v.Descendants(ns + "pesoL")?.FirstOrDefault()?.Value;
                        Volume.PesoBruto = v.Descendants(ns + "pesoB")?.FirstOrDefault()?.Value;
                        Volume.Especie = v.Descendants(ns + "esp")?.FirstOrDefault()?.Value;
                        Volume.Marca = v.Descendants(ns + "marca")?.FirstOrDefault()?.Value;

                        // Reassigns the same object already attached above, so the carrier sees
                        // the filled values either way.
                        Transportador.VolTransp = Volume;
                    }

                    // Carrier identity and address are read only when transporta exists; the
                    // vehicle is read inside this branch too, so a veicTransp without transporta
                    // is ignored.
                    var t = (from xmlLinq in tr.Descendants(ns + "transporta") select xmlLinq).FirstOrDefault();

                    if(t != null) {
                        Transportador.CNPJ = t.Descendants(ns + "CNPJ")?.FirstOrDefault()?.Value;
                        Transportador.CPF = tr.Descendants(ns + "CPF")?.FirstOrDefault()?.Value;
                        Transportador.xNome = t.Descendants(ns + "xNome")?.FirstOrDefault()?.Value;
                        Transportador.IE = t.Descendants(ns + "IE")?.FirstOrDefault()?.Value;
                        Transportador.xEnder = t.Descendants(ns + "xEnder")?.FirstOrDefault()?.Value;
                        Transportador.xBairro = t.Descendants(ns + "xBairro")?.FirstOrDefault()?.Value;
                        Transportador.xMun = t.Descendants(ns + "xMun")?.FirstOrDefault()?.Value;
                        Transportador.xCpl = t.Descendants(ns + "xCpl")?.FirstOrDefault()?.Value;
                        Transportador.xLgr = t.Descendants(ns + "xLgr")?.FirstOrDefault()?.Value;
                        Transportador.UF = t.Descendants(ns + "UF")?.FirstOrDefault()?.Value;

                        // The vehicle is looked up under transp as a whole, not under transporta,
                        // because it sits alongside it.
                        var vt = (from xmlLinq in tr.Descendants(ns + "veicTransp") select xmlLinq).FirstOrDefault();

                        // A new vehicle object is attached even when no veicTransp exists, leaving
                        // placa and UF null.
                        Veiculo = new nVeicTransp();
                        Transportador.VeicTransp = Veiculo;

                        if(vt != null) {
                            Veiculo.Placa = vt.Descendants(ns + "placa")?.FirstOrDefault()?.Value;
                            Veiculo.UF = vt.Descendants(ns + "UF")?.FirstOrDefault()?.Value;

                            Transportador.VeicTransp = Veiculo;
                        }
                    }
                    // Linked whenever transp exists, with or without transporta.
                    NFe.Transportador = Transportador;
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetDuplicatas() {
            try {
                // Collects every dup anywhere in the document. Element reads only direct children,
                // so each value must sit immediately under its dup.
                foreach(var xmlLinq in ArquivoXml.Descendants(ns + "dup")) {
                    var d = new nDuplicata {
                        nChave = NFe.nChave,
                        nDup = xmlLinq.Element(ns + "nDup")?.Value,
                        dVenc = xmlLinq.Element(ns + "dVenc")?.Value,
                        vDup = xmlLinq.Element(ns + "vDup")?.Value
                    };

                    Duplicatas.Add(d);
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void GetProdutos() {
            try {
                // ToList never yields null, so the loop simply does nothing for a note without
                // items.
                var p = ArquivoXml.Descendants(ns + "det").ToList();

                if(p != null) {
                    for(int i = 0; i < p.Count(); i++) {
                        // Every tax object is created and attached up front so later steps, such
                        // as the returned-IPI read, can write into them without null checks; a
                        // product therefore always has all nine sub-objects even when its XML
                        // lacks the groups.
                        nProdutos PRODUTO = new nProdutos();
                        nIcms ICMS = new nIcms();
                        nPis PIS = new nPis();
                        nCofins COFINS = new nCofins();
                        nIpi IPI = new nIpi();
                        nII II = new nII();
                        nIssqn ISSQN = new nIssqn();
                        nRastro RASTRO = new nRastro();
                        nMed MED = new nMed();
                        nMonofasico MONOFASICO = new nMonofasico();

                        PRODUTO.Icms = ICMS;
                        PRODUTO.Pis = PIS;
                        PRODUTO.Cofins = COFINS;
                        PRODUTO.Ipi = IPI;
                        PRODUTO.II = II;
                        PRODUTO.Issqn = ISSQN;
                        PRODUTO.Rastro = RASTRO;
                        PRODUTO.Med = MED;
                        PRODUTO.Monofasico = MONOFASICO;

                        // nItem comes from the det attribute as text; a det without it gets a null
                        // item number.
                        PRODUTO.nItem = p.ElementAt(i).Attribute("nItem")?.Value;
                        // Items share the note key and, below, the nature of operation, both set
                        // by GetNFe.
                        PRODUTO.nChave = NFe.nChave;

                        // infAdProd is read before the prod check but only kept if prod exists,
                        // since the product is added inside that branch.
                        PRODUTO.infAdProd = p.ElementAt(i).Descendants(ns + "infAdProd")?.FirstOrDefault()?.Value;

                        var pr = (from xmlLinq in p.ElementAt(i).Descendants(ns + "prod") select xmlLinq).FirstOrDefault();

                        if(pr != null) {
                            PRODUTO.cProd = pr.Descendants(ns + "cProd")?.FirstOrDefault()?.Value;
                            PRODUTO.cEAN = pr.Descendants(ns + "cEAN")?.FirstOrDefault()?.Value;
                            PRODUTO.xProd = pr.Descendants(ns + "xProd")?.FirstOrDefault()?.Value;
                            PRODUTO.NCM = pr.Descendants(ns + "NCM")?.FirstOrDefault()?.Value;
                            PRODUTO.CFOP = pr.Descendants(ns + "CFOP")?.FirstOrDefault()?.Value;
                            PRODUTO.uCom = pr.Descendants(ns + "uCom")?.FirstOrDefault()?.Value;
                            PRODUTO.qCom = pr.Descendants(ns + "qCom")?.FirstOrDefault()?.Value;
                            PRODUTO.vUnCom = pr.Descendants(ns + "vUnCom")?.FirstOrDefault()?.Value;
                            PRODUTO.vProd = pr.Descendants(ns + "vProd")?.FirstOrDefault()?.Value;
                            PRODUTO.cEANTrib = pr.Descendants(ns + "cEANTrib")?.FirstOrDefault()?.Value;
                            PRODUTO.uTrib = pr.Descendants(ns + "uTrib")?.FirstOrDefault()?.Value;
                            PRODUTO.qTrib = pr.Descendants(ns + "qTrib")?.FirstOrDefault()?.Value;
                            PRODUTO.vUnTrib = pr.Descendants(ns + "vUnTrib")?.FirstOrDefault()?.Value;
                            PRODUTO.indTot = pr.Descendants(ns + "indTot")?.FirstOrDefault()?.Value;
                            PRODUTO.vDesc = pr.Descendants(ns + "vDesc")?.FirstOrDefault()?.Value;
                            PRODUTO.natOp = natureza;
                            // Any exception reading nFCI is swallowed, leaving nFCI unset without
                            // aborting the item or the import.
                            try {
                                PRODUTO.nFCI = pr.Descendants(ns + "nFCI")?.FirstOrDefault()?.Value;
                            } catch(Exception) {
                            }

                            // Batch data is read only from the first rastro under prod. Both dates
                            // are rewritten as year-month-day, with no time part.
                            var rl = pr.Descendants(ns + "rastro")?.FirstOrDefault();
                            if (rl != null) {
                                PRODUTO.Rastro.nLote = rl.Descendants(ns + "nLote")?.FirstOrDefault()?.Value;
                                PRODUTO.Rastro.qLote = rl.Descendants(ns + "qLote")?.FirstOrDefault()?.Value;
                                PRODUTO.Rastro.dFab = DateTime.Parse(rl.Descendants(ns + "dFab")?.FirstOrDefault()?.Value ?? "").ToString("yyyy-MM-dd");
                                PRODUTO.Rastro.dVal = DateTime.Parse(rl.Descendants(ns + "dVal")?.FirstOrDefault()?.Value ?? "").ToString("yyyy-MM-dd");
                            }

                            var md = pr.Descendants(ns + "med")?.FirstOrDefault();
                            if (md != null) {
                                PRODUTO.Med.cProdANVISA = md.Descendants(ns + "cProdANVISA")?.FirstOrDefault()?.Value;
                                PRODUTO.Med.vPMC = md.Descendants(ns + "vPMC")?.FirstOrDefault()?.Value;
                            }

                            // Looked up across the whole item, not just prod.
                            var nSerie = (from xmlLinq in p.ElementAt(i).Descendants(ns + "nSerie") select xmlLinq).FirstOrDefault();

                            // im is a query over every imposto under this item; each later group
                            // is searched through it, so nothing stops at the first match.
                            var im = (from xmlLinq in p[i].Descendants(ns + "imposto") select xmlLinq);
                            if(im != null) {
                                var ic = (from xmlLinq in im.Descendants(ns + "ICMS") select xmlLinq);
                                if(ic != null) {
                                    // Tries each ICMS group name in turn and stops at the first
                                    // one with at least one child element. The order decides which
                                    // group wins if more than one is present. For example, an item
                                    // with only ICMS60 fails the checks for ICMS00 through ICMS53
                                    // and lands on ICMS60; an item with none ends on the empty
                                    // ICMSST query.
                                    var isn = (from xmlLinq in ic.Descendants(ns + "ICMS00") select xmlLinq);

                                    // Count re-runs the query each time, so each step scans the
                                    // ICMS subtree again; the test counts children of the matched
                                    // group, not the group itself.
                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS02") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS10") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS15") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS20") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS30") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS40") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS41") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS50") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS51") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS53") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS60") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS61") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS70") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMS90") select xmlLinq);

                                    // SIMPLES NACIONAL

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN101") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN102") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN201") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN202") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN500") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSSN900") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSPart") select xmlLinq);

                                    if(isn.Elements().Count() <= 0)
                                        isn = (from xmlLinq in ic.Descendants(ns + "ICMSST") select xmlLinq);

                                    if(isn != null) {
                                        // orig stays null when the item's ICMS holds none of the
                                        // listed groups. vBC, pICMS and vICMS default to 0.00 when
                                        // absent, while the other fields stay null.
                                        ICMS.orig = isn.Descendants(ns + "orig").FirstOrDefault()?.Value;
                                        // Same result as the null-conditional form used for the
                                        // neighbouring fields; missing CST leaves null, which is
                                        // the normal case for Simples Nacional groups that carry
                                        // CSOSN instead.
                                        ICMS.CST = isn.Descendants(ns + "CST").FirstOrDefault() != null ? isn.Descendants(ns + "CST").FirstOrDefault().Value : null;
                                        ICMS.modBC = isn.Descendants(ns + "modBC").FirstOrDefault() != null ? isn.Descendants(ns + "modBC").FirstOrDefault().Value : null;
                                        ICMS.vBC = isn.Descendants(ns + "vBC").FirstOrDefault() != null ? isn.Descendants(ns + "vBC").FirstOrDefault().Value : "0.00";
                                        ICMS.pICMS = isn.Descendants(ns + "pICMS").FirstOrDefault() != null ? isn.Descendants(ns + "pICMS").FirstOrDefault().Value : "0.00";
                                        ICMS.vICMS = isn.Descendants(ns + "vICMS").FirstOrDefault() != null ? isn.Descendants(ns + "vICMS").FirstOrDefault().Value : "0.00";
                                        ICMS.modBCST = isn.Descendants(ns + "modBCST")?.FirstOrDefault()?.Value;
                                        ICMS.pMVAST = isn.Descendants(ns + "pMVAST")?.FirstOrDefault()?.Value;
                                        ICMS.pRedBCST = isn.Descendants(ns + "pRedBCST")?.FirstOrDefault()?.Value;
                                        ICMS.vBCST = isn.Descendants(ns + "vBCST")?.FirstOrDefault()?.Value;
                                        ICMS.vICMSST = isn.Descendants(ns + "vICMSST")?.FirstOrDefault()?.Value;
                                        ICMS.pRedBC = isn.Descendants(ns + "pRedBC")?.FirstOrDefault()?.Value;
                                        ICMS.vBCSTRet = isn.Descendants(ns + "vBCSTRet")?.FirstOrDefault()?.Value;
                                        ICMS.vICMSSTRet = isn.Descendants(ns + "vICMSSTRet")?.FirstOrDefault()?.Value;
                                        ICMS.vICMSSubstituto = isn.Descendants(ns + "vICMSSubstituto")?.FirstOrDefault()?.Value;
                                        ICMS.pICMSST = isn.Descendants(ns + "pICMSST")?.FirstOrDefault()?.Value;
                                        ICMS.pCredSN = isn.Descendants(ns + "pCredSN")?.FirstOrDefault()?.Value;
                                        // The value comes from vCredICMSSN in the XML, stored
                                        // under the shorter property name.
                                        ICMS.vCredSN = isn.Descendants(ns + "vCredICMSSN")?.FirstOrDefault()?.Value;
                                        ICMS.vFCP = isn.Descendants(ns + "vFCP")?.FirstOrDefault()?.Value;
                                        ICMS.pFCP = isn.Descendants(ns + "pFCP")?.FirstOrDefault()?.Value;
                                        ICMS.vFCPST = isn.Descendants(ns + "vFCPST")?.FirstOrDefault()?.Value;
                                        ICMS.pFCPST = isn.Descendants(ns + "pFCPST")?.FirstOrDefault()?.Value;
                                        ICMS.pST = isn.Descendants(ns + "pST")?.FirstOrDefault()?.Value;
                                        ICMS.CSOSN = isn.Descendants(ns + "CSOSN").FirstOrDefault() != null ? isn.Descendants(ns + "CSOSN").FirstOrDefault().Value : null;
                                        ICMS.pFCPSTRet = isn.Descendants(ns + "pFCPSTRet")?.FirstOrDefault()?.Value;
                                        ICMS.vFCPSTRet = isn.Descendants(ns + "vFCPSTRet")?.FirstOrDefault()?.Value;
                                        ICMS.vICMSDeson = isn.Descendants(ns + "vICMSDeson")?.FirstOrDefault()?.Value;

                                        // The same orig value read for ICMS above is also stored
                                        // as the origin code of the single-phase fuel group.
                                        MONOFASICO.CodigoOrigemCombustivel = isn.Descendants(ns + "orig")?.FirstOrDefault()?.Value;
                                        // The single-phase values come from whichever ICMS group
                                        // won the selection above; when that group has none of
                                        // these tags they stay null.
                                        MONOFASICO.ValorIcmsSujeitoRetencao = isn.Descendants(ns + "vICMSMonoReten")?.FirstOrDefault()?.Value;
                                        MONOFASICO.PercentualIcmsSujeitoRetencao = isn.Descendants(ns + "adRemICMSReten")?.FirstOrDefault()?.Value;
                                        MONOFASICO.ValorIcmsRetidoAnteriormente = isn.Descendants(ns + "vICMSMonoRet")?.FirstOrDefault()?.Value;
                                        MONOFASICO.PercentualIcmsRetidoAnteriormente = isn.Descendants(ns + "adRemICMSRet")?.FirstOrDefault()?.Value;
                                        MONOFASICO.ValorIcmsDiferido = isn.Descendants(ns + "vICMSMonoDif")?.FirstOrDefault()?.Value;
                                        MONOFASICO.PercentualIcmsDiferido = isn.Descendants(ns + "adRemICMSDif")?.FirstOrDefault()?.Value;
                                        MONOFASICO.ValorIcmsMono = isn.Descendants(ns + "vICMSMono")?.FirstOrDefault()?.Value;
                                        MONOFASICO.PercentualIcmsMono = isn.Descendants(ns + "adRemICMS")?.FirstOrDefault()?.Value;

                                        PRODUTO.Icms = ICMS;
                                    }
                                }

                                var pis = (from xmlLinq in im.Descendants(ns + "PIS") select xmlLinq);
                                if(pis != null) {
                                    // Unlike ICMS, a PIS group wins as soon as it exists, even if
                                    // empty: PISAliq, then PISQtde, PISNT, PISOutr. Fields the
                                    // chosen group lacks stay null; with PISNT only CST is
                                    // normally present.
                                    var pi = (from xmlLinq in pis.Descendants(ns + "PISAliq") select xmlLinq);

                                    if(!pi.Any())
                                        pi = pis.Descendants(ns + "PISQtde");

                                    if(!pi.Any())
                                        pi = pis.Descendants(ns + "PISNT");

                                    if(!pi.Any())
                                        pi = pis.Descendants(ns + "PISOutr");

                                    if(pi != null) {
                                        PIS.CST = pi.Descendants(ns + "CST")?.FirstOrDefault()?.Value;
                                        PIS.pPIS = pi.Descendants(ns + "pPIS")?.FirstOrDefault()?.Value;
                                        PIS.qBCProd = pi.Descendants(ns + "qBCProd")?.FirstOrDefault()?.Value;
                                        PIS.vAliqProd = pi.Descendants(ns + "vAliqProd")?.FirstOrDefault()?.Value;
                                        PIS.vBC = pi.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                                        PIS.vPIS = pi.Descendants(ns + "vPIS")?.FirstOrDefault()?.Value;

                                        PRODUTO.Pis = PIS;
                                    }
                                }

                                var cofins = (from xmlLinq in im.Descendants(ns + "COFINS") select xmlLinq);
                                if(cofins != null) {
                                    // Same first-present selection as PIS, in the order
                                    // COFINSAliq, COFINSQtde, COFINSNT, COFINSOutr.
                                    var cf = (from xmlLinq in cofins.Descendants(ns + "COFINSAliq") select xmlLinq);

                                    if(!cf.Any())
                                        cf = cofins.Descendants(ns + "COFINSQtde");

                                    if(!cf.Any())
                                        cf = cofins.Descendants(ns + "COFINSNT");

                                    if(!cf.Any())
                                        cf = cofins.Descendants(ns + "COFINSOutr");

                                    if(cf != null) {
                                        COFINS.CST = cf.Descendants(ns + "CST")?.FirstOrDefault()?.Value;
                                        COFINS.pCOFINS = cf.Descendants(ns + "pCOFINS")?.FirstOrDefault()?.Value;
                                        COFINS.qBCProd = cf.Descendants(ns + "qBCProd")?.FirstOrDefault()?.Value;
                                        COFINS.vAliqProd = cf.Descendants(ns + "vAliqProd")?.FirstOrDefault()?.Value;
                                        COFINS.vBC = cf.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                                        COFINS.vCOFINS = cf.Descendants(ns + "vCOFINS")?.FirstOrDefault()?.Value;

                                        PRODUTO.Cofins = COFINS;
                                    }
                                }

                                var ipi = (from xmlLinq in im.Descendants(ns + "IPI") select xmlLinq);
                                if(ipi != null) {
                                    var ip = (from xmlLinq in ipi.Descendants(ns + "IPITrib") select xmlLinq);
                                    // TipoIPI is set true only when an IPITrib group exists; for
                                    // IPINT or no IPI at all it keeps whatever nIpi starts with.
                                    if(ip.Any()) {
                                        IPI.TipoIPI = true;
                                    }
                                        

                                    // Falls back to IPINT only when IPITrib is absent; with
                                    // neither group the reads below all yield null.
                                    if(!ip.Any())
                                        ip = ipi.Descendants(ns + "IPINT");

                                    if(ip != null) {
                                        IPI.CST = ip.Descendants(ns + "CST")?.FirstOrDefault()?.Value;
                                        IPI.pIPI = ip.Descendants(ns + "pIPI")?.FirstOrDefault()?.Value;
                                        IPI.qUnid = ip.Descendants(ns + "qUnid")?.FirstOrDefault()?.Value;
                                        IPI.vBC = ip.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                                        IPI.vIPI = ip.Descendants(ns + "vIPI")?.FirstOrDefault()?.Value;
                                        IPI.vUnid = ip.Descendants(ns + "vUnid")?.FirstOrDefault()?.Value;

                                        PRODUTO.Ipi = IPI;
                                    }
                                }

                                var ii = (from xmlLinq in im.Descendants(ns + "II") select xmlLinq);
                                if(ii != null) {
                                    // Import tax values are read whenever present; with no II
                                    // group they remain null on the attached object.
                                    II.vBC = ii.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                                    II.vDespAdu = ii.Descendants(ns + "vDespAdu")?.FirstOrDefault()?.Value;
                                    II.vII = ii.Descendants(ns + "vII")?.FirstOrDefault()?.Value;
                                    II.vIOF = ii.Descendants(ns + "vIOF")?.FirstOrDefault()?.Value;

                                    PRODUTO.II = II;
                                }

                                // Service tax values follow the same rule as II: null when the
                                // group is absent, but the object is still attached.
                                var issqn = (from xmlLinq in im.Descendants(ns + "ISSQN") select xmlLinq);
                                if(issqn != null) {
                                    ISSQN.cListServ = issqn.Descendants(ns + "cListServ")?.FirstOrDefault()?.Value;
                                    ISSQN.cMunFG = issqn.Descendants(ns + "cMunFG")?.FirstOrDefault()?.Value;
                                    ISSQN.cSitTrib = issqn.Descendants(ns + "cSitTrib")?.FirstOrDefault()?.Value;
                                    ISSQN.vAliq = issqn.Descendants(ns + "vAliq")?.FirstOrDefault()?.Value;
                                    ISSQN.vBC = issqn.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                                    ISSQN.vISSQN = issqn.Descendants(ns + "vISSQN")?.FirstOrDefault()?.Value;

                                    PRODUTO.Issqn = ISSQN;
                                }

                                // impostoDevol sits beside imposto under det, so it is searched
                                // from the item, not from im. The returned IPI value goes onto the
                                // same IPI object filled above.
                                var impostoDevol = p[i].Descendants(ns + "impostoDevol");
                                if(impostoDevol != null) {
                                    var ipiDevol = impostoDevol.Descendants(ns + "IPI");
                                    if(ipiDevol != null) {
                                        PRODUTO.Ipi.vIPIDevol = ipiDevol.Descendants(ns + "vIPIDevol")?.FirstOrDefault()?.Value;
                                    }
                                }

                                // Weapons are searched under the whole item. A new list is built
                                // for each item, so weapons never carry over from a previous one.
                                var armas = p[i].Descendants(ns + "arma");
                                if (armas != null) {
                                    Armas = new List<nArma>();
                                    for (int a = 0; a < armas.Count(); a++) {
                                        Arma = new nArma {
                                            tpArma = armas.ElementAt(a).Descendants(ns + "tpArma")?.FirstOrDefault()?.Value,
                                            nSerie = armas.ElementAt(a).Descendants(ns + "nSerie")?.FirstOrDefault()?.Value,
                                            nCano = armas.ElementAt(a).Descendants(ns + "nCano")?.FirstOrDefault()?.Value,
                                            descr = armas.ElementAt(a).Descendants(ns + "descr")?.FirstOrDefault()?.Value,
                                        };

                                        Armas.Add(Arma);
                                    }
                                    // ArmaLista is set only when at least one weapon was found;
                                    // otherwise it keeps its initial value.
                                    if (Armas != null && Armas.Count > 0)
                                        PRODUTO.ArmaLista = Armas;
                                    
                                    // After each item the shared list is set to null, so after
                                    // LerXml the Armas property is null whenever any item with
                                    // prod was processed.
                                    Armas = null;
                                }

                                // Fuel data from comb is merged into the same single-phase object
                                // that already holds the ICMS values read above.
                                var comb = p[i].Descendants(ns + "comb");
                                if(comb != null) {
                                    MONOFASICO.CodigoProdutoANP = comb.Descendants(ns + "cProdANP")?.FirstOrDefault()?.Value;
                                    MONOFASICO.DescricaoMaterialANP = comb.Descendants(ns + "descANP")?.FirstOrDefault()?.Value;
                                    MONOFASICO.PercentualBioCombustivel = comb.Descendants(ns + "pBio")?.FirstOrDefault()?.Value;
                                    MONOFASICO.DescricaoUFOrigem = comb.Descendants(ns + "UFCons")?.FirstOrDefault()?.Value;

                                    PRODUTO.Monofasico = MONOFASICO;
                                }

                                // Added only when prod exists, since this call sits inside that
                                // branch; the item's position in Produtos may therefore differ
                                // from its nItem.
                                Produtos.Add(PRODUTO);
                            }
                        }
                    }
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Writes into the Total object held by the header that GetNFe filled; only the first total
        /// and its first ICMSTot are read.
        /// </summary>
        private void GetTotal() {
            try {
                var t = (from xmlLinq in ArquivoXml.Descendants(ns + "total") select xmlLinq).FirstOrDefault();
                if (t != null) {
                    var i = (from xmlLinq in t.Descendants(ns + "ICMSTot") select xmlLinq).FirstOrDefault();
                    if(i != null) {
                        NFe.Total.vBC = i.Descendants(ns + "vBC")?.FirstOrDefault()?.Value;
                        NFe.Total.vICMS = i.Descendants(ns + "vICMS")?.FirstOrDefault()?.Value;
                        NFe.Total.vBCST = i.Descendants(ns + "vBCST")?.FirstOrDefault()?.Value;
                        NFe.Total.vICMSDeson = i.Descendants(ns + "vICMSDeson")?.FirstOrDefault()?.Value;
                        NFe.Total.vFCP = i.Descendants(ns + "vFCP")?.FirstOrDefault()?.Value;
                        NFe.Total.vFCPSTRet = i.Descendants(ns + "vFCPSTRet")?.FirstOrDefault()?.Value;
                        NFe.Total.vII = i.Descendants(ns + "vII")?.FirstOrDefault()?.Value;
                        NFe.Total.vIPI = i.Descendants(ns + "vIPI")?.FirstOrDefault()?.Value;
                        NFe.Total.vIPIDevol = i.Descendants(ns + "vIPIDevol")?.FirstOrDefault()?.Value;
                        NFe.Total.vPIS = i.Descendants(ns + "vPIS")?.FirstOrDefault()?.Value;
                        NFe.Total.vCOFINS = i.Descendants(ns + "vCOFINS")?.FirstOrDefault()?.Value;
                        // The note's grand total comes from vNF and is stored as vTotal.
                        NFe.Total.vTotal = i.Descendants(ns + "vNF")?.FirstOrDefault()?.Value;
                        NFe.Total.vProd = i.Descendants(ns + "vProd")?.FirstOrDefault()?.Value;
                        NFe.Total.vSeg = i.Descendants(ns + "vSeg")?.FirstOrDefault()?.Value;
                        NFe.Total.vFrete = i.Descendants(ns + "vFrete")?.FirstOrDefault()?.Value;
                        NFe.Total.vOutro = i.Descendants(ns + "vOutro")?.FirstOrDefault()?.Value;
                        NFe.Total.vDesc = i.Descendants(ns + "vDesc")?.FirstOrDefault()?.Value;
                        NFe.Total.vFCPST = i.Descendants(ns + "vFCPST")?.FirstOrDefault()?.Value;
                        NFe.Total.vST = i.Descendants(ns + "vST")?.FirstOrDefault()?.Value;
                    }

                    // Service totals are read from ISSQNtot, and only vServ is kept.
                    var ii = (from xmlLinq in t.Descendants(ns + "ISSQNtot") select xmlLinq).FirstOrDefault();
                    if (ii != null) {
                        NFe.Total.vServ = ii.Descendants(ns + "vServ")?.FirstOrDefault()?.Value;
                    }
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Only the first infAdic is read. Element takes direct children only, so infCpl and
        /// infAdFisco must sit immediately under infAdic; either missing becomes null.
        /// </summary>
        private void GetInformacaoAdicional() {
            try {
                var a = (from xmlLinq in ArquivoXml.Descendants(ns + "infAdic") select xmlLinq).FirstOrDefault();
                if(a != null) {
                    NFe.infCpl = a.Element(ns + "infCpl")?.Value;
                    NFe.infAdFisco = a.Element(ns + "infAdFisco")?.Value;
                }
            } catch(Exception ex) {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
