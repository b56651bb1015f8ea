/*
 * Builds the XML of one NFCom invoice for a billing entry. GerarXmlEnvioNFCom first loads the
 * issuing branch, the invoice, its series and items, the recipient, their cities and any
 * subscriber data through the injected services and repositories. It then walks the items once:
 * each item yields a det element carrying its own tax groups and adds its amounts to running total
 * fields held by the class. After the loop, the issuer, recipient, subscriber, item and total
 * blocks are placed under a single NFCom root, followed by a supplement holding the QR code
 * address. Amounts with fixed decimals go through culture formatting and separator swaps, while
 * the rest are written as raw decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using Material = Mivorio.Empresarial.Entities.Materiais.Material;
using MaterialClassificacaoItem = Mivorio.Empresarial.Entities.Materiais.MaterialClassificacaoItem;
using Cme = Mivorio.Empresarial.Entities.Contabilidade.Cme;

namespace Mivorio.Empresarial.Negocios.Nfe
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// The access key must have at least 44 characters. ide takes cUF from its first two,
        /// tpEmis from position 34, cNF from the seven at positions 36 to 42 and cDV from position
        /// 43, and the Id attribute is "NFCom" followed by the whole key. ambiente feeds both tpAmb
        /// and the QR code query. horaServidor becomes the time part of dhEmi. The result has NFCom
        /// as its only root, or is an empty document when the entry has no items.
        /// </summary>
        private XDocument GerarXmlEnvioNFCom(string chave, int codigoLancamento, int ambiente, string horaServidor)
        {
            // The branch found by the company code supplies RegimeTributacao, which picks the ICMS
            // path for every item and is also written as CRT in emit.
            Empresa filial = _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);
            NotaFiscal nf = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            // The series is looked up by the same entry code as the invoice, and only its
            // NumeroSerie is written, into ide.
            SerieNota serieNota = _buscaFaturamentoServico.ObterSerieNota(codigoLancamento);
            // The item list decides everything below: with zero items the main block is skipped
            // and no NFCom element is produced.
            List<NotaFiscalItens> nfItens = _buscaFaturamentoServico.ObterItensNotaFiscal(codigoLancamento);
            // The branch as a registered entity fills emit: its CPF/CNPJ and state registration
            // lose their punctuation, and its city lookup on the next line gives both cMunFG in
            // ide and cMun in enderEmit.
            Entidade entidadeEmpresa = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
            Cidade cidadeEmpresa = _buscaEntidadeServico.BuscarCidadeEntidade(entidadeEmpresa.CodigoCidade);

            //Pega entidade
            Entidade entidade = _buscaEntidadeServico.BuscarEntidade(nf.CodigoEntidade);
            // The recipient's city fills cMun in enderDest; xMun and UF are written only when the
            // city has them.
            Cidade cidadeEntidade = _buscaEntidadeServico.BuscarCidadeEntidade(entidade.CodigoCidade);
            // May return null when the recipient has no subscriber record, which is why the
            // assinante block below is guarded.
            EntidadeDadosAssinante dadosAssinante = _dadosAssinanteRepositorio.ObterDadosAssinante(nf.CodigoEntidade);

            var parcelasNota = _buscaFaturamentoServico.ObterParcelasNotaFiscal(nf.Codigo);

            // dhEmi joins the emission date as year-month-day, a literal "T" and horaServidor
            // exactly as passed, so the caller's text becomes the whole time part.
            string data = Convert.ToDateTime(nf.DataEmissao).ToString("yyyy-MM-dd") + "T" + horaServidor;

            // Nothing in this method assigns infoFisco, so the infAdFisco test in infAdic sees an
            // empty string and leaves that element out.
            string infoFisco = "";
            // Receives the NFCom root only inside the items branch; the final XDocument is built
            // from whatever this list holds.
            List<XElement> nfcom = new List<XElement>();
            List<XElement> assinanteDet = new List<XElement>();
            // Collects one det element per item, in the order the items were returned, and is
            // spread into infNFCom after the subscriber blocks.
            List<XElement> deta = new List<XElement>();
            // Holds the QR code supplement, which sits as a sibling of infNFCom inside the NFCom
            // root.
            List<XElement> infNFComSupl = new List<XElement>();

            // Gets the assinante element when subscriber data exists, and is spread into infNFCom
            // right after dest.
            List<XElement> detAssinante = new List<XElement>();

            // Every element name is built in this namespace; the versao, Id and nItem attributes
            // are created without one.
            XNamespace nameSpace = "http://www.portalfiscal.inf.br/nfcom";
            // A record counts only when it exists and has a positive entity code; otherwise no
            // assinante element is written.
            if (dadosAssinante != null && dadosAssinante.CodigoEntidade > 0)
            {
                // Filled by Enum.TryParse from the subscriber's Estado text; it is only read when
                // parsing succeeds.
                TCodUfIBGEEnum codIbge;
                // tpAssinante is fixed at 1 and both contract dates are written as year-month-day.
                // NroTermPrinc uses the terminal number, or the contract number when the terminal
                // is empty, left-padded with zeros to eight characters, so "1234" becomes
                // "00001234". cUFPrinc holds the enum's integer value and becomes null when Estado
                // does not parse; XElement silently drops null children.
                detAssinante.Add(new XElement(nameSpace + "assinante",
                    new XElement(nameSpace + "iCodAssinante", dadosAssinante.CodigoAssinante),
                    new XElement(nameSpace + "tpAssinante", 1),
                    new XElement(nameSpace + "tpServUtil", dadosAssinante.NumeroTipoUtilizacao),
                    new XElement(nameSpace + "nContrato", dadosAssinante.NumeroContrato),
                    new XElement(nameSpace + "dContratoIni", dadosAssinante.DataInicioContrato.ToString("yyyy-MM-dd")),
                    new XElement(nameSpace + "dContratoFim", dadosAssinante.DataFimContrato.ToString("yyyy-MM-dd")),
                    new XElement(nameSpace + "NroTermPrinc", dadosAssinante.NumeroTerminal.IsNullOrEmpty() ? dadosAssinante.NumeroContrato.PadLeft(8,'0') : dadosAssinante.NumeroTerminal.PadLeft(8,'0')),
                    Enum.TryParse(dadosAssinante.Estado, out codIbge) ? new XElement(nameSpace + "cUFPrinc", (int)codIbge) : null
                    ));

            }
            
            // The whole document body, including the totals and the root, is built only when there
            // is at least one item.
            if (nfItens.Count > 0)
            {
                // Per-item tax groups: nta holds ICMS, pisstn PIS, cofinsstn COFINS, sb FUST, uf
                // FUNTTEL, add retTrib and is_ IBSCBS. and gets no element in this method, so it
                // adds nothing to imposto.
                List<XElement> is_;
                List<XElement> nta;
                List<XElement> pisstn;
                List<XElement> cofinsstn;
                List<XElement> sb;
                List<XElement> uf;
                List<XElement> add;
                List<XElement> and;

                // A single pass both builds each det and adds the item's values to the totals
                // written after the loop.
                foreach (var item in nfItens)
                {
                    // The lists are recreated on every pass so that each det's imposto holds only
                    // that item's groups.
                    is_ = new List<XElement>();
                    nta = new List<XElement>();
                    pisstn = new List<XElement>();
                    cofinsstn = new List<XElement>();
                    sb = new List<XElement>();
                    uf = new List<XElement>();
                    add = new List<XElement>();
                    and = new List<XElement>();
                    //busca natureza 
                    Material material = _materialRepositorio.BuscarMaterial(item.CodigoMaterial);
                    // The material's classification provides cClass; when the lookup returns null,
                    // cClass is left out of prod.
                    MaterialClassificacaoItem classificacaoItem = _materialRepositorio.BuscarClassificacaoMaterial(Convert.ToInt32(material.CodigoClassificacaoItem));
                    // The item's nature supplies the benefit operation code for cBenef and, under
                    // the reform flag, the IBS/CBS classification code.
                    Cme natureza = _materialRepositorio.ObterNatureza(item.CodigoCme);
                    // cBenef is written only when the nature has a benefit operation code;
                    // otherwise codigoCBenef stays null and the ICMS20, 40 and 51 groups omit it.
                    string codigoCBenef = natureza.CodigoOperacaoFiscalBeneficio != null ? _materialRepositorio.ObterOperacaoFiscal(Convert.ToInt32(natureza.CodigoOperacaoFiscalBeneficio)) : null;

                    // These running sums are fields of the class, not locals, and the total block
                    // reads them after the loop. For example, two items valued 100.00 and 50.50
                    // add 150.50 to whatever value totalProdutos held when the method started.
                    totalProdutos = totalProdutos + item.ValorTotal;
                    totalBaseIcms = totalBaseIcms + item.ValorBaseIcms;
                    totalIcms = totalIcms + item.ValorIcms;
                    // Set to zero on every item, which matches the fixed 0.00 vICMSDeson written
                    // in the ICMS20, 40 and 51 groups, so vICMSDeson in ICMSTot is always 0.00.
                    totalICMSDesonerado = 0;
                    totalFCP = totalFCP + item.ValorFcpIcms;
                    totalCofins = totalCofins + item.ValorCofins;
                    totalPis = totalPis + item.ValorPis;
                    // Convert.ToDecimal turns a null retained value into 0, so the retained totals
                    // add only the items that carry a value. Items with 10 and null give 10.
                    totalPisRetido = totalPisRetido + Convert.ToDecimal(item.ValorPisRetido);
                    totalCofinsRetido = totalCofinsRetido + Convert.ToDecimal(item.ValorCofinsRetido);
                    totalCsllRetido = totalCsllRetido + Convert.ToDecimal(item.ValorCsllRetido);
                    totalIRRFRetido = totalIRRFRetido + Convert.ToDecimal(item.ValorIRRFRetido);
                    totalFust = totalFust + item.ValorFust;
                    totalFuntel = totalFuntel + item.ValorFunttel;
                    //DADOS DE ITENS
                    if (filial.RegimeTributacao != 1)
                    {
                        // With a regime other than 1, only the codes "000", "020", "040", "051"
                        // and "090" produce an ICMS group, carrying the last two digits as CST.
                        // Any other code leaves nta empty, and imposto then has no ICMS element.
                        if (item.CodigoSituacaoTributaria == "000")
                        {
                            // The "N2" string has its '.' removed and its ',' turned into '.',
                            // which relies on a culture that groups with '.' and uses ',' for
                            // decimals. In such a culture, 1234.5 gives "1.234,50", then
                            // "1234,50", then "1234.50".
                            nta.Add(new XElement(nameSpace + "ICMS00",
                                new XElement(nameSpace + "CST", "00"),
                                new XElement(nameSpace + "vBC", item.ValorBaseIcms.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "pICMS", item.AliquotaIcms.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vICMS", item.ValorIcms.ToString("N2").Replace(".", "").Replace(",", "."))
                            ));
                        }
                        if (item.CodigoSituacaoTributaria == "020")
                        {
                            // These values are passed as raw decimals, so XElement writes them
                            // with the invariant '.' separator and only the digits the decimal
                            // holds, for example 18.5 as "18.5" rather than "18.50".
                            nta.Add(new XElement(nameSpace + "ICMS20",
                                new XElement(nameSpace + "CST", "20"),
                                new XElement(nameSpace + "pRedBC", item.PercentualReducao),
                                new XElement(nameSpace + "vBC", item.ValorBaseIcms),
                                new XElement(nameSpace + "pICMS", item.AliquotaIcms),
                                new XElement(nameSpace + "vICMS", item.ValorIcms),
                                new XElement(nameSpace + "vICMSDeson", 0.00M),
                                codigoCBenef != null ? new XElement(nameSpace + "cBenef", codigoCBenef) : null
                            ));
                        }
                        // CST 40 writes no base or amount; only the zero vICMSDeson and an
                        // optional cBenef follow the CST.
                        if (item.CodigoSituacaoTributaria == "040")
                        {
                            nta.Add(new XElement(nameSpace + "ICMS40",
                                new XElement(nameSpace + "CST", "40"),
                                new XElement(nameSpace + "vICMSDeson", 0.00M),
                                codigoCBenef != null ? new XElement(nameSpace + "cBenef", codigoCBenef) : null
                            ));
                        }
                        if (item.CodigoSituacaoTributaria == "051")
                        {
                            // A CST 51 item with ValorIcms of zero or less gets no ICMS group at
                            // all.
                            if (item.ValorIcms > 0)
                            {
                                nta.Add(new XElement(nameSpace + "ICMS51",
                                    new XElement(nameSpace + "CST", "51"),
                                    new XElement(nameSpace + "vICMSDeson", 0.00M),
                                    codigoCBenef != null ? new XElement(nameSpace + "cBenef", codigoCBenef) : null
                                ));
                            }
                        }
                        // Like ICMS20, this writes base, rate and amount as raw decimals, without
                        // reduction or relief fields.
                        if (item.CodigoSituacaoTributaria == "090")
                        {
                            nta.Add(new XElement(nameSpace + "ICMS90",
                                new XElement(nameSpace + "CST", "90"),
                                new XElement(nameSpace + "vBC", item.ValorBaseIcms),
                                new XElement(nameSpace + "pICMS", item.AliquotaIcms),
                                new XElement(nameSpace + "vICMS", item.ValorIcms)
                            ));
                        }

                    }
                    else
                    {
                        // With regime 1, every item gets ICMSSN whatever its code, with the CST
                        // taken from characters two and three, so "102" gives "02". The code must
                        // have at least three characters or Substring throws.
                        nta.Add(new XElement(nameSpace + "ICMSSN",
                            new XElement(nameSpace + "CST", item.CodigoSituacaoTributaria.Substring(1, 2)),
                            new XElement(nameSpace + "indSN", "1")
                        ));
                    }

                    

                    // PIS is written only for a positive amount; zero or negative values leave
                    // pisstn empty.
                    if (item.ValorPis > 0)
                    {
                        // "D2" pads the numeric CST to two digits, so 1 becomes "01". The base is
                        // the shared PIS/COFINS base.
                        pisstn.Add(new XElement(nameSpace + "PIS",
                            new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaPis.ToString("D2")),
                            new XElement(nameSpace + "vBC", item.ValorBasePisCofins.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "pPIS", item.AlicotaPis.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vPIS", item.ValorPis.ToString("N2").Replace(".", "").Replace(",", "."))
                        ));
                    }
                    // COFINS follows the same rule as PIS and reuses the same ValorBasePisCofins
                    // base.
                    if (item.ValorCofins > 0)
                    {
                        cofinsstn.Add(new XElement(nameSpace + "COFINS",
                            new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaCofins.ToString("D2")),
                            new XElement(nameSpace + "vBC", item.ValorBasePisCofins.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "pCOFINS", item.AlicotaCofins.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vCOFINS", item.ValorCofins.ToString("N2").Replace(".", "").Replace(",", "."))
                        ));
                    }

                    // FUST is written only for a positive amount, with base, rate and value in the
                    // same separator-swapped two-decimal format.
                    if (item.ValorFust > 0)
                    {
                        sb.Add(new XElement(nameSpace + "FUST",
                            new XElement(nameSpace + "vBC", item.ValorBaseFust.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "pFUST", item.AliquotaFust.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vFUST", item.ValorFust.ToString("N2").Replace(".", "").Replace(",", "."))
                        ));
                    }
                    // FUNTTEL mirrors FUST, using its own base, rate and value fields.
                    if (item.ValorFunttel > 0)
                    {
                        uf.Add(new XElement(nameSpace + "FUNTTEL",

                            new XElement(nameSpace + "vBC", item.ValorBaseFunttel.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "pFUNTTEL", item.AliquotaFunttel.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vFUNTTEL", item.ValorFunttel.ToString("N2").Replace(".", "").Replace(",", "."))
                        ));
                    }
                    // retTrib is written when at least one of the four nullable retained values is
                    // present, even if it is zero.
                    if (item.ValorPisRetido != null || item.ValorCofinsRetido != null || item.ValorCsllRetido != null || item.ValorIRRFRetido != null)
                    {
                        // Holds the retained IRRF value, or 0 when it is null, and feeds vIRRF.
                        decimal valorBaseIrrf = 0;
                        if (item.ValorIRRFRetido != null)
                        {
                            valorBaseIrrf = Convert.ToDecimal(item.ValorIRRFRetido);
                        }
                        // Each child is written only when its own retained value is present.
                        // vBCIRRF is the item's ValorTotal with eight decimals, and vIRRF is the
                        // local from above with two.
                        add.Add(new XElement(nameSpace + "retTrib",
                            item.ValorPisRetido != null ? new XElement(nameSpace + "vRetPIS", item.ValorPisRetido) : null,
                            item.ValorCofinsRetido != null ? new XElement(nameSpace + "vRetCofins", item.ValorCofinsRetido) : null,
                            item.ValorCsllRetido != null ? new XElement(nameSpace + "vRetCSLL", item.ValorCsllRetido) : null,
                            item.ValorIRRFRetido != null ? new XElement(nameSpace + "vBCIRRF", item.ValorTotal.ToString("N8").Replace(".", "").Replace(",", ".")) : null,
                            item.ValorIRRFRetido != null ? new XElement(nameSpace + "vIRRF", valorBaseIrrf.ToString("N2").Replace(".", "").Replace(",", ".")) : null
                        ));
                    }

                    // Only with the reform-tax configuration flag are the IBS/CBS tuples set and
                    // an IBSCBS group considered; without it, is_ stays empty.
                    if (_configuracaoPadraoSistema.UtilizaSchemasReformaTributaria)
                    {
                        // The tuple fields are set for the current item before
                        // PreecherDadosGIbsCbs can be called below. The state and municipal tuples
                        // repeat the rate and value in several positions, as assigned here.
                        dadosIbsEstadual = (item.AliquotaIbsEstadual, item.AliquotaIbsEstadual, item.ValorIbsEstadual, item.ValorIbsEstadual, item.AliquotaReducaoIbsEstadual, item.AliquotaEfetivaIbsEstadual, item.ValorIbsEstadual);
                        dadosIbsMunicipal = (item.AliquotaIbsMunicipal, item.AliquotaIbsMunicipal, item.ValorIbsMunicipal, item.ValorIbsMunicipal, item.AliquotaReducaoIbsMunicipal, item.AliquotaEfetivaIbsMunicipal, item.ValorIbsMunicipal);
                        dadosCbs = (item.AliquotaCbs, item.ValorCbs, item.AliquotaReducaoCbs, item.AliquotaEfetivaCbs, item.ValorCbs, item.ValorCbs, item.ValorCbs);

                        // The classification is fetched only when the nature has an IBS/CBS
                        // classification code; otherwise it stays null.
                        var classificacaoTributaria = natureza.CodigoClassificacaoTributariaIbsCbs != null
                            ? _contabilidadeRepositorio.ObterClassificacaoIbsCbs(natureza.CodigoClassificacaoTributariaIbsCbs.Value)
                            : null;

                        // Without a classification record, the item gets no IBSCBS group even when
                        // the flag is on.
                        if (classificacaoTributaria != null)
                        {
                            // CST and cClassTrib come from the item itself, not from the record;
                            // the record only decides, through XIndicadorTributacao, whether the
                            // gIBSCBS detail built by PreecherDadosGIbsCbs is included.
                            var xIbsCbs = new XElement(
                                nameSpace + "IBSCBS",
                                new XElement(nameSpace + "CST", item.CodigoCstIbsCbs),
                                new XElement(nameSpace + "cClassTrib", item.CodigoClassificacaoTributariaIbsCbs),
                                classificacaoTributaria.XIndicadorTributacao ? PreecherDadosGIbsCbs(item, nameSpace) : null
                            );
                            // is_ is spread into imposto after retTrib, so IBSCBS follows the
                            // other tax groups.
                            is_.Add(xIbsCbs);
                        }
                    }

                    //DADOS DO PRODUTO
                    deta.Add(new XElement(nameSpace + "det",
                           new XAttribute("nItem", item.CodigoItem),
                           new XElement(nameSpace + "prod", new object[]
                           {
                                new XElement(nameSpace + "cProd", item.CodigoMaterial),
                                new XElement(nameSpace + "xProd", item.Material),
                                classificacaoItem != null ? new XElement(nameSpace + "cClass", classificacaoItem.DescricaoClassificacaoItem) : null,
                                new XElement(nameSpace + "CFOP", item.DescricaoCfop.ToString().Replace(".", "")),
                                new XElement(nameSpace + "uMed", 4),
                                new XElement(nameSpace + "qFaturada", item.Quantidade.ToString("N4").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vItem", item.ValorUnitario.ToString("N4").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vDesc", item.ValorDescontoItem.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vOutro", item.ValorOutras.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vProd", item.ValorTotal.ToString("N8").Replace(".", "").Replace(",", "."))
                       }),
                new XElement(nameSpace + "imposto",
                nta != null ? nta.ToArray() : null,
                pisstn != null ? pisstn.ToArray() : null,
                cofinsstn != null ? cofinsstn.ToArray() : null,
                sb != null ? sb.ToArray() : null,
                uf != null ? uf.ToArray() : null,
                add != null ? add.ToArray() : null,
                is_ != null ? is_.ToArray() : null,
                and != null ? and.ToArray() : null
                )));
                }
                // The QR code address embeds the access key and ambiente as its chNFCom and tpAmb
                // query values.
                infNFComSupl.Add(new XElement(nameSpace + "infNFComSupl",
                    new XElement(nameSpace + "qrCodNFCom", $"https://dfe-portal.svrs.rs.gov.br/Nfcom/QRCode?chNFCom={chave}&tpAmb={ambiente}")
                ));

                // Children appear in the XML in the order written here: ide, emit, dest,
                // assinante, det, total, infAdic, gRespTec. In dest, the CPF/CNPJ is stripped of
                // '.', '-' and '/'; more than 11 digits writes CNPJ, so "12.345.678/0001-90"
                // becomes a 14-digit CNPJ, and an 11-digit value becomes CPF. An IE indicator of
                // "3" is written as "9" and drops IE. vNF takes nf.Valor raw, and with the reform
                // flag the IBS/CBS totals and vTotDFe follow it.
                nfcom.Add(new XElement(nameSpace + "NFCom",
                new XElement(nameSpace + "infNFCom", new XAttribute("versao", "1.00"),
                     new XAttribute("Id", "NFCom" + chave),
                     new XElement(nameSpace + "ide",
                                    new XElement(nameSpace + "cUF", chave.Substring(0, 2)),
                                    new XElement(nameSpace + "tpAmb", ambiente),
                                    new XElement(nameSpace + "mod", "62"),
                                    new XElement(nameSpace + "serie", serieNota.NumeroSerie),
                                    new XElement(nameSpace + "nNF", nf.NumeroDocumento),
                                    new XElement(nameSpace + "cNF", chave.Substring(36, 7)),
                                    new XElement(nameSpace + "cDV", chave.Substring(43, 1)),
                                    new XElement(nameSpace + "dhEmi", data),
                                    new XElement(nameSpace + "tpEmis", chave.Substring(34, 1)),
                                    new XElement(nameSpace + "nSiteAutoriz", "0"),
                                    new XElement(nameSpace + "cMunFG", cidadeEmpresa.CodigoRais),
                                    new XElement(nameSpace + "finNFCom", "0"),
                                    new XElement(nameSpace + "tpFat", "0"),
                                    new XElement(nameSpace + "verProc", Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                                    new XElement(nameSpace + "indCessaoMeiosRede", "1")
                     ),
                     new XElement(nameSpace + "emit",
                                    new XElement(nameSpace + "CNPJ", entidadeEmpresa.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")),
                                    new XElement(nameSpace + "IE", entidadeEmpresa.InscricaoEstadual.ToString().Replace(".", "").Replace("-", "")),
                                    new XElement(nameSpace + "CRT", (int)filial.RegimeTributacao),
                                    new XElement(nameSpace + "xNome", entidadeEmpresa.Nome),
                                    new XElement(nameSpace + "xFant", entidadeEmpresa.NomeFantasia),

                                    new XElement(nameSpace + "enderEmit",
                                        entidadeEmpresa.Endereco != null && entidadeEmpresa.Endereco != "" ? new XElement(nameSpace + "xLgr", entidadeEmpresa.Endereco) : null,
                                        entidadeEmpresa.NumeroEndereco != null ? new XElement(nameSpace + "nro", entidadeEmpresa.NumeroEndereco) : null,
                                        !string.IsNullOrEmpty(entidadeEmpresa.DescricaoComplemento) ? new XElement(nameSpace + "xCpl", entidadeEmpresa.DescricaoComplemento) : null,
                                        new XElement(nameSpace + "xBairro", entidadeEmpresa.Bairro),
                                        new XElement(nameSpace + "cMun", cidadeEmpresa.CodigoRais),
                                        cidadeEmpresa.Nome != null ? new XElement(nameSpace + "xMun", cidadeEmpresa.Nome) : null,
                                        new XElement(nameSpace + "CEP", entidadeEmpresa.CEP.ToString().Replace("-", "").Replace(".", "")),
                                        cidadeEmpresa.Uf != null ? new XElement(nameSpace + "UF", cidadeEmpresa.Uf) : null,
                                        new XElement(nameSpace + "fone", entidadeEmpresa.Telefone.ToString().Replace("-", "").Replace(".", "")),
                                        new XElement(nameSpace + "email", entidadeEmpresa.Email)
                                    )),
                                    new XElement(nameSpace + "dest",
                                                    new XElement(nameSpace + "xNome", entidade.Nome),
                                                    entidade.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "").Length > 11 ? new XElement(nameSpace + "CNPJ", entidade.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")) : new XElement(nameSpace + "CPF", entidade.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")),
                                                    new XElement(nameSpace + "indIEDest", entidade.NumeroIndicadorInscricaoEstadual.ToString() == "3" ? "9" : entidade.NumeroIndicadorInscricaoEstadual.ToString()),
                                                    entidade.NumeroIndicadorInscricaoEstadual.ToString() == "3" ? null : new XElement(nameSpace + "IE", entidade.InscricaoEstadual.ToString().Replace(".", "").Replace("-", "")),
                                                    entidade.InscricaoMunicipal != null ? new XElement(nameSpace + "IM", entidade.InscricaoMunicipal) : null,
                                                    new XElement(nameSpace + "enderDest",
                                                        entidade.Endereco != null ? new XElement(nameSpace + "xLgr", entidade.Endereco) : null,
                                                        entidade.NumeroEndereco != null ? new XElement(nameSpace + "nro", entidade.NumeroEndereco) : null,
                                                        entidade.DescricaoComplemento != null ? new XElement(nameSpace + "xCpl", entidade.DescricaoComplemento) : null,
                                                        new XElement(nameSpace + "xBairro", entidade.Bairro),
                                                        new XElement(nameSpace + "cMun", cidadeEntidade.CodigoRais),
                                                        cidadeEntidade.Nome != null ? new XElement(nameSpace + "xMun", cidadeEntidade.Nome) : null,
                                                        new XElement(nameSpace + "CEP", entidade.CEP.ToString().Replace("-", "").Replace(".", "")),
                                                        cidadeEntidade.Uf != null ? new XElement(nameSpace + "UF", cidadeEntidade.Uf) : null,
                                                        new XElement(nameSpace + "fone", entidade.Telefone.ToString().Replace("-", "").Replace(".", "")),
                                                        new XElement(nameSpace + "email", entidade.Email)
                                                    )),
                                                    //preenche dados do assinante
                                                    detAssinante != null ? detAssinante.ToArray() : null,
                                                    assinanteDet != null ? assinanteDet.ToArray() : null,
                                                    //preenche dados de item
                                                    deta.ToArray(),
                                                    new XElement(nameSpace + "total",
                            new XElement(nameSpace + "vProd", totalProdutos.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "ICMSTot",
                                new XElement(nameSpace + "vBC", totalBaseIcms.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vICMS", totalIcms.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vICMSDeson", totalICMSDesonerado.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vFCP", totalFCP.ToString("N2").Replace(".", "").Replace(",", "."))
                            ),
                            new XElement(nameSpace + "vCOFINS", totalCofins.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vPIS", totalPis.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vFUNTTEL", totalFuntel.ToString("N2").Replace(".", "").Replace(",", ".")),
                            new XElement(nameSpace + "vFUST", totalFust.ToString("N2").Replace(".", "").Replace(",", ".")),
                             new XElement(nameSpace + "vRetTribTot",
                                new XElement(nameSpace + "vRetPIS", totalPisRetido.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vRetCofins", totalCofinsRetido.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vRetCSLL", totalCsllRetido.ToString("N2").Replace(".", "").Replace(",", ".")),
                                new XElement(nameSpace + "vIRRF", totalIRRFRetido.ToString("N2").Replace(".", "").Replace(",", "."))
                            ),
                            new XElement(nameSpace + "vDesc", nf.ValorDesconto.ToString("N2").Replace(".", "").Replace(",", ".")),

                            new XElement(nameSpace + "vOutro", nf.ValorOutras.ToString("N2").Replace(".", "").Replace(",", ".")),

                            new XElement(nameSpace + "vNF", nf.Valor),
                            _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria ? PreencheDadosIbsCbsTot(nf, nfItens, nameSpace) : null, // reforma tributária
                             _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria ? new XElement(nameSpace + "vTotDFe", nf.Valor.ToString("N2").Replace(".", "").Replace(",", ".")) : null
                        ),
                                    //preenche informações adicionais
                                    new XElement(nameSpace + "infAdic",
                                        infoFisco != "" ? new XElement(nameSpace + "infAdFisco", infoFisco) : null,
                                        !string.IsNullOrEmpty(nf.Observacao) ? new XElement(nameSpace + "infCpl", nf.Observacao) : null
                                    ),
                                    new XElement(nameSpace + "gRespTec",
                                        new XElement(nameSpace + "CNPJ", "00000000000000"),
                                        new XElement(nameSpace + "xContato", "Responsavel Tecnico"),
                                        new XElement(nameSpace + "email", "responsavel@empresa.example"),
                                        new XElement(nameSpace + "fone", "0000000000")
                                    )
                                ),
                                infNFComSupl.Count > 0 ? infNFComSupl.ToArray() : null
                                ));
            }

            // When there were no items, nfcom is empty and the document has no root element.
            XDocument doc = new XDocument(nfcom.ToArray());
            return doc;
        }
    }
}
