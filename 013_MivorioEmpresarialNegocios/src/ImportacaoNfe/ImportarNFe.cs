/*
 * Turns one invoice XML document in the NF-e layout into string-valued entity objects. LerXml
 * resets every public result, then runs a fixed sequence of private readers; each finds a group by
 * local name in the root's namespace and copies its child texts as raw strings. The readers share
 * the stored document, the namespace and the natOp text, and later readers depend on earlier ones,
 * since the access key and operation nature captured by GetNFe are copied into every duplicate and
 * product. A document whose nNF cannot be found ends early with NFe set to null. An exception
 * reaching a reader's outer catch is rethrown as an Excessao naming that reader, so one failing
 * group aborts the whole import.
 */
using Mivorio.Empresarial.Entities.ImportacaoNfe;
using Mivorio.Empresarial.Entities.ImportacaoNfe.Produtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.ImportacaoNfe
{
    /// <summary>
    /// Keeps the document, its namespace and all results in instance members, so one instance
    /// parses one document at a time and each LerXml call overwrites what the previous call
    /// produced.
    /// </summary>
    public class ImportarNFe
    {
        /// <summary>
        /// Document being read; LerXml assigns it before calling any reader, and every Get method
        /// queries it, so the readers only make sense after that assignment.
        /// </summary>
        private XDocument ArquivoXml;
        /// <summary>
        /// Namespace of the root element; every lookup prefixes its local name with it, so child
        /// elements in a different namespace from the root are never found and their fields stay
        /// null.
        /// </summary>
        private XNamespace ns;
        /// <summary>
        /// Carries the ide/natOp text from GetNFe to GetProdutos, which stamps it on every product;
        /// it is null when ide has no natOp.
        /// </summary>
        private string natureza;
        /// <summary>
        /// Set to null by LerXml when nNF is missing; in that case ProtNFe has already been filled,
        /// while Emitente and the other results are only the blank instances LerXml created.
        /// </summary>
        public nNFe NFe { get; set; }
        public nProtNFe ProtNFe { get; set; }
        public nEmitente Emitente { get; set; }
        public nDestinatario Destinatario { get; set; }
        public nTransportador Transportador { get; set; }
        public nVeicTransp Veiculo { get; set; }
        public nVolTransp Volume { get; set; }
        /// <summary>
        /// Scratch slot GetProdutos overwrites for each arma it reads; LerXml does not reset it, so
        /// afterwards it holds the last arma read, possibly from an earlier document, not a
        /// per-invoice value.
        /// </summary>
        public nArma Arma { get; set; }
        public List<nDuplicata> Duplicatas { get; set; }
        public List<nProdutos> Produtos { get; set; }
        /// <summary>
        /// Initialized here and again by LerXml, but GetProdutos replaces it for each product and
        /// sets it to null afterwards, so after a document with at least one det containing prod it
        /// is null; the per-item lists live on each product's ArmaLista.
        /// </summary>
        public List<nArma> Armas { get; set; } = new List<nArma>();

        /// <summary>
        /// Order matters: GetNFe runs first because it fills NFe.nChave and natureza, which
        /// GetDuplicatas and GetProdutos copy, and every reader writes into the objects created
        /// just below. The document must have a root element, since its namespace is read outside
        /// any try block.
        /// </summary>
        public void LerXml(XDocument arquivoXml)
        {
            ArquivoXml = arquivoXml;

            ns = ArquivoXml.Root.Name.Namespace;

            // Fresh instances on every call, so no value from a previously read document survives;
            // several readers replace some of these again with their own new instances.
            NFe = new nNFe();
            ProtNFe = new nProtNFe();
            Emitente = new nEmitente();
            Destinatario = new nDestinatario();
            Transportador = new nTransportador();
            Veiculo = new nVeicTransp();
            Volume = new nVolTransp();

            // Both lists start empty and are only appended to, so a document with no dup or det
            // elements leaves them empty rather than null.
            Duplicatas = new List<nDuplicata>();
            Produtos = new List<nProdutos>();
            Armas = new List<nArma>();

            GetNFe();

            // Runs before the nNF check, so protocol data is kept even when the import stops right
            // after.
            GetProtNFe();

            // GetNFe assigns nNF only from the first ide's nNF, and that lookup yields null when
            // the element is absent. A null here ends the import with NFe null and skips every
            // reader below, which all write through NFe.
            if (NFe.nNF == null)
            {
                NFe = null;

                return;
            }

            // These readers each attach their entity to NFe only when the matching XML group
            // exists; otherwise the blank instance from above stays on the property and NFe's
            // reference is left as it was.
            GetEmitente();

            GetDestinatario();

            GetTransportador();

            GetDuplicatas();

            GetProdutos();

            // GetTotal writes into NFe.Total without creating it, so it relies on nNFe providing
            // that object.
            GetTotal();

            GetInformacaoAdicional();
        }

        /// <summary>
        /// Fills the header of NFe from the first infNFe and ide elements and records natOp for
        /// later products; issue date and time are normalized when they parse, and the whole
        /// document is kept on NFe.
        /// </summary>
        private void GetNFe()
        {
            try
            {
                // Only the first infNFe in document order is used; any later ones are ignored.
                XElement infNFe = ArquivoXml.Descendants(ns + "infNFe").Select(xmlLinq => xmlLinq).FirstOrDefault();

                if (infNFe != null)
                    NFe.nChave = infNFe.Attribute("Id")?.Value.Substring(infNFe.Attribute("Id").Value.Length - 44);

                XElement ide = ArquivoXml.Descendants(ns + "ide").Select(xmlLinq => xmlLinq).FirstOrDefault();

                if (ide != null)
                {
                    // Descendants searches the whole ide subtree, so for each name the first
                    // matching element at any depth wins, and a missing element yields null.
                    NFe.cNF = ide.Descendants(ns + "cNF").FirstOrDefault()?.Value;
                    NFe.Serie = ide.Descendants(ns + "serie").FirstOrDefault()?.Value;
                    NFe.nNF = ide.Descendants(ns + "nNF").FirstOrDefault()?.Value;
                    NFe.IndPag = ide.Descendants(ns + "indPag").FirstOrDefault()?.Value;
                    NFe.dEmi = ide.Descendants(ns + "dEmi").FirstOrDefault()?.Value;
                    NFe.FinNFe = ide.Descendants(ns + "finNFe").FirstOrDefault()?.Value;
                    natureza = ide.Descendants(ns + "natOp").FirstOrDefault()?.Value;

                    // An empty or whitespace dEmi falls back to dhEmi, so either element can
                    // supply the issue date.
                    if (string.IsNullOrWhiteSpace(NFe.dEmi))
                        NFe.dEmi = ide.Descendants(ns + "dhEmi").FirstOrDefault()?.Value;

                    // TryParse uses the current culture; on success dEmi becomes day-month-year
                    // joined by dashes, on failure the raw text is kept, so dEmi may hold either
                    // form afterwards.
                    if (DateTime.TryParse(NFe.dEmi, out var dateTime))
                        NFe.dEmi = dateTime.ToString("dd-MM-yyyy");

                    // The time is always taken from dhEmi, never from dEmi, so hEmi stays
                    // unassigned when only dEmi exists or dhEmi does not parse. TryParse adjusts a
                    // dhEmi carrying a UTC offset to the machine's local time, so hEmi, and a dEmi
                    // derived from dhEmi, follow that zone.
                    if (DateTime.TryParse(ide.Descendants(ns + "dhEmi").FirstOrDefault()?.Value, out var result))
                        NFe.hEmi = result.ToString("HH:mm:ss");

                    NFe.TpNF = ide.Descendants(ns + "tpNF").FirstOrDefault()?.Value;
                    // Every header read here starts with this fixed marker text, whatever the XML
                    // contains.
                    NFe.xImportado = "NÃO";
                    // NFe keeps a reference to the XDocument passed to LerXml.
                    NFe.XmlNFe = ArquivoXml;
                }
            }
            catch (Exception e)
            {
                // Rethrows with the original message, a line break, a label and this method's
                // name, keeping the original exception as inner; the same pattern closes each
                // reader, so the message tells which group failed.
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Fills ProtNFe from the first infProt element; the element is looked up twice and both
        /// lookups return the same first match.
        /// </summary>
        private void GetProtNFe()
        {
            try
            {
                XElement infProt = ArquivoXml.Descendants(ns + "infProt").Select(xml_linq => xml_linq).FirstOrDefault();

                // The key is stored on ProtNFe itself and again in Informacoes below, both from
                // the first chNFe under infProt.
                if (infProt != null)
                    ProtNFe.nChave = infProt.Descendants(ns + "chNFe").FirstOrDefault()?.Value;

                XElement infProtocolo = ArquivoXml.Descendants(ns + "infProt").Select(xml_linq => xml_linq).FirstOrDefault();

                if (infProtocolo != null)
                {
                    // These seven lookups read Value straight from FirstOrDefault, so once infProt
                    // exists each of these children must be present; a missing one raises an
                    // exception that becomes an Excessao and aborts LerXml before the nNF check.
                    // Informacoes must already exist on the nProtNFe instance.
                    ProtNFe.Informacoes.tpAmb = infProtocolo.Descendants(ns + "tpAmb").FirstOrDefault().Value;
                    ProtNFe.Informacoes.verAplic = infProtocolo.Descendants(ns + "verAplic").FirstOrDefault().Value;
                    ProtNFe.Informacoes.chNFe = infProtocolo.Descendants(ns + "chNFe").FirstOrDefault().Value;
                    ProtNFe.Informacoes.dhRecbto = infProtocolo.Descendants(ns + "dhRecbto").FirstOrDefault().Value;
                    ProtNFe.Informacoes.nProt = infProtocolo.Descendants(ns + "nProt").FirstOrDefault().Value;
                    ProtNFe.Informacoes.cStat = infProtocolo.Descendants(ns + "cStat").FirstOrDefault().Value;
                    ProtNFe.Informacoes.xMotivo = infProtocolo.Descendants(ns + "xMotivo").FirstOrDefault().Value;
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Builds a new issuer entity from the first emit element, copies its name onto NFe and
        /// attaches it; when emit is absent the blank Emitente from LerXml remains and NFe.Emitente
        /// is not assigned.
        /// </summary>
        private void GetEmitente()
        {
            try
            {
                XElement emit = ArquivoXml.Descendants(ns + "emit").Select(xmlLinq => xmlLinq).FirstOrDefault();

                if (emit != null)
                {
                    Emitente = new nEmitente();

                    // CNPJ and CPF are both looked up, and whichever is absent stays null;
                    // Descendants means nested elements with these names anywhere under emit also
                    // count.
                    Emitente.CNPJ = emit.Descendants(ns + "CNPJ").FirstOrDefault()?.Value;
                    Emitente.CPF = emit.Descendants(ns + "CPF").FirstOrDefault()?.Value;
                    Emitente.xNome = emit.Descendants(ns + "xNome").FirstOrDefault()?.Value;
                    Emitente.xFant = emit.Descendants(ns + "xFant").FirstOrDefault()?.Value;
                    Emitente.IE = emit.Descendants(ns + "IE").FirstOrDefault()?.Value;
                    Emitente.IM = emit.Descendants(ns + "IM").FirstOrDefault()?.Value;
                    Emitente.CNAE = emit.Descendants(ns + "CNAE").FirstOrDefault()?.Value;
                    Emitente.CRT = emit.Descendants(ns + "CRT").FirstOrDefault()?.Value;
                    // Set from the same string as Emitente.xNome, so the header name is null when
                    // emit has no xNome.
                    NFe.xNomeEmitente = Emitente.xNome;

                    XElement enderEmit = emit.Descendants(ns + "enderEmit").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    // Address fields are optional; without enderEmit they stay null while the
                    // identification fields above are kept.
                    if (enderEmit != null)
                    {
                        Emitente.xLgr = enderEmit.Descendants(ns + "xLgr").FirstOrDefault()?.Value;
                        Emitente.nro = enderEmit.Descendants(ns + "nro").FirstOrDefault()?.Value;
                        Emitente.xCpl = enderEmit.Descendants(ns + "xCpl").FirstOrDefault()?.Value;
                        Emitente.xBairro = enderEmit.Descendants(ns + "xBairro").FirstOrDefault()?.Value;
                        Emitente.cMun = enderEmit.Descendants(ns + "cMun").FirstOrDefault()?.Value;
                        Emitente.xMun = enderEmit.Descendants(ns + "xMun").FirstOrDefault()?.Value;
                        Emitente.UF = enderEmit.Descendants(ns + "UF").FirstOrDefault()?.Value;
                        Emitente.CEP = enderEmit.Descendants(ns + "CEP").FirstOrDefault()?.Value;
                        Emitente.cPais = enderEmit.Descendants(ns + "cPais").FirstOrDefault()?.Value;
                        Emitente.xPais = enderEmit.Descendants(ns + "xPais").FirstOrDefault()?.Value;
                        Emitente.Fone = enderEmit.Descendants(ns + "fone").FirstOrDefault()?.Value;
                    }

                    // Attached only inside the emit branch, after the address has been read.
                    NFe.Emitente = Emitente;
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Same shape as GetEmitente for the first dest element: a new recipient is built, its name
        /// and state copied onto NFe, and the entity attached only when dest exists.
        /// </summary>
        private void GetDestinatario()
        {
            try
            {
                XElement dest = ArquivoXml.Descendants(ns + "dest").Select(xmlLinq => xmlLinq).FirstOrDefault();

                if (dest != null)
                {
                    Destinatario = new nDestinatario();

                    Destinatario.CNPJ = dest.Descendants(ns + "CNPJ").FirstOrDefault()?.Value;
                    Destinatario.CPF = dest.Descendants(ns + "CPF").FirstOrDefault()?.Value;
                    Destinatario.xNome = dest.Descendants(ns + "xNome").FirstOrDefault()?.Value;
                    Destinatario.xFant = dest.Descendants(ns + "xFant").FirstOrDefault()?.Value;
                    Destinatario.indIEDest = dest.Descendants(ns + "indIEDest").FirstOrDefault()?.Value;
                    // When indIEDest is exactly "2" the literal ISENTO replaces any IE element;
                    // any other value, including null, takes the IE text, which is null when
                    // absent.
                    Destinatario.IE = Destinatario.indIEDest == "2" ? "ISENTO" : dest.Descendants(ns + "IE").FirstOrDefault()?.Value;
                    NFe.xNomeDestinatario = Destinatario.xNome;

                    XElement enderDest = dest.Descendants(ns + "enderDest").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    if (enderDest != null)
                    {
                        Destinatario.xLgr = enderDest.Descendants(ns + "xLgr").FirstOrDefault()?.Value;
                        Destinatario.nro = enderDest.Descendants(ns + "nro").FirstOrDefault()?.Value;
                        Destinatario.xCpl = enderDest.Descendants(ns + "xCpl").FirstOrDefault()?.Value;
                        Destinatario.xBairro = enderDest.Descendants(ns + "xBairro").FirstOrDefault()?.Value;
                        Destinatario.cMun = enderDest.Descendants(ns + "cMun").FirstOrDefault()?.Value;
                        Destinatario.xMun = enderDest.Descendants(ns + "xMun").FirstOrDefault()?.Value;
                        Destinatario.UF = enderDest.Descendants(ns + "UF").FirstOrDefault()?.Value;
                        Destinatario.CEP = enderDest.Descendants(ns + "CEP").FirstOrDefault()?.Value;
                        Destinatario.cPais = enderDest.Descendants(ns + "cPais").FirstOrDefault()?.Value;
                        Destinatario.xPais = enderDest.Descendants(ns + "xPais").FirstOrDefault()?.Value;
                        Destinatario.Fone = enderDest.Descendants(ns + "fone").FirstOrDefault()?.Value;
                        // xUFDestinatario is set only inside this branch, so a recipient without
                        // enderDest leaves it unassigned on NFe.
                        NFe.xUFDestinatario = Destinatario.UF;
                    }

                    NFe.Destinatario = Destinatario;
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Builds the carrier with its first volume and, when transporta exists, its vehicle from
        /// the first transp element, attaches it to NFe and records modFrete on the header.
        /// </summary>
        private void GetTransportador()
        {
            try
            {
                XElement transp = ArquivoXml.Descendants(ns + "transp").Select(xmlLinq => xmlLinq).FirstOrDefault();

                // modFrete is taken from the first match anywhere under transp and stored on NFe,
                // not on Transportador.
                NFe.ModFrete = transp.Descendants(ns + "modFrete").FirstOrDefault()?.Value;

                if (transp != null)
                {
                    Transportador = new nTransportador();

                    XElement vol = transp.Descendants(ns + "vol").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    // A volume is created and attached even when no vol exists, so VolTransp is
                    // set on every carrier built here; only the first vol is read and any further
                    // volumes are ignored.
                    Volume = new nVolTransp();
                    Transportador.VolTransp = Volume;

                    if (vol != null)
                    {
                        Volume.QtdeVol = vol.Descendants(ns + "qVol").FirstOrDefault()?.Value;
                        Volume.PesoLiquido = vol.Descendants(ns + "pesoL").FirstOrDefault()?.Value;
                        Volume.PesoBruto = vol.Descendants(ns + "pesoB").FirstOrDefault()?.Value;
                        Volume.Especie = vol.Descendants(ns + "esp").FirstOrDefault()?.Value;
                        Volume.Marca = vol.Descendants(ns + "marca").FirstOrDefault()?.Value;
                        Transportador.VolTransp = Volume;
                    }

                    XElement XElTransporta = transp.Descendants(ns + "transporta").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    // Identity and vehicle are read only when transporta exists; without it the
                    // carrier keeps just the volume, and Veiculo keeps the blank instance from
                    // LerXml.
                    if (XElTransporta != null)
                    {
                        Transportador.CNPJ = XElTransporta.Descendants(ns + "CNPJ").FirstOrDefault()?.Value;
                        // CPF is searched under the whole transp element, while the other identity
                        // fields are searched under transporta.
                        Transportador.CPF = transp.Descendants(ns + "CPF").FirstOrDefault()?.Value;
                        Transportador.xNome = XElTransporta.Descendants(ns + "xNome").FirstOrDefault()?.Value;
                        Transportador.IE = XElTransporta.Descendants(ns + "IE").FirstOrDefault()?.Value;
                        Transportador.xEnder = XElTransporta.Descendants(ns + "xEnder").FirstOrDefault()?.Value;
                        Transportador.xBairro = XElTransporta.Descendants(ns + "xBairro").FirstOrDefault()?.Value;
                        Transportador.xMun = XElTransporta.Descendants(ns + "xMun").FirstOrDefault()?.Value;
                        Transportador.xCpl = XElTransporta.Descendants(ns + "xCpl").FirstOrDefault()?.Value;
                        Transportador.xLgr = XElTransporta.Descendants(ns + "xLgr").FirstOrDefault()?.Value;
                        Transportador.UF = XElTransporta.Descendants(ns + "UF").FirstOrDefault()?.Value;

                        // veicTransp is searched under transp as a whole; a new vehicle is
                        // attached even when none is found, and only the first veicTransp supplies
                        // plate and UF.
                        XElement veicTransp = transp.Descendants(ns + "veicTransp").Select(xmlLinq => xmlLinq).FirstOrDefault();

                        Veiculo = new nVeicTransp();
                        Transportador.VeicTransp = Veiculo;

                        if (veicTransp != null)
                        {
                            Veiculo.Placa = veicTransp.Descendants(ns + "placa").FirstOrDefault()?.Value;
                            Veiculo.UF = veicTransp.Descendants(ns + "UF").FirstOrDefault()?.Value;
                            Transportador.VeicTransp = Veiculo;
                        }
                    }

                    NFe.Transportador = Transportador;
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Appends one nDuplicata per dup element anywhere in the document, in document order and
        /// with no de-duplication, each tagged with the key captured by GetNFe; Element reads only
        /// direct children of dup, so missing children give null fields.
        /// </summary>
        private void GetDuplicatas()
        {
            try
            {
                foreach (XElement dup in ArquivoXml.Descendants(ns + "dup"))
                {
                    nDuplicata item = new nDuplicata
                    {
                        nChave = NFe.nChave,
                        nDup = dup.Element(ns + "nDup")?.Value,
                        dVenc = dup.Element(ns + "dVenc")?.Value,
                        vDup = dup.Element(ns + "vDup")?.Value
                    };
                    Duplicatas.Add(item);
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Converts each det element into an nProdutos appended to Produtos in document order,
        /// skipping any det without a prod element. Each product receives its own tax, lot,
        /// medicine and monofasico objects, then the first matching group of each tax is copied in.
        /// It relies on NFe.nChave and natureza set earlier by GetNFe.
        /// </summary>
        private void GetProdutos()
        {
            try
            {
                // ToList materializes the det elements so they can be indexed; the list is never
                // null, and an empty one makes the loop run zero times.
                List<XElement> det = ArquivoXml.Descendants(ns + "det").ToList();

                if (det != null)
                {
                    for (int i = 0; i < det.Count(); i++)
                    {
                        // New objects per item, attached before any reading, so each product added
                        // to Produtos exposes all nine sub-objects even when the XML lacks those
                        // groups; their fields then keep whatever the constructors set.
                        nProdutos produto = new nProdutos();
                        nIcms Icms = new nIcms();
                        nPis Pis = new nPis();
                        nCofins Cofins = new nCofins();
                        nIpi IPI = new nIpi();
                        nII II = new nII();
                        nIssqn Issqn = new nIssqn();
                        nRastro rastro = new nRastro();
                        nMed medicamento = new nMed();
                        nMonofasico monofasico = new nMonofasico();

                        produto.Icms = Icms;
                        produto.Pis = Pis;
                        produto.Cofins = Cofins;
                        produto.Ipi = IPI;
                        produto.II = II;
                        produto.Issqn = Issqn;
                        produto.Rastro = rastro;
                        produto.Med = medicamento;
                        produto.Monofasico = monofasico;

                        // nItem comes from the det attribute, is null when absent and is not
                        // checked for uniqueness.
                        produto.nItem = det.ElementAt(i).Attribute("nItem")?.Value;
                        produto.nChave = NFe.nChave;

                        // infAdProd is read for every det but only survives when prod exists,
                        // because the product is added inside that branch.
                        produto.infAdProd = det.ElementAt(i).Descendants(ns + "infAdProd").FirstOrDefault()?.Value;

                        XElement prod = det.ElementAt(i).Descendants(ns + "prod").FirstOrDefault();

                        if (prod != null)
                        {
                            produto.cProd = prod.Descendants(ns + "cProd").FirstOrDefault()?.Value;
                            produto.cEAN = prod.Descendants(ns + "cEAN").FirstOrDefault()?.Value;
                            produto.xProd = prod.Descendants(ns + "xProd").FirstOrDefault()?.Value;
                            produto.NCM = prod.Descendants(ns + "NCM").FirstOrDefault()?.Value;
                            produto.CFOP = prod.Descendants(ns + "CFOP").FirstOrDefault()?.Value;
                            produto.uCom = prod.Descendants(ns + "uCom").FirstOrDefault()?.Value;
                            produto.qCom = prod.Descendants(ns + "qCom").FirstOrDefault()?.Value;
                            produto.vUnCom = prod.Descendants(ns + "vUnCom").FirstOrDefault()?.Value;
                            produto.vProd = prod.Descendants(ns + "vProd").FirstOrDefault()?.Value;
                            produto.cEANTrib = prod.Descendants(ns + "cEANTrib").FirstOrDefault()?.Value;
                            produto.uTrib = prod.Descendants(ns + "uTrib").FirstOrDefault()?.Value;
                            produto.qTrib = prod.Descendants(ns + "qTrib").FirstOrDefault()?.Value;
                            produto.vUnTrib = prod.Descendants(ns + "vUnTrib").FirstOrDefault()?.Value;
                            produto.indTot = prod.Descendants(ns + "indTot").FirstOrDefault()?.Value;
                            produto.vDesc = prod.Descendants(ns + "vDesc").FirstOrDefault()?.Value;
                            // Every product receives the same natOp text that GetNFe read from
                            // ide.
                            produto.natOp = natureza;

                            try
                            {
                                produto.nFCI = prod.Descendants(ns + "nFCI").FirstOrDefault()?.Value;
                            }
                            catch (Exception)
                            {

                            }

                            XElement XElrastro = prod.Descendants(ns + "rastro").FirstOrDefault();

                            // Only the first rastro is read. dFab and dVal go through
                            // DateTime.Parse, and a missing element becomes an empty string that
                            // Parse rejects, so a rastro needs both dates in a parseable form or
                            // the whole import fails; parsed dates are rewritten as
                            // year-month-day.
                            if (XElrastro != null)
                            {
                                produto.Rastro.nLote = XElrastro.Descendants(ns + "nLote").FirstOrDefault()?.Value;
                                produto.Rastro.qLote = XElrastro.Descendants(ns + "qLote").FirstOrDefault()?.Value;
                                produto.Rastro.dFab = DateTime.Parse(XElrastro.Descendants(ns + "dFab").FirstOrDefault()?.Value ?? "").ToString("yyyy-MM-dd");
                                produto.Rastro.dVal = DateTime.Parse(XElrastro.Descendants(ns + "dVal").FirstOrDefault()?.Value ?? "").ToString("yyyy-MM-dd");
                            }

                            XElement XElmed = prod.Descendants(ns + "med").FirstOrDefault();

                            // Medicine data comes from the first med element; without it Med keeps
                            // its blank fields.
                            if (XElmed != null)
                            {
                                produto.Med.cProdANVISA = XElmed.Descendants(ns + "cProdANVISA").FirstOrDefault()?.Value;
                                produto.Med.vPMC = XElmed.Descendants(ns + "vPMC").FirstOrDefault()?.Value;
                            }

                            // An absent imposto gives an empty sequence rather than null, so every
                            // lookup below then finds nothing and the fields take null or the
                            // defaults set there.
                            var imposto = det[i].Descendants(ns + "imposto").Select(xmlLinq => xmlLinq);

                            if (imposto != null)
                            {
                                var ICMS = imposto.Descendants(ns + "ICMS").Select(xmlLinq => xmlLinq);

                                if (ICMS != null)
                                {
                                    // The ICMS group is chosen by trying these names in a fixed
                                    // order and keeping the first whose matches have at least one
                                    // child element. For an item whose ICMS holds only ICMS60, the
                                    // eleven earlier names give empty sequences with zero children
                                    // and ICMS60 is taken. When none match, XEL_ICMS ends as the
                                    // ICMSST lookup.
                                    var XEL_ICMS = ICMS.Descendants(ns + "ICMS00").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS02").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS10").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS15").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS20").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS30").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS40").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS41").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS50").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS51").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS53").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS60").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS61").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS70").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMS90").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN101").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN102").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN201").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN202").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN500").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSSN900").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSPart").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS.Elements().Count() <= 0)
                                        XEL_ICMS = ICMS.Descendants(ns + "ICMSST").Select(xmlLinq => xmlLinq);

                                    if (XEL_ICMS != null)
                                    {
                                        // orig stays null when the det's ICMS block matches none
                                        // of the listed groups.
                                        Icms.orig = XEL_ICMS.Descendants(ns + "orig").FirstOrDefault()?.Value;
                                        Icms.CST = XEL_ICMS.Descendants(ns + "CST").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "CST").FirstOrDefault().Value : null;
                                        Icms.modBC = XEL_ICMS.Descendants(ns + "modBC").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "modBC").FirstOrDefault().Value : null;
                                        // vBC, pICMS and vICMS default to the text 0.00 when
                                        // absent, while CST, modBC and CSOSN default to null, so a
                                        // group carrying CSOSN but no CST yields a null CST and
                                        // zero-valued base, rate and amount.
                                        Icms.vBC = XEL_ICMS.Descendants(ns + "vBC").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "vBC").FirstOrDefault().Value : "0.00";
                                        Icms.pICMS = XEL_ICMS.Descendants(ns + "pICMS").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "pICMS").FirstOrDefault().Value : "0.00";
                                        Icms.vICMS = XEL_ICMS.Descendants(ns + "vICMS").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "vICMS").FirstOrDefault().Value : "0.00";
                                        Icms.modBCST = XEL_ICMS.Descendants(ns + "modBCST")?.FirstOrDefault()?.Value;
                                        Icms.pMVAST = XEL_ICMS.Descendants(ns + "pMVAST")?.FirstOrDefault()?.Value;
                                        Icms.pRedBCST = XEL_ICMS.Descendants(ns + "pRedBCST")?.FirstOrDefault()?.Value;
                                        Icms.vBCST = XEL_ICMS.Descendants(ns + "vBCST")?.FirstOrDefault()?.Value;
                                        Icms.vICMSST = XEL_ICMS.Descendants(ns + "vICMSST")?.FirstOrDefault()?.Value;
                                        Icms.pRedBC = XEL_ICMS.Descendants(ns + "pRedBC")?.FirstOrDefault()?.Value;
                                        Icms.vBCSTRet = XEL_ICMS.Descendants(ns + "vBCSTRet")?.FirstOrDefault()?.Value;
                                        Icms.vICMSSTRet = XEL_ICMS.Descendants(ns + "vICMSSTRet")?.FirstOrDefault()?.Value;
                                        Icms.vICMSSubstituto = XEL_ICMS.Descendants(ns + "vICMSSubstituto")?.FirstOrDefault()?.Value;
                                        Icms.pICMSST = XEL_ICMS.Descendants(ns + "pICMSST")?.FirstOrDefault()?.Value;
                                        Icms.pCredSN = XEL_ICMS.Descendants(ns + "pCredSN")?.FirstOrDefault()?.Value;
                                        // vCredSN is read from the vCredICMSSN element.
                                        Icms.vCredSN = XEL_ICMS.Descendants(ns + "vCredICMSSN")?.FirstOrDefault()?.Value;
                                        Icms.vFCP = XEL_ICMS.Descendants(ns + "vFCP")?.FirstOrDefault()?.Value;
                                        Icms.pFCP = XEL_ICMS.Descendants(ns + "pFCP")?.FirstOrDefault()?.Value;
                                        Icms.vFCPST = XEL_ICMS.Descendants(ns + "vFCPST")?.FirstOrDefault()?.Value;
                                        Icms.pFCPST = XEL_ICMS.Descendants(ns + "pFCPST")?.FirstOrDefault()?.Value;
                                        Icms.pST = XEL_ICMS.Descendants(ns + "pST")?.FirstOrDefault()?.Value;
                                        Icms.CSOSN = XEL_ICMS.Descendants(ns + "CSOSN").FirstOrDefault() != null ? XEL_ICMS.Descendants(ns + "CSOSN").FirstOrDefault().Value : null;
                                        Icms.pFCPSTRet = XEL_ICMS.Descendants(ns + "pFCPSTRet")?.FirstOrDefault()?.Value;
                                        Icms.vFCPSTRet = XEL_ICMS.Descendants(ns + "vFCPSTRet")?.FirstOrDefault()?.Value;
                                        Icms.vICMSDeson = XEL_ICMS.Descendants(ns + "vICMSDeson")?.FirstOrDefault()?.Value;
                                        // The monofasico values come from the same selected ICMS
                                        // group, and CodigoOrigemCombustivel repeats orig; they go
                                        // into the object already attached to the product.
                                        monofasico.CodigoOrigemCombustivel = XEL_ICMS.Descendants(ns + "orig")?.FirstOrDefault()?.Value;
                                        monofasico.ValorIcmsSujeitoRetencao = XEL_ICMS.Descendants(ns + "vICMSMonoReten")?.FirstOrDefault()?.Value;
                                        monofasico.PercentualIcmsSujeitoRetencao = XEL_ICMS.Descendants(ns + "adRemICMSReten")?.FirstOrDefault()?.Value;
                                        monofasico.ValorIcmsRetidoAnteriormente = XEL_ICMS.Descendants(ns + "vICMSMonoRet")?.FirstOrDefault()?.Value;
                                        monofasico.PercentualIcmsRetidoAnteriormente = XEL_ICMS.Descendants(ns + "adRemICMSRet")?.FirstOrDefault()?.Value;
                                        monofasico.ValorIcmsDiferido = XEL_ICMS.Descendants(ns + "vICMSMonoDif")?.FirstOrDefault()?.Value;
                                        monofasico.PercentualIcmsDiferido = XEL_ICMS.Descendants(ns + "adRemICMSDif")?.FirstOrDefault()?.Value;
                                        monofasico.ValorIcmsMono = XEL_ICMS.Descendants(ns + "vICMSMono")?.FirstOrDefault()?.Value;
                                        monofasico.PercentualIcmsMono = XEL_ICMS.Descendants(ns + "adRemICMS")?.FirstOrDefault()?.Value;
                                        produto.Icms = Icms;
                                    }
                                }

                                var XELPIS = imposto.Descendants(ns + "PIS");

                                if (XELPIS != null)
                                {
                                    // PIS tests presence with Any instead of a child count: the
                                    // first of PISAliq, PISQtde, PISNT and PISOutr that exists is
                                    // used even if empty, and with none present every field comes
                                    // out null.
                                    var XEL_PIS = XELPIS.Descendants(ns + "PISAliq");

                                    if (!XEL_PIS.Any())
                                        XEL_PIS = XELPIS.Descendants(ns + "PISQtde");

                                    if (!XEL_PIS.Any())
                                        XEL_PIS = XELPIS.Descendants(ns + "PISNT");

                                    if (!XEL_PIS.Any())
                                        XEL_PIS = XELPIS.Descendants(ns + "PISOutr");

                                    if (XEL_PIS != null)
                                    {
                                        Pis.CST = XEL_PIS.Descendants(ns + "CST").FirstOrDefault()?.Value;
                                        Pis.pPIS = XEL_PIS.Descendants(ns + "pPIS").FirstOrDefault()?.Value;
                                        Pis.qBCProd = XEL_PIS.Descendants(ns + "qBCProd").FirstOrDefault()?.Value;
                                        Pis.vAliqProd = XEL_PIS.Descendants(ns + "vAliqProd").FirstOrDefault()?.Value;
                                        Pis.vBC = XEL_PIS.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                                        Pis.vPIS = XEL_PIS.Descendants(ns + "vPIS").FirstOrDefault()?.Value;

                                        produto.Pis = Pis;
                                    }
                                }

                                var XELCOFINS = imposto.Descendants(ns + "COFINS");

                                if (XELCOFINS != null)
                                {
                                    // Same selection as PIS, over the COFINS group names in the
                                    // same order.
                                    var XEL_COFINS = XELCOFINS.Descendants(ns + "COFINSAliq");

                                    if (!XEL_COFINS.Any())
                                        XEL_COFINS = XELCOFINS.Descendants(ns + "COFINSQtde");

                                    if (!XEL_COFINS.Any())
                                        XEL_COFINS = XELCOFINS.Descendants(ns + "COFINSNT");

                                    if (!XEL_COFINS.Any())
                                        XEL_COFINS = XELCOFINS.Descendants(ns + "COFINSOutr");

                                    if (XEL_COFINS != null)
                                    {
                                        Cofins.CST = XEL_COFINS.Descendants(ns + "CST").FirstOrDefault()?.Value;
                                        Cofins.pCOFINS = XEL_COFINS.Descendants(ns + "pCOFINS").FirstOrDefault()?.Value;
                                        Cofins.qBCProd = XEL_COFINS.Descendants(ns + "qBCProd").FirstOrDefault()?.Value;
                                        Cofins.vAliqProd = XEL_COFINS.Descendants(ns + "vAliqProd").FirstOrDefault()?.Value;
                                        Cofins.vBC = XEL_COFINS.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                                        Cofins.vCOFINS = XEL_COFINS.Descendants(ns + "vCOFINS").FirstOrDefault()?.Value;

                                        produto.Cofins = Cofins;
                                    }
                                }

                                var XELIPI = imposto.Descendants(ns + "IPI");

                                if (XELIPI != null)
                                {
                                    var XEL_IPI = XELIPI.Descendants(ns + "IPITrib");

                                    // TipoIPI is set to true only when IPITrib exists; otherwise
                                    // it keeps its constructor value and the fields are read from
                                    // IPINT, or are all null when neither exists.
                                    if (XEL_IPI.Any())
                                        IPI.TipoIPI = true;

                                    if (!XEL_IPI.Any())
                                        XEL_IPI = XELIPI.Descendants(ns + "IPINT");

                                    if (XEL_IPI != null)
                                    {
                                        IPI.CST = XEL_IPI.Descendants(ns + "CST").FirstOrDefault()?.Value;
                                        IPI.pIPI = XEL_IPI.Descendants(ns + "pIPI").FirstOrDefault()?.Value;
                                        IPI.qUnid = XEL_IPI.Descendants(ns + "qUnid").FirstOrDefault()?.Value;
                                        IPI.vBC = XEL_IPI.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                                        IPI.vIPI = XEL_IPI.Descendants(ns + "vIPI").FirstOrDefault()?.Value;
                                        IPI.vUnid = XEL_IPI.Descendants(ns + "vUnid").FirstOrDefault()?.Value;

                                        produto.Ipi = IPI;
                                    }
                                }

                                var XELII = imposto.Descendants(ns + "II");

                                if (XELII != null)
                                {
                                    // II has no subgroups; each field is the first matching
                                    // descendant, null when II is absent.
                                    II.vBC = XELII.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                                    II.vDespAdu = XELII.Descendants(ns + "vDespAdu").FirstOrDefault()?.Value;
                                    II.vII = XELII.Descendants(ns + "vII").FirstOrDefault()?.Value;
                                    II.vIOF = XELII.Descendants(ns + "vIOF").FirstOrDefault()?.Value;

                                    produto.II = II;
                                }

                                var XELISSQN = imposto.Descendants(ns + "ISSQN");

                                if (XELISSQN != null)
                                {
                                    // ISSQN is read the same way as II, directly from the first
                                    // matching descendants.
                                    Issqn.cListServ = XELISSQN.Descendants(ns + "cListServ").FirstOrDefault()?.Value;
                                    Issqn.cMunFG = XELISSQN.Descendants(ns + "cMunFG").FirstOrDefault()?.Value;
                                    Issqn.cSitTrib = XELISSQN.Descendants(ns + "cSitTrib").FirstOrDefault()?.Value;
                                    Issqn.vAliq = XELISSQN.Descendants(ns + "vAliq").FirstOrDefault()?.Value;
                                    Issqn.vBC = XELISSQN.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                                    Issqn.vISSQN = XELISSQN.Descendants(ns + "vISSQN").FirstOrDefault()?.Value;

                                    produto.Issqn = Issqn;
                                }
                            }

                            // vIPIDevol goes into the same Ipi object filled from imposto, so
                            // regular and returned IPI share one entity; it stays null when
                            // impostoDevol or its IPI is missing.
                            var XELimpostoDevol = det[i].Descendants(ns + "impostoDevol");

                            if (XELimpostoDevol != null)
                            {
                                var XELIPI = XELimpostoDevol.Descendants(ns + "IPI");

                                if (XELIPI != null)
                                {
                                    produto.Ipi.vIPIDevol = XELIPI.Descendants(ns + "vIPIDevol").FirstOrDefault()?.Value;
                                }
                            }

                            var arma = det[i].Descendants(ns + "arma");

                            // Each arma under this det is copied into a new list that becomes
                            // ArmaLista only when non-empty, so products without arma keep
                            // ArmaLista as the constructor leaves it; afterwards the class-level
                            // Armas is set to null, and Arma keeps the last one read.
                            if (arma != null)
                            {
                                Armas = new List<nArma>();

                                for (int num = 0; num < arma.Count(); num++)
                                {
                                    Arma = new nArma();

                                    Arma.tpArma = arma.ElementAt(num).Descendants(ns + "tpArma").FirstOrDefault()?.Value;
                                    Arma.nSerie = arma.ElementAt(num).Descendants(ns + "nSerie").FirstOrDefault()?.Value;
                                    Arma.nCano = arma.ElementAt(num).Descendants(ns + "nCano").FirstOrDefault()?.Value;
                                    Arma.descr = arma.ElementAt(num).Descendants(ns + "descr").FirstOrDefault()?.Value;

                                    Armas.Add(Arma);
                                }

                                if (Armas != null && Armas.Count > 0)
                                    produto.ArmaLista = Armas;

                                Armas = null;
                            }

                            XElement XELComb = det[i].Descendants(ns + "comb").FirstOrDefault();

                            // Only the first comb is read; its values go into the same monofasico
                            // object that already holds the ICMS values, so both sources end up on
                            // one entity.
                            if (XELComb != null)
                            {
                                monofasico.CodigoProdutoANP = XELComb.Descendants(ns + "cProdANP").FirstOrDefault()?.Value;
                                monofasico.DescricaoMaterialANP = XELComb.Descendants(ns + "descANP").FirstOrDefault()?.Value;
                                monofasico.PercentualBioCombustivel = XELComb.Descendants(ns + "pBio").FirstOrDefault()?.Value;
                                monofasico.DescricaoUFOrigem = XELComb.Descendants(ns + "UFCons").FirstOrDefault()?.Value;

                                produto.Monofasico = monofasico;
                            }

                            // Only products with a prod element get here, in det order.
                            Produtos.Add(produto);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Products added before a failing det remain in Produtos, but the Excessao
                // propagates out of LerXml and the totals and additional information are never
                // read.
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Copies invoice totals from the first ICMSTot and ISSQNtot under the first total element
        /// into NFe.Total; groups that are absent leave those fields untouched.
        /// </summary>
        private void GetTotal()
        {
            try
            {
                XElement total = ArquivoXml.Descendants(ns + "total").Select(xmlLinq => xmlLinq).FirstOrDefault();

                if (total != null)
                {
                    XElement ICMSTot = total.Descendants(ns + "ICMSTot").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    if (ICMSTot != null)
                    {
                        NFe.Total.vBC = ICMSTot.Descendants(ns + "vBC").FirstOrDefault()?.Value;
                        NFe.Total.vICMS = ICMSTot.Descendants(ns + "vICMS").FirstOrDefault()?.Value;
                        NFe.Total.vBCST = ICMSTot.Descendants(ns + "vBCST").FirstOrDefault()?.Value;
                        NFe.Total.vICMSDeson = ICMSTot.Descendants(ns + "vICMSDeson").FirstOrDefault()?.Value;
                        NFe.Total.vFCP = ICMSTot.Descendants(ns + "vFCP").FirstOrDefault()?.Value;
                        NFe.Total.vFCPSTRet = ICMSTot.Descendants(ns + "vFCPSTRet").FirstOrDefault()?.Value;
                        NFe.Total.vII = ICMSTot.Descendants(ns + "vII").FirstOrDefault()?.Value;
                        NFe.Total.vIPI = ICMSTot.Descendants(ns + "vIPI").FirstOrDefault()?.Value;
                        NFe.Total.vIPIDevol = ICMSTot.Descendants(ns + "vIPIDevol").FirstOrDefault()?.Value;
                        NFe.Total.vPIS = ICMSTot.Descendants(ns + "vPIS").FirstOrDefault()?.Value;
                        NFe.Total.vCOFINS = ICMSTot.Descendants(ns + "vCOFINS").FirstOrDefault()?.Value;
                        // The invoice total comes from the vNF element and is stored as vTotal.
                        NFe.Total.vTotal = ICMSTot.Descendants(ns + "vNF").FirstOrDefault()?.Value;
                        NFe.Total.vProd = ICMSTot.Descendants(ns + "vProd").FirstOrDefault()?.Value;
                        NFe.Total.vSeg = ICMSTot.Descendants(ns + "vSeg").FirstOrDefault()?.Value;
                        NFe.Total.vFrete = ICMSTot.Descendants(ns + "vFrete").FirstOrDefault()?.Value;
                        NFe.Total.vOutro = ICMSTot.Descendants(ns + "vOutro").FirstOrDefault()?.Value;
                        NFe.Total.vDesc = ICMSTot.Descendants(ns + "vDesc").FirstOrDefault()?.Value;
                        NFe.Total.vFCPST = ICMSTot.Descendants(ns + "vFCPST").FirstOrDefault()?.Value;
                        NFe.Total.vST = ICMSTot.Descendants(ns + "vST").FirstOrDefault()?.Value;
                    }

                    // vServ is the only value taken from ISSQNtot.
                    XElement XEL_ISSQNtot = total.Descendants(ns + "ISSQNtot").Select(xmlLinq => xmlLinq).FirstOrDefault();

                    if (XEL_ISSQNtot != null)
                    {
                        NFe.Total.vServ = XEL_ISSQNtot.Descendants(ns + "vServ").FirstOrDefault()?.Value;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Copies infCpl and infAdFisco from the first infAdic; Element looks only at direct
        /// children, so nested copies are not found and missing ones give null.
        /// </summary>
        private void GetInformacaoAdicional()
        {
            try
            {
                XElement XELInfAdic = ArquivoXml.Descendants(ns + "infAdic").FirstOrDefault();

                if (XELInfAdic != null)
                {
                    NFe.infCpl = XELInfAdic.Element(ns + "infCpl")?.Value;
                    NFe.infAdFisco = XELInfAdic.Element(ns + "infAdFisco")?.Value;
                }
            }
            catch (Exception e)
            {
                throw new Excessao(e.Message + Environment.NewLine + "Natureza do Evento: " + System.Reflection.MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }
}
