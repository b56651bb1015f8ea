/*
 * Turns one NFCom XML element into an NFComCabecalho object graph. Mapear reads the header from
 * ide, emit, dest and infAdic, then hands off to helpers for the parts. Each det becomes an item
 * whose imposto group is filled in three passes: flat PIS, COFINS, FUST, FUNTTEL and withholding
 * values, then ICMS, then IBS/CBS. The total group is mapped last. Every lookup uses the one nfcom
 * namespace, so elements in another namespace are treated as absent. Optional elements are reached
 * through null-conditional chains and end as null fields, while required groups are dereferenced
 * directly and throw when missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Mivorio.Empresarial.Entities.Importacoes.NFCom;
using Mivorio.Empresarial.Utilitarios.Enums.Cadastros;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Extensions;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFCom
{
    /// <summary>
    /// Holds no state besides the namespace, so one instance can map any number of documents.
    /// </summary>
    public class NFComImportacaoMapper
    {
        private readonly XNamespace _ns = "http://www.portalfiscal.inf.br/nfcom";

        public NFComCabecalho Mapear(XElement NFCom)
        {
            // infNFCom and ide are dereferenced without checks and must exist. infAdic and
            // gCompraGov may be missing, and the fields read from them then fall back to null, an
            // empty string or zero.
            var infNFCom = NFCom.Element(_ns + "infNFCom");
            var ide = infNFCom.Element(_ns + "ide");
            var infAdic = infNFCom.Element(_ns + "infAdic");
            var gCompGov = ide.Element(_ns + "gCompraGov");

            var nfcom = new NFComCabecalho
            {
                ChaveAcesso = infNFCom.Attribute("Id")?.Value?.Replace("NFCom", ""),
                CodigoChaveAcesso = ide.Element(_ns + "cNF")?.Value,
                Serie = ide.Element(_ns + "serie")?.Value,
                NumeroDocumento = ide.Element(_ns + "nNF")?.Value,
                DataEmissao = DateTime.Parse(ide.Element(_ns + "dhEmi")?.Value ?? DateTime.MinValue.ToString()),
                TipoEnteGovernamental = (ETipoEnteGovernamental)(int.TryParse(gCompGov?.Element(_ns + "tpEnteGov")?.Value, out int tpEnteGov) ? tpEnteGov : 0),
                Observacao = string.Join(", ", (infAdic?.Elements(_ns + "infCpl") ?? Enumerable.Empty<XElement>()).Select(e => e.Value)),
                Emitente = MapearEmitente(infNFCom.Element(_ns + "emit")),
                Destinatario = MapearDestinatario(infNFCom.Element(_ns + "dest")),
                Itens = MapearItens(infNFCom.Elements(_ns + "det")),
                Total = MapearTotais(infNFCom.Element(_ns + "total"))
            };

            return nfcom;
        }

        /// <summary>
        /// emit must exist. CRT goes through int.Parse, which throws if the element is missing or
        /// not an integer, and that fails the whole document. The enderEmit address group is
        /// optional, and each of its fields is null when missing.
        /// </summary>
        private NFComEmitente MapearEmitente(XElement emit)
        {
            var enderEmit = emit.Element(_ns + "enderEmit");

            var emitente = new NFComEmitente
            {
                CNPJ = emit.Element(_ns + "CNPJ")?.Value,
                Nome = emit.Element(_ns + "xNome")?.Value,
                Fantasia = emit.Element(_ns + "xFant")?.Value,
                InscricaoEstadual = emit.Element(_ns + "IE")?.Value,
                CRT = int.Parse(emit.Element(_ns + "CRT")?.Value),
                Logradouro = enderEmit?.Element(_ns + "xLgr")?.Value,
                Numero = enderEmit?.Element(_ns + "nro")?.Value,
                Complemento = enderEmit?.Element(_ns + "xCpl")?.Value,
                Bairro = enderEmit?.Element(_ns + "xBairro")?.Value,
                CodigoMunicipio = enderEmit?.Element(_ns + "cMun")?.Value,
                Municipio = enderEmit?.Element(_ns + "xMun")?.Value,
                UF = enderEmit?.Element(_ns + "UF")?.Value,
                CEP = enderEmit?.Element(_ns + "CEP")?.Value,
                Fone = enderEmit?.Element(_ns + "fone")?.Value
            };

            return emitente;
        }

        /// <summary>
        /// dest must exist. CPF and CNPJ are both read, and whichever one is absent stays null. The
        /// enderDest group is optional, like the emitter address.
        /// </summary>
        private NFComDestinatario MapearDestinatario(XElement dest)
        {
            var enderDest = dest.Element(_ns + "enderDest");

            var destinatario = new NFComDestinatario
            {
                Nome = dest.Element(_ns + "xNome")?.Value,
                CPF = dest.Element(_ns + "CPF")?.Value,
                CNPJ = dest.Element(_ns + "CNPJ")?.Value,
                IndicadorInscricaoEstadual = dest.Element(_ns + "indIEDest")?.Value,
                InscricaoEstadual = dest.Element(_ns + "IE")?.Value,
                InscricaoMunicipal = dest.Element(_ns + "IM")?.Value,
                Logradouro = enderDest?.Element(_ns + "xLgr")?.Value,
                Numero = enderDest?.Element(_ns + "nro")?.Value,
                Complemento = enderDest?.Element(_ns + "xCpl")?.Value,
                Bairro = enderDest?.Element(_ns + "xBairro")?.Value,
                CodigoMunicipio = enderDest?.Element(_ns + "cMun")?.Value,
                Municipio = enderDest?.Element(_ns + "xMun")?.Value,
                UF = enderDest?.Element(_ns + "UF")?.Value,
                CEP = enderDest?.Element(_ns + "CEP")?.Value,
                Fone = enderDest?.Element(_ns + "fone")?.Value
            };

            return destinatario;
        }

        /// <summary>
        /// Makes one NFComItem per det, in document order, and returns an empty list when there are
        /// none. Each det must contain both prod and imposto, because both are dereferenced without
        /// checks.
        /// </summary>
        private List<NFComItem> MapearItens(IEnumerable<XElement> det)
        {
            var itens = new List<NFComItem>();

            foreach (var item in det)
            {
                var prod = item.Element(_ns + "prod");
                var imposto = item.Element(_ns + "imposto");

                var itemCartaCorrecao = new NFComItem()
                {
                    CodigoProduto = prod.Element(_ns + "cProd")?.Value,
                    DescricaoProduto = prod.Element(_ns + "xProd")?.Value,
                    UnidadeMedida = (EUnidadeMedidaNFCom)(int.TryParse(prod.Element(_ns + "uMed")?.Value, out int uMed) ? uMed : 0),
                    CFOP = prod.Element(_ns + "CFOP")?.Value,
                    QuantidadeFaturada = prod.Element(_ns + "qFaturada")?.Value.FormatarDecimal(),
                    ValorUnitario = prod.Element(_ns + "vItem")?.Value.FormatarDecimal(),
                    ValorDesconto = prod.Element(_ns + "vDesc")?.Value.FormatarDecimal(),
                    ValorOutro = prod.Element(_ns + "vOutro")?.Value.FormatarDecimal(),
                    ValorTotal = prod.Element(_ns + "vProd")?.Value.FormatarDecimal(),
                    Impostos = MapearImpostos(imposto)
                };

                itens.Add(itemCartaCorrecao);
            }

            return itens;
        }

        /// <summary>
        /// Fills the flat tax groups from imposto, which must be non-null. Any of PIS, COFINS,
        /// FUST, FUNTTEL or retTrib may be missing, and then all of its fields are null.
        /// </summary>
        private NFComItemImpostos MapearImpostos(XElement imposto)
        {
            var PIS = imposto.Element(_ns + "PIS");
            var COFINS = imposto.Element(_ns + "COFINS");
            var FUST = imposto.Element(_ns + "FUST");
            var FUNTTEL = imposto.Element(_ns + "FUNTTEL");
            var retTrib = imposto.Element(_ns + "retTrib");

            var itemImposto = new NFComItemImpostos
            {
                ValorBaseCalculoPIS = PIS?.Element(_ns + "vBC")?.Value.FormatarDecimal(),
                ValorPIS = PIS?.Element(_ns + "vPIS")?.Value.FormatarDecimal(),
                AliquotaPIS = PIS?.Element(_ns + "pPIS")?.Value.FormatarDecimal(),

                ValorBaseCalculoCOFINS = COFINS?.Element(_ns + "vBC")?.Value.FormatarDecimal(),
                ValorCOFINS = COFINS?.Element(_ns + "vCOFINS")?.Value.FormatarDecimal(),
                AliquotaCOFINS = COFINS?.Element(_ns + "pCOFINS")?.Value.FormatarDecimal(),

                ValorBaseCalculoFUST = FUST?.Element(_ns + "vBC")?.Value.FormatarDecimal(),
                ValorFUST = FUST?.Element(_ns + "vFUST")?.Value.FormatarDecimal(),
                AliquotaFUST = FUST?.Element(_ns + "pFUST")?.Value.FormatarDecimal(),

                ValorBaseCalculoFUNTTEL = FUNTTEL?.Element(_ns + "vBC")?.Value.FormatarDecimal(),
                ValorFUNTTEL = FUNTTEL?.Element(_ns + "vFUNTTEL")?.Value.FormatarDecimal(),
                AliquotaFUNTTEL = FUNTTEL?.Element(_ns + "pFUNTTEL")?.Value.FormatarDecimal(),

                ValorRetidoPIS = retTrib?.Element(_ns + "vRetPIS")?.Value.FormatarDecimal(),
                ValorRetidoCOFINS = retTrib?.Element(_ns + "vRetCofins")?.Value.FormatarDecimal(),
                ValorRetidoCSLL = retTrib?.Element(_ns + "vRetCSLL")?.Value.FormatarDecimal(),
                ValorRetidoIRRF = retTrib?.Element(_ns + "vIRRF")?.Value.FormatarDecimal()
            };

            // Both passes modify and return the same object. ICMS fields and IBS/CBS fields do not
            // overlap, so the order of the two calls does not change the result.
            itemImposto = MapearICMS(itemImposto, imposto);
            itemImposto = MapearIBSCBS(itemImposto, imposto);
            return itemImposto;
        }

        /// <summary>
        /// The ICMS group is chosen by element name. Only the cases listed in the switch fill
        /// values; any other name starting with "ICMS" sets just the CST.
        /// </summary>
        private NFComItemImpostos MapearICMS(NFComItemImpostos itemImposto, XElement imposto)
        {
            // The first child whose name starts with "ICMS" is used. If an item has both an
            // ICMS00/20/90 group and a following ICMSUFDest, the ICMSUFDest group is mapped as well.
            var tipoICMS = imposto?.Elements()?.FirstOrDefault(e => e.Name.LocalName.StartsWith("ICMS"));
            if (tipoICMS == null)
                return itemImposto;

            // LocalName drops the namespace, so the case labels match the bare element names.
            var tipo = tipoICMS.Name.LocalName;
            // CST is read from whichever group was chosen, and is null if that group has none.
            itemImposto.CodigoSituacaoTributariaICMS = tipoICMS.Element(_ns + "CST")?.Value;

            switch (tipo)
            {
                case "ICMS00":
                    itemImposto.ValorBaseCalculoICMS = tipoICMS.Element(_ns + "vBC")?.Value.FormatarDecimal();
                    itemImposto.ValorICMS = tipoICMS.Element(_ns + "vICMS")?.Value.FormatarDecimal();
                    itemImposto.AliquotaICMS = tipoICMS.Element(_ns + "pICMS")?.Value.FormatarDecimal();
                    itemImposto.ValorFCP = tipoICMS.Element(_ns + "vFCP")?.Value.FormatarDecimal();
                    itemImposto.AliquotaFCP = tipoICMS.Element(_ns + "pFCP")?.Value.FormatarDecimal();
                    break;

                case "ICMS20":
                    itemImposto.ValorBaseCalculoICMS = tipoICMS.Element(_ns + "vBC")?.Value.FormatarDecimal();
                    itemImposto.ValorICMS = tipoICMS.Element(_ns + "vICMS")?.Value.FormatarDecimal();
                    itemImposto.AliquotaICMS = tipoICMS.Element(_ns + "pICMS")?.Value.FormatarDecimal();
                    itemImposto.AliquotaReducaoICMS = tipoICMS.Element(_ns + "pRedBC")?.Value.FormatarDecimal();
                    itemImposto.ValorFCP = tipoICMS.Element(_ns + "vFCP")?.Value.FormatarDecimal();
                    itemImposto.AliquotaFCP = tipoICMS.Element(_ns + "pFCP")?.Value.FormatarDecimal();
                    break;

                case "ICMS90":
                    itemImposto.ValorBaseCalculoICMS = tipoICMS.Element(_ns + "vBC")?.Value.FormatarDecimal();
                    itemImposto.ValorICMS = tipoICMS.Element(_ns + "vICMS")?.Value.FormatarDecimal();
                    itemImposto.AliquotaICMS = tipoICMS.Element(_ns + "pICMS")?.Value.FormatarDecimal();
                    break;

                case "ICMSUFDest":
                    itemImposto.ValorBaseCalculoICMSUfDestino = tipoICMS.Element(_ns + "vBCUFDest")?.Value.FormatarDecimal();
                    itemImposto.ValorFCPUfDestino = tipoICMS.Element(_ns + "vFCPUFDest")?.Value.FormatarDecimal();
                    itemImposto.ValorICMSUfDestino = tipoICMS.Element(_ns + "vICMSUFDest")?.Value.FormatarDecimal();
                    itemImposto.ValorICMSUfEmissao = tipoICMS.Element(_ns + "vICMSUFEmi")?.Value.FormatarDecimal();
                    break;
            }

            // The tipo check stops ICMSUFDest being mapped twice when it was itself the first ICMS
            // group found by the switch.
            var icmsUfDest = imposto.Element(_ns + "ICMSUFDest");
            if (tipo != "ICMSUFDest" && icmsUfDest != null)
            {
                itemImposto.ValorBaseCalculoICMSUfDestino = icmsUfDest.Element(_ns + "vBCUFDest")?.Value.FormatarDecimal();
                itemImposto.ValorFCPUfDestino = icmsUfDest.Element(_ns + "vFCPUFDest")?.Value.FormatarDecimal();
                itemImposto.ValorICMSUfDestino = icmsUfDest.Element(_ns + "vICMSUFDest")?.Value.FormatarDecimal();
                itemImposto.ValorICMSUfEmissao = icmsUfDest.Element(_ns + "vICMSUFEmi")?.Value.FormatarDecimal();
            }

            return itemImposto;
        }

        /// <summary>
        /// Does nothing when imposto has no IBSCBS child. When IBSCBS is present, CST and
        /// cClassTrib are always read, and the detailed values are read only if gIBSCBS exists.
        /// </summary>
        private NFComItemImpostos MapearIBSCBS(NFComItemImpostos itemImposto, XElement imposto)
        {
            var ibs = imposto.Element(_ns + "IBSCBS");
            if (ibs != null)
            {
                itemImposto.CodigoSituacaoTributariaIBSCBS = ibs.Element(_ns + "CST")?.Value;
                itemImposto.ClassificacaoTributariaIBSCBS = ibs.Element(_ns + "cClassTrib")?.Value;

                // Inside gIBSCBS, the gIBSUF, gIBSMun and gCBS groups are dereferenced directly,
                // so all three must be present whenever gIBSCBS is.
                var gIBS = ibs.Element(_ns + "gIBSCBS");
                if (gIBS != null)
                {
                    itemImposto.ValorBaseCalculoIBSCBS = gIBS.Element(_ns + "vBC")?.Value.FormatarDecimal();

                    // State-level IBS rate and value come from gIBSUF. Its gDif and gRed subgroups
                    // are optional, and their fields stay unset when absent.
                    var gIBSuf = gIBS.Element(_ns + "gIBSUF");
                    itemImposto.AliquotaIBSEstadual = gIBSuf.Element(_ns + "pIBSUF")?.Value.FormatarDecimal();
                    itemImposto.ValorIBSEstadual = gIBSuf.Element(_ns + "vIBSUF")?.Value.FormatarDecimal();

                    // gDif holds a rate and value for the deferred part. The same pDif and vDif
                    // pattern repeats for the municipal IBS and for CBS.
                    var gIBSufDif = gIBSuf.Element(_ns + "gDif");
                    if (gIBSufDif != null)
                    {
                        itemImposto.AliquotaDiferimentoIBSEstadual = gIBSufDif?.Element(_ns + "pDif")?.Value.FormatarDecimal();
                        itemImposto.ValorDiferimentoIBSEstadual = gIBSufDif?.Element(_ns + "vDif")?.Value.FormatarDecimal();
                    }

                    // gRed holds the reduction rate and the effective rate in pRedAliq and
                    // pAliqEfet. The municipal and CBS blocks read the same names from their own
                    // groups.
                    var gIBSufRed = gIBSuf.Element(_ns + "gRed");
                    if (gIBSufRed != null)
                    {
                        itemImposto.AliquotaReducaoIBSEstadual = gIBSufRed?.Element(_ns + "pRedAliq")?.Value.FormatarDecimal();
                        itemImposto.AliquotaEfetivaIBSEstadual = gIBSufRed?.Element(_ns + "pAliqEfet")?.Value.FormatarDecimal();
                    }

                    // The municipal block mirrors the state block, with element names ending in
                    // Mun in place of UF.
                    var gIBSMun = gIBS.Element(_ns + "gIBSMun");
                    itemImposto.AliquotaIBSMunicipal = gIBSMun?.Element(_ns + "pIBSMun")?.Value.FormatarDecimal();
                    itemImposto.ValorIBSMunicipal = gIBSMun?.Element(_ns + "vIBSMun")?.Value.FormatarDecimal();

                    var gIBSMunDif = gIBSMun.Element(_ns + "gDif");
                    if (gIBSMunDif != null)
                    {
                        itemImposto.AliquotaDiferimentoIBSMunicipal = gIBSMunDif?.Element(_ns + "pDif")?.Value.FormatarDecimal();
                        itemImposto.ValorDiferimentoIBSMunicipal = gIBSMunDif?.Element(_ns + "vDif")?.Value.FormatarDecimal();
                    }

                    var gIBSMunRed = gIBSMun.Element(_ns + "gRed");
                    if (gIBSMunRed != null)
                    {
                        itemImposto.AliquotaReducaoIBSMunicipal = gIBSMunRed?.Element(_ns + "pRedAliq")?.Value.FormatarDecimal();
                        itemImposto.AliquotaEfetivaIBSMunicipal = gIBSMunRed?.Element(_ns + "pAliqEfet")?.Value.FormatarDecimal();
                    }

                    // CBS is read from gIBSCBS here at item level, unlike the totals, where gCBS
                    // sits directly under IBSCBSTot.
                    var gCBS = gIBS.Element(_ns + "gCBS");
                    itemImposto.AliquotaCBS = gCBS?.Element(_ns + "pCBS")?.Value.FormatarDecimal();
                    itemImposto.ValorCBS = gCBS?.Element(_ns + "vCBS")?.Value.FormatarDecimal();

                    var gCBSDif = gCBS.Element(_ns + "gDif");
                    if (gCBSDif != null)
                    {
                        itemImposto.AliquotaDiferimentoCBS = gCBSDif?.Element(_ns + "pDif")?.Value.FormatarDecimal();
                        itemImposto.ValorDiferimentoCBS = gCBSDif?.Element(_ns + "vDif")?.Value.FormatarDecimal();
                    }

                    var gCBSRed = gCBS.Element(_ns + "gRed");
                    if (gCBSRed != null)
                    {
                        itemImposto.AliquotaReducaoCBS = gCBSRed?.Element(_ns + "pRedAliq")?.Value.FormatarDecimal();
                        itemImposto.AliquotaEfetivaCBS = gCBSRed?.Element(_ns + "pAliqEfet")?.Value.FormatarDecimal();
                    }

                    // gTribRegular is optional. When present it gives an effective rate and a
                    // value for each of the three taxes: state IBS, municipal IBS and CBS.
                    var gTribRegular = gIBS.Element(_ns + "gTribRegular");
                    if (gTribRegular != null)
                    {
                        itemImposto.AliquotaTributoRegularIBSEstadual = gTribRegular?.Element(_ns + "pAliqEfetRegIBSUF")?.Value.FormatarDecimal();
                        itemImposto.ValorTributoRegularIBSEstadual = gTribRegular?.Element(_ns + "vTribRegIBSUF")?.Value.FormatarDecimal();
                        itemImposto.AliquotaTributoRegularIBSMunicipal = gTribRegular?.Element(_ns + "pAliqEfetRegIBSMun")?.Value.FormatarDecimal();
                        itemImposto.ValorTributoRegularIBSMunicipal = gTribRegular?.Element(_ns + "vTribRegIBSMun")?.Value.FormatarDecimal();
                        itemImposto.AliquotaTributoRegularCBS = gTribRegular?.Element(_ns + "pAliqEfetRegCBS")?.Value.FormatarDecimal();
                        itemImposto.ValorTributoRegularCBS = gTribRegular?.Element(_ns + "vTribRegCBS")?.Value.FormatarDecimal();
                    }
                }
            }

            return itemImposto;
        }

        /// <summary>
        /// total must exist, because vProd and the other top-level values are read from it
        /// directly. ICMSTot and vRetTribTot are optional, and their fields fall back to null.
        /// </summary>
        private NFComTotal MapearTotais(XElement total)
        {
            var ICMSTot = total.Element(_ns + "ICMSTot");
            // Of the withholding totals, only vIRRF is read from this group.
            var retTrib = total.Element(_ns + "vRetTribTot");

            var nfComTotal = new NFComTotal
            {
                ValorItens = total.Element(_ns + "vProd")?.Value.FormatarDecimal(),
                ValorBaseCalculoICMS = ICMSTot?.Element(_ns + "vBC")?.Value.FormatarDecimal(),
                ValorICMS = ICMSTot?.Element(_ns + "vICMS")?.Value.FormatarDecimal(),
                ValorCOFINS = total.Element(_ns + "vCOFINS")?.Value.FormatarDecimal(),
                ValorPIS = total.Element(_ns + "vPIS")?.Value.FormatarDecimal(),
                ValorFUST = total.Element(_ns + "vFUST")?.Value.FormatarDecimal(),
                ValorFUNTTEL = total.Element(_ns + "vFUNTTEL")?.Value.FormatarDecimal(),
                ValorRetidoIRRF = retTrib?.Element(_ns + "vIRRF")?.Value.FormatarDecimal(),
                ValorDesconto = total.Element(_ns + "vDesc")?.Value.FormatarDecimal(),
                ValorOutrasDespesas = total.Element(_ns + "vOutro")?.Value.FormatarDecimal(),
                ValorTotalNota = total.Element(_ns + "vNF")?.Value.FormatarDecimal()
            };

            // IBS/CBS totals are filled only when IBSCBSTot is present. Otherwise those fields
            // keep the defaults of a new NFComTotal.
            var ibsCbs = total.Element(_ns + "IBSCBSTot");
            if (ibsCbs != null)
            {
                nfComTotal.ValorBaseCalculoIBSCBS = ibsCbs.Element(_ns + "vBCIBSCBS")?.Value.FormatarDecimal();

                // gIBS is dereferenced without a check, so it must exist whenever IBSCBSTot does.
                // gIBSUF is also dereferenced directly when vIBSUF is read.
                var gIBS = ibsCbs.Element(_ns + "gIBS");

                var gIBSuf = gIBS.Element(_ns + "gIBSUF");
                nfComTotal.ValorDiferimentoIBSEstadual = gIBSuf?.Element(_ns + "vDif")?.Value.FormatarDecimal();
                nfComTotal.ValorIBSEstadual = gIBSuf.Element(_ns + "vIBSUF")?.Value.FormatarDecimal();

                var gIBSMun = gIBS.Element(_ns + "gIBSMun");
                nfComTotal.ValorDiferimentoIBSMunicipal = gIBSMun?.Element(_ns + "vDif")?.Value.FormatarDecimal();
                nfComTotal.ValorIBSMunicipal = gIBSMun?.Element(_ns + "vIBSMun")?.Value.FormatarDecimal();

                // gCBS is looked up on IBSCBSTot itself, not inside gIBS, and it may be absent,
                // leaving the CBS totals null.
                var gCBS = ibsCbs.Element(_ns + "gCBS");
                nfComTotal.ValorCBS = gCBS?.Element(_ns + "vCBS")?.Value.FormatarDecimal();
                nfComTotal.ValorDiferimentoCBS = gCBS?.Element(_ns + "vDif")?.Value.FormatarDecimal();
            }

            return nfComTotal;
        }
    }
}
