/*
 * Builds the XML document used to send one NFCom (model 62) invoice for a billing entry. It first
 * loads the company, invoice, series, items, issuing branch, recipient, both cities and optional
 * subscriber data, then builds XElement groups in local lists and nests them into one
 * NFCom/infNFCom tree. Each item adds to running totals held in class fields, and the closing
 * total group reads those fields, so the item loop must finish before the header is built.
 * Class-level configuration flags decide whether the government-purchase and IBS/CBS tax-reform
 * groups appear. When the entry has no items, the returned document has no root element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Compras;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Compras;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using Microsoft.Identity.Client;
using System.Globalization;

using System.Net.NetworkInformation;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region Gerar dados de envio

        /// <summary>
        /// The access key must be at least 44 characters, because fixed positions feed cUF, tpEmis,
        /// cNF and cDV. codigoLancamento keys the invoice, series, item and referenced-note
        /// lookups. ambiente goes to tpAmb and to the supplementary data. horaServidor is copied
        /// verbatim after the date in dhEmi.
        /// </summary>
        private XDocument GerarXmlEnvioNFCom(string chave, int codigoLancamento, int ambiente, string horaServidor)
        {
            // The company record supplies RegimeTributacao. A value of 1 selects the simplified
            // ICMSSN group for every item, and the same value is written as CRT in emit.
            Empresa empresa = this._buscaFilialServico.BuscarEmpresa(this._codigoEmpresa);

            // The invoice header supplies the number, issue date, discount, other charges, total,
            // observation and recipient. Its Codigo, not codigoLancamento, keys the installment
            // and linked-payment lookups.
            NotaFiscal notaFiscal = this._buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);

            // Only NumeroSerie is read from the series, for ide/serie.
            SerieNota serieNota = this._buscaFaturamentoServico.ObterSerieNota(codigoLancamento);

            // --> Carregar os itens
            List<NotaFiscalItens> itensNotaFiscals = this._buscaFaturamentoServico.ObterItensNotaFiscal(codigoLancamento);

            // The issuing branch comes from the class's _codigoFilial and _codigoEmpresa, not from
            // the invoice, and fills the emit group.
            Entidade filial = this._buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);

            // The branch city provides CodigoRais for cMunFG and cMun, and the UF passed to the
            // supplementary data.
            Cidade cidadeFilial = this._buscaEntidadeServico.BuscarCidadeEntidade(filial.CodigoCidade);

            // The recipient is the invoice's entity. Its TipoEnteGovernamental also gates the
            // government purchase group and the flag handed to the IBS/CBS detail builder.
            Entidade cliente = this._buscaEntidadeServico.BuscarEntidade(notaFiscal.CodigoEntidade);

            // The recipient's city is only used inside enderDest.
            Cidade cidadeCliente = this._buscaEntidadeServico.BuscarCidadeEntidade(cliente.CodigoCidade);

            // --> Se necessário busca o assinante
            EntidadeDadosAssinante dadosAssinante = _dadosAssinanteRepositorio.ObterDadosAssinante(notaFiscal.CodigoEntidade);

            var parcelas = _buscaFaturamentoServico.ObterParcelasNotaFiscal(notaFiscal.Codigo);
            var dataEmissao = Convert.ToDateTime(notaFiscal.DataEmissao);
            // dhEmi joins the issue date as yyyy-MM-dd, a literal T and horaServidor exactly as
            // given. Everything after the T, including any offset, is whatever the caller passes.
            var dataENota = dataEmissao.ToString("yyyy-MM-dd") + "T" + horaServidor;
            string infAdFisco = "";

            #region Cria Elementos

            //--> Dados Suplementares
            List<XElement> dadosSuplementares = new List<XElement>();

            List<XElement> detalhamento = new List<XElement>();

            // Receives the optional assinante group, which is placed right after dest in infNFCom.
            List<XElement> dadosFaturamento = new List<XElement>();

            // Collects one det element per invoice item, in the order the repository returns the
            // items.
            List<XElement> itens = new List<XElement>();

            List<XElement> referenciadaNFCom = new List<XElement>();

            // Holds at most one gCompraGov element, which is appended as the last child of ide.
            List<XElement> grupoCompraGovernamental = new List<XElement>();

            // Holds the refDFeAnt elements for earlier notes, which are nested inside gCompraGov.
            List<XElement> chavesNFComAnterior = new List<XElement>();
            #endregion

            #region Variaveis de apoio
            // This is a class field, not a local, so the override below also changes the value the
            // instance keeps.
            utilizaTagsComprasGovernamentais = _configuracaoPadraoSistema.UtilizaTagsComprasGovernamentais;

            // From a fixed cutoff on the local clock onward, the government purchase tags are
            // emitted whatever the configuration says.
            if (DateTime.Now >= new DateTime(2027, 01, 01))
            {
                utilizaTagsComprasGovernamentais = true;
            }
            #endregion

            #region Grupo Assinante
            // The subscriber group is added only when a record exists with a positive entity code.
            // tpAssinante is always written as 1.
            if (dadosAssinante != null && dadosAssinante.CodigoEntidade > 0)
            {
                // NroTermPrinc uses the terminal number, or the contract number when the terminal
                // is null or empty, left-padded with zeros to 8 characters; for example "1234"
                // becomes "00001234", and longer values are kept as they are. cUFPrinc is added
                // only when Estado parses as an EEstadoIBGE member and is written as its integer
                // value. Otherwise the null is ignored by XElement.
                dadosFaturamento.Add(new XElement(nameSpace + "assinante",
                                        new XElement(nameSpace + "iCodAssinante", dadosAssinante.CodigoAssinante),
                                        new XElement(nameSpace + "tpAssinante", 1),
                                        new XElement(nameSpace + "tpServUtil", dadosAssinante.NumeroTipoUtilizacao),
                                        new XElement(nameSpace + "nContrato", dadosAssinante.NumeroContrato),
                                        new XElement(nameSpace + "dContratoIni", dadosAssinante.DataInicioContrato.ToString("yyyy-MM-dd")),
                                        new XElement(nameSpace + "dContratoFim", dadosAssinante.DataFimContrato.ToString("yyyy-MM-dd")),
                                        new XElement(nameSpace + "NroTermPrinc", string.IsNullOrEmpty(dadosAssinante.NumeroTerminal) ? dadosAssinante.NumeroContrato.PadLeft(8, '0') : dadosAssinante.NumeroTerminal.PadLeft(8, '0')),
                                        Enum.TryParse(dadosAssinante.Estado, out EEstadoIBGE eEstadoPrincipal) ? new XElement(nameSpace + "cUFPrinc", (int)eEstadoPrincipal) : null
                                       ));
            }
            #endregion

            #region Grupo de Compras Governamentais
            // All three conditions must hold: a loaded recipient, a positive government entity
            // type, and the flag as possibly forced above.
            if (cliente != null && cliente.TipoEnteGovernamental > 0 && utilizaTagsComprasGovernamentais)
            {
                var notasReferenciadas = _buscaFaturamentoServico.ObterNotasGovernamentaisReferenciadas(codigoLancamento);

                // With no referenced notes, gCompraGov is still written, just without refDFeAnt
                // children.
                if (notasReferenciadas.Count > 0)
                {
                    foreach (var itemNotaReferenciada in notasReferenciadas)
                    {
                        // Each referenced note contributes its access key as one refDFeAnt.
                        chavesNFComAnterior.Add(new XElement(nameSpace + "refDFeAnt", itemNotaReferenciada.Chave));
                    }
                }

                var indicadorPresenca = notaFiscal.IndicadorPresenca;
                var dispensadaLicitacao = notaFiscal.DispensadoLicitacao;
                // The reduction applies only when the entity has a positive reduction rate, the
                // presence indicator is neither 1 nor 5, and bidding was not waived. For example,
                // rate 10, indicator 2 and not waived gives pRedutor from Formatar(10). Indicator
                // 1, or a waived bidding, gives the literal "0.00".
                bool aplicarReducao = cliente.AliquotaReducaoGovernamental > 0 && indicadorPresenca != 1 && indicadorPresenca != 5 && !dispensadaLicitacao;

                // Children appear in the order tpEnteGov, pRedutor, tpOperGov, then any refDFeAnt.
                grupoCompraGovernamental.Add(new XElement(nameSpace + "gCompraGov",
                                        new XElement(nameSpace + "tpEnteGov", cliente.TipoEnteGovernamental),
                                        new XElement(nameSpace + "pRedutor", aplicarReducao ? Formatar(cliente.AliquotaReducaoGovernamental) : "0.00"),
                                        new XElement(nameSpace + "tpOperGov", notaFiscal.OperacaoEntePublico),
                                        chavesNFComAnterior != null ? chavesNFComAnterior : null
                                       ));
            }
            #endregion

            #region Itens, produtos e serviços
            // Items, totals and supplementary data are all built only when the entry has at least
            // one item.
            if (itensNotaFiscals.Count > 0)
            {
                foreach (var item in itensNotaFiscals)
                {
                    // The per-item lists are recreated on each iteration, so groups never carry
                    // over between items. A list left empty adds nothing to imposto.
                    List<XElement> alicotaDiferenciada = new List<XElement>();

                    List<XElement> icmsEspecialTributacao = new List<XElement>();

                    List<XElement> pis = new List<XElement>();

                    List<XElement> cofins = new List<XElement>();

                    List<XElement> retTrib = new List<XElement>();

                    List<XElement> fust = new List<XElement>();

                    List<XElement> funttel = new List<XElement>();

                    List<XElement> issqn = new List<XElement>();

                    List<XElement> ibsCbs = new List<XElement>();

                    var material = this._materialRepositorio.BuscarMaterial(item.CodigoMaterial);

                    // dadosItem can be null. In that case cClass is left out of prod.
                    var dadosItem = this._materialRepositorio.BuscarClassificacaoMaterial(Convert.ToInt32(material.CodigoClassificacaoItem));

                    // The item's CME nature provides the benefit operation code for cBenef and the
                    // IBS/CBS classification code.
                    var dadosNatureza = this._materialRepositorio.ObterNatureza(item.CodigoCme);

                    // cBenef text is looked up only when the nature has a benefit operation code.
                    // A null here drops cBenef from ICMS20, ICMS40 and ICMS51.
                    string codigoOperacaoFiscal = dadosNatureza.CodigoOperacaoFiscalBeneficio != null ?
                                                this._materialRepositorio.ObterOperacaoFiscal(Convert.ToInt32(dadosNatureza.CodigoOperacaoFiscalBeneficio)) :
                                                null;

                    // The totals are class fields and are added to here, not reset. The total
                    // group of the header reads them after the loop ends.
                    totalProdutos += (item.ValorTotal);
                    totalBaseIcms += (item.ValorBaseIcms);
                    totalIcms += (item.ValorIcms);
                    // The desonerated ICMS total is set to zero on every item, so the header
                    // writes a zero vICMSDeson whenever there are items.
                    totalICMSDesonerado = 0;
                    totalFCP += (item.ValorFcpIcms);
                    totalCofins += (item.ValorCofins);
                    totalPis += (item.ValorPis);
                    // The retained amounts are nullable. Convert.ToDecimal turns a null into 0, so
                    // an item without a retention adds nothing to these totals.
                    totalPisRetido += Convert.ToDecimal(item.ValorPisRetido);
                    totalCofinsRetido += Convert.ToDecimal(item.ValorCofinsRetido);
                    totalCsllRetido += Convert.ToDecimal(item.ValorCsllRetido);
                    totalIRRFRetido += Convert.ToDecimal(item.ValorIRRFRetido);

                    totalFust += (item.ValorFust);
                    totalFuntel += (item.ValorFunttel);

                    // Regime 1 takes the simplified ICMSSN group. Any other regime picks a
                    // CST-specific group by exact three-character match.
                    if (empresa.RegimeTributacao != 1)
                    {
                        // ICMS00 formats its base, rate and value through Formatar.
                        if (item.CodigoSituacaoTributaria == "000")
                        {
                            alicotaDiferenciada.Add(new XElement(nameSpace + "ICMS00",
                                                           new XElement(nameSpace + "CST", "00"),
                                                           new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIcms)),
                                                           new XElement(nameSpace + "pICMS", Formatar(item.AliquotaIcms)),
                                                           new XElement(nameSpace + "vICMS", Formatar(item.ValorIcms))
                                                          )
                                            );

                        }

                        // CST 020 additionally carries pRedBC and a zero desonerated value, plus
                        // cBenef when one was resolved.
                        if (item.CodigoSituacaoTributaria == "020")
                        {
                            // Unlike ICMS00, these values are written as plain decimals, not
                            // with two fixed decimals.
                            alicotaDiferenciada.Add(new XElement(nameSpace + "ICMS20",
                                                        new XElement(nameSpace + "CST", "20"),
                                                        new XElement(nameSpace + "pRedBC", item.PercentualReducao),
                                                        new XElement(nameSpace + "vBC", item.ValorBaseIcms),
                                                        new XElement(nameSpace + "pICMS", item.AliquotaIcms),
                                                        new XElement(nameSpace + "vICMS", item.ValorIcms),
                                                        new XElement(nameSpace + "vICMSDeson", 0.00m),
                                                        codigoOperacaoFiscal != null ? new XElement(nameSpace + "cBenef", codigoOperacaoFiscal) : null
                                                       )
                                           );
                        }

                        // ICMS40 carries no base or value, only a zero desonerated amount and the
                        // optional cBenef.
                        if (item.CodigoSituacaoTributaria == "040")
                        {
                            alicotaDiferenciada.Add(new XElement(nameSpace + "ICMS40",
                                                        new XElement(nameSpace + "CST", "40"),
                                                        new XElement(nameSpace + "vICMSDeson", 0.00m),
                                                        codigoOperacaoFiscal != null ? new XElement(nameSpace + "cBenef", codigoOperacaoFiscal) : null
                                                       )
                                           );
                        }

                        // Both conditions must hold, so an 051 item whose ICMS value is zero gets
                        // no ICMS group at all.
                        if (item.CodigoSituacaoTributaria == "051" & item.ValorIcms > 0)
                        {
                            alicotaDiferenciada.Add(new XElement(nameSpace + "ICMS51",
                                                      new XElement(nameSpace + "CST", "51"),
                                                      new XElement(nameSpace + "vICMSDeson", 0.00m),
                                                      codigoOperacaoFiscal != null ? new XElement(nameSpace + "cBenef", codigoOperacaoFiscal) : null
                                                     )
                                         );
                        }

                        // Like ICMS20, ICMS90 writes its values without Formatar. A CST other than
                        // 000, 020, 040, 051 or 090 produces no ICMS group.
                        if (item.CodigoSituacaoTributaria == "090")
                        {
                            alicotaDiferenciada.Add(new XElement(nameSpace + "ICMS90",
                                                        new XElement(nameSpace + "CST", "90"),
                                                        new XElement(nameSpace + "vBC", item.ValorBaseIcms),
                                                        new XElement(nameSpace + "pICMS", item.AliquotaIcms),
                                                        new XElement(nameSpace + "vICMS", item.ValorIcms)
                                                       )
                                          );
                        }
                    }
                    else
                    {
                        // The CST keeps characters two and three of the code, so "102" becomes
                        // "02". This needs a code of at least three characters.
                        alicotaDiferenciada.Add(new XElement(nameSpace + "ICMSSN",
                                                       new XElement(nameSpace + "CST", item.CodigoSituacaoTributaria.Substring(1, 2)),
                                                       new XElement(nameSpace + "indSN", "1")
                                                      )
                                         );
                    }

                    // --> Grupo PIS
                    if (item.ValorPis > 0)
                    {
                        // PIS is written only for a positive value. The CST integer is zero-padded
                        // to two digits, so 1 becomes "01". The base is the same
                        // ValorBasePisCofins used by COFINS.
                        pis.Add(new XElement(nameSpace + "PIS",
                                    new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaPis.ToString("D2")),
                                    new XElement(nameSpace + "vBC", Formatar(item.ValorBasePisCofins)),
                                    new XElement(nameSpace + "pPIS", Formatar(item.AlicotaPis)),
                                    new XElement(nameSpace + "vPIS", Formatar(item.ValorPis))
                                   ));
                    }

                    // --> Grupo Cofins
                    if (item.ValorCofins > 0)
                    {
                        // COFINS has the same shape and positive-value rule as PIS and uses the
                        // same shared base.
                        cofins.Add(new XElement(nameSpace + "COFINS",
                                    new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaCofins.ToString("D2")),
                                    new XElement(nameSpace + "vBC", Formatar(item.ValorBasePisCofins)),
                                    new XElement(nameSpace + "pCOFINS", Formatar(item.AlicotaCofins)),
                                    new XElement(nameSpace + "vCOFINS", Formatar(item.ValorCofins))
                                   ));
                    }

                    // --> Grupo FUST
                    if (item.ValorFust > 0)
                    {
                        // FUST is written only when its value is positive, with its own base and
                        // rate.
                        fust.Add(new XElement(nameSpace + "FUST",
                                    new XElement(nameSpace + "vBC", Formatar(item.ValorBaseFust)),
                                    new XElement(nameSpace + "pFUST", Formatar(item.AliquotaFust)),
                                    new XElement(nameSpace + "vFUST", Formatar(item.ValorFust))
                                   ));
                    }

                    // --> Grupo FUNTTEL
                    if (item.ValorFunttel > 0)
                    {
                        // FUNTTEL follows the FUST rule: written only for a positive value, with
                        // its own base and rate.
                        funttel.Add(new XElement(nameSpace + "FUNTTEL",
                                    new XElement(nameSpace + "vBC", Formatar(item.ValorBaseFunttel)),
                                    new XElement(nameSpace + "pFUNTTEL", Formatar(item.AliquotaFunttel)),
                                    new XElement(nameSpace + "vFUNTTEL", Formatar(item.ValorFunttel))
                                   ));
                    }

                    #region Grupo Retenções de contribuições sociais
                    // The retention group appears when any of the four retained values is
                    // non-null, even if that value is zero. Each child is then written only for
                    // its own non-null value.
                    if (item.ValorPisRetido != null ||
                       item.ValorCofinsRetido != null ||
                       item.ValorCsllRetido != null ||
                       item.ValorIRRFRetido != null
                       )
                    {
                        // Holds the retained IRRF amount, or 0 when there is none, for vIRRF.
                        decimal valorBaseCalcIRRF = 0;

                        if (item.ValorIRRFRetido != null)
                        {
                            // The value is read only after the null check above, so .Value is not
                            // reached for a missing IRRF.
                            valorBaseCalcIRRF = item.ValorIRRFRetido.Value;
                        }

                        // vBCIRRF is the item total, not the retained amount. With a culture that
                        // groups with '.' and uses ',' for decimals, 1234.5 gives "1.234,50000000"
                        // and then "1234.50000000". The retained PIS, COFINS and CSLL values are
                        // written directly as decimals.
                        retTrib.Add(new XElement(nameSpace + "retTrib",
                           item.ValorPisRetido != null ? new XElement(nameSpace + "vRetPIS", item.ValorPisRetido) : null,
                           item.ValorCofinsRetido != null ? new XElement(nameSpace + "vRetCofins", item.ValorCofinsRetido) : null,
                           item.ValorCsllRetido != null ? new XElement(nameSpace + "vRetCSLL", item.ValorCsllRetido) : null,
                           item.ValorIRRFRetido != null ? new XElement(nameSpace + "vBCIRRF", item.ValorTotal.ToString("N8").Replace(".", "").Replace(",", ".")) : null,
                           item.ValorIRRFRetido != null ? new XElement(nameSpace + "vIRRF", Formatar(valorBaseCalcIRRF)) : null
                          ));
                    }
                    #endregion

                    // The tax-reform groups are gated by configuration. The same flag gates the
                    // IBS/CBS totals and vTotDFe in the header.
                    if (_configuracaoPadraoSistema.UtilizaSchemasReformaTributaria)
                    {
                        // These tuples are class fields that are overwritten for each item. In the
                        // state tuple, the rate fills the first two slots and the value fills the
                        // third, fourth and last.
                        dadosIbsEstadual = (
                                   item.AliquotaIbsEstadual,
                                   item.AliquotaIbsEstadual,
                                   item.ValorIbsEstadual,
                                   item.ValorIbsEstadual,
                                   item.AliquotaReducaoIbsEstadual,
                                   item.AliquotaEfetivaIbsEstadual,
                                   item.ValorIbsEstadual
                               );

                        dadosIbsMunicipal = (
                                   item.AliquotaIbsMunicipal,
                                   item.AliquotaIbsMunicipal,
                                   item.ValorIbsMunicipal,
                                   item.ValorIbsMunicipal,
                                   item.AliquotaReducaoIbsMunicipal,
                                   item.AliquotaEfetivaIbsMunicipal,
                                   item.ValorIbsEstadual
                               );

                        // The CBS tuple has a different layout: rate, value, reduction rate,
                        // effective rate, then the CBS value three more times.
                        dadosCbs = (
                                          item.AliquotaCbs,
                                          item.ValorCbs,
                                          item.AliquotaReducaoCbs,
                                          item.AliquotaEfetivaCbs,
                                          item.ValorCbs,
                                          item.ValorCbs,
                                          item.ValorCbs
                                      );

                        // The classification is looked up only when the nature has an IBS/CBS
                        // classification code. Without a code, or when the lookup returns null,
                        // the item gets no IBSCBS group.
                        ClassificacaoTributaria classificacaoTributaria = dadosNatureza.CodigoClassificacaoTributariaIbsCbs != null ?
                                                                          _contabilidadeRepositorio.ObterClassificacaoIbsCbs(dadosNatureza.CodigoClassificacaoTributariaIbsCbs.Value) :
                                                                          null;

                        if (classificacaoTributaria != null)
                        {
                            // CST and cClassTrib come from the item itself. The looked-up
                            // classification only decides which optional children are added.
                            XElement grupoIbsCbs = new XElement(nameSpace + "IBSCBS",
                                                        new XElement(nameSpace + "CST", item.CodigoCstIbsCbs),
                                                        new XElement(nameSpace + "cClassTrib", item.CodigoClassificacaoTributariaIbsCbs));

                            // The optional children are added in a fixed order: indDoacao, then
                            // gEstornoCred, then the tax detail group.
                            if (item.IndicadorDoacao)
                            {
                                // indDoacao is written, as "1", only for donation items.
                                grupoIbsCbs.Add(new XElement(nameSpace + "indDoacao", "1"));
                            }

                            if (classificacaoTributaria.XEstornoCredito)
                            {
                                // The reversal amounts go through Convert.ToDecimal, so a null
                                // becomes 0.00. Invariant culture keeps the decimal separator a
                                // dot.
                                grupoIbsCbs.Add(new XElement(nameSpace + "gEstornoCred",
                                                    new XElement(nameSpace + "vIBSEstCred", Convert.ToDecimal(item.ValorEstornoIbs).ToString("0.00", CultureInfo.InvariantCulture)),
                                                    new XElement(nameSpace + "vCBSEstCred", Convert.ToDecimal(item.ValorEstornoCbs).ToString("0.00", CultureInfo.InvariantCulture))));
                            }

                            if (classificacaoTributaria.XIndicadorTributacao)
                            {
                                // PreecherDadosGIbsCbs builds the detail group and is told whether
                                // the recipient is a government entity.
                                grupoIbsCbs.Add(PreecherDadosGIbsCbs(item, cliente.TipoEnteGovernamental > 0));
                            }

                            // An IBSCBS group is added to imposto only when a classification was
                            // found.
                            ibsCbs.Add(grupoIbsCbs);
                        }
                    }

                    // Each det is keyed by the item's CodigoItem in nItem, and uMed is fixed at 4.
                    // qFaturada and vItem use four decimals and vProd uses eight, with the same
                    // separator swap as vBCIRRF; the other amounts go through Formatar. imposto
                    // children follow a fixed order: ICMS, PIS, COFINS, FUST, FUNTTEL, retention,
                    // then IBSCBS.
                    itens.Add(new XElement(nameSpace + "det", new XAttribute("nItem", item.CodigoItem),
                                            new XElement(nameSpace + "prod",
                                                new XElement(nameSpace + "cProd", item.CodigoMaterial),
                                                new XElement(nameSpace + "xProd", item.Material),
                                                dadosItem != null ? new XElement(nameSpace + "cClass", dadosItem.DescricaoClassificacaoItem) : null,
                                                new XElement(nameSpace + "CFOP", item.DescricaoCfop.ToString().Replace(".", "")),
                                                new XElement(nameSpace + "uMed", 4),
                                                new XElement(nameSpace + "qFaturada", item.Quantidade.ToString("N4").Replace(".", "").Replace(",", ".")),
                                                new XElement(nameSpace + "vItem", item.ValorUnitario.ToString("N4").Replace(".", "").Replace(",", ".")),
                                                new XElement(nameSpace + "vDesc", Formatar(item.ValorDescontoItem)),
                                                new XElement(nameSpace + "vOutro", Formatar(item.ValorOutras)),
                                                new XElement(nameSpace + "vProd", item.ValorTotal.ToString("N8").Replace(".", "").Replace(",", "."))),

                                            //imposto
                                            new XElement(nameSpace + "imposto",
                                                alicotaDiferenciada != null ? alicotaDiferenciada.ToArray() : null,
                                                icmsEspecialTributacao != null ? icmsEspecialTributacao.ToArray() : null,
                                                pis != null ? pis.ToArray() : null,
                                                cofins != null ? cofins.ToArray() : null,
                                                fust != null ? fust.ToArray() : null,
                                                funttel != null ? funttel.ToArray() : null,
                                                retTrib != null ? retTrib.ToArray() : null,
                                                ibsCbs != null ? ibsCbs.ToArray() : null,
                                                issqn != null ? issqn.ToArray() : null
                                            )
                                           )
                                  );
                }

                #region Cria as tags dos Metadados de cabeçalho da NFCom -> Dados sulpementares

                // Built once, after the loop, from the key, the environment and the branch's UF.
                // It becomes the sibling that follows infNFCom inside NFCom.
                dadosSuplementares.Add(GerarDadosSuplementares(chave, ambiente, cidadeFilial.Uf));
                #endregion
            }
            #endregion Itens, produtos e serviços

            #region Criando as tags de dados da nota

            // Stays empty when there are no items, which yields a document without a root.
            List<XElement> cabecalhoNfcom = new List<XElement>();

            // Repeats the earlier item check, so the header is only built once the item loop above
            // has filled the totals.
            if (itensNotaFiscals.Count > 0)
            {
                // infNFCom carries versao 1.00 and an Id of "NFCom" plus the key. The key is
                // sliced as follows: cUF from characters 0-1, tpEmis from 34, cNF from 36-42 and
                // cDV from 43. A null CodigoRais gives empty cMunFG and cMun elements rather than
                // omitted ones. verProc is the executing assembly's version. The recipient gets
                // CNPJ when its document, stripped of dots, dashes and slashes, is longer than 11
                // digits, otherwise CPF. IE indicator 3 is written as 9 and drops IE. vNF is
                // written raw, while the other totals read the class fields through Formatar.
                cabecalhoNfcom.Add(new XElement(nameSpace + "NFCom",
                                new XElement(nameSpace + "infNFCom",
                                new XAttribute("versao", "1.00"),
                                new XAttribute("Id", "NFCom" + chave),
                                new XElement(nameSpace + "ide",
                                   new XElement(nameSpace + "cUF", chave.Substring(0, 2)),
                                   new XElement(nameSpace + "tpAmb", ambiente),
                                   new XElement(nameSpace + "mod", "62"),
                                   new XElement(nameSpace + "serie", serieNota.NumeroSerie),
                                   new XElement(nameSpace + "nNF", notaFiscal.NumeroDocumento),
                                   new XElement(nameSpace + "cNF", chave.Substring(36, 7)),
                                   new XElement(nameSpace + "cDV", chave.Substring(43, 1)),
                                   new XElement(nameSpace + "dhEmi", dataENota),
                                   new XElement(nameSpace + "tpEmis", chave.Substring(34, 1)),
                                   new XElement(nameSpace + "nSiteAutoriz", "0"),
                                   new XElement(nameSpace + "cMunFG", cidadeFilial.CodigoRais == null ? null : cidadeFilial.CodigoRais),
                                   new XElement(nameSpace + "finNFCom", "0"),
                                   new XElement(nameSpace + "tpFat", "0"),
                                   new XElement(nameSpace + "verProc", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                                   new XElement(nameSpace + "indCessaoMeiosRede", "1"),
                                   grupoCompraGovernamental != null ? grupoCompraGovernamental.ToArray() : null),
                                new XElement(nameSpace + "emit",
                                   new XElement(nameSpace + "CNPJ", filial.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")),
                                   new XElement(nameSpace + "IE", filial.InscricaoEstadual.ToString().Replace(".", "").Replace("-", "")),
                                   new XElement(nameSpace + "CRT", empresa.RegimeTributacao),
                                   new XElement(nameSpace + "xNome", filial.Nome),
                                   new XElement(nameSpace + "xFant", filial.NomeFantasia),
                                   new XElement(nameSpace + "enderEmit",
                                         filial.Endereco != null & filial.Endereco != "" ? new XElement(nameSpace + "xLgr", filial.Endereco) : null,
                                         filial.NumeroEndereco != null ? new XElement(nameSpace + "nro", filial.NumeroEndereco) : null,
                                         !string.IsNullOrEmpty(filial.DescricaoComplemento) ? new XElement(nameSpace + "xCpl", filial.DescricaoComplemento) : null,
                                         new XElement(nameSpace + "xBairro", filial.Bairro),
                                         new XElement(nameSpace + "cMun", cidadeFilial.CodigoRais == null ? null : cidadeFilial.CodigoRais),
                                         cidadeFilial.Nome != null ? new XElement(nameSpace + "xMun", cidadeFilial.Nome) : null,
                                         new XElement(nameSpace + "CEP", filial.CEP.ToString().Replace("-", "").Replace(".", "")),
                                         cidadeFilial.Uf != null ? new XElement(nameSpace + "UF", cidadeFilial.Uf) : null,
                                         new XElement(nameSpace + "fone", filial.Telefone.ToString().Replace("-", "").Replace(".", "")),
                                         new XElement(nameSpace + "email", filial.Email)
                                        )
                                     ),
                                   new XElement(nameSpace + "dest",
                                         new XElement(nameSpace + "xNome", cliente.Nome),
                                         cliente.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "").Length > 11 ?
                                         new XElement(nameSpace + "CNPJ", cliente.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")) :
                                         new XElement(nameSpace + "CPF", cliente.NumeroCPFCNPJ.ToString().Replace(".", "").Replace("-", "").Replace("/", "")),
                                         new XElement(nameSpace + "indIEDest", cliente.NumeroIndicadorInscricaoEstadual.ToString() == "3" ? "9" : cliente.NumeroIndicadorInscricaoEstadual.ToString()),
                                         cliente.NumeroIndicadorInscricaoEstadual.ToString() == "3" ? null : new XElement(nameSpace + "IE", cliente.InscricaoEstadual.ToString().Replace(".", "").Replace("-", "")),
                                         cliente.InscricaoMunicipal != null ? new XElement(nameSpace + "IM", cliente.InscricaoMunicipal) : null,
                                         new XElement(nameSpace + "enderDest",
                                             cliente.Endereco != null ? new XElement(nameSpace + "xLgr", cliente.Endereco) : null,
                                             cliente.NumeroEndereco != null ? new XElement(nameSpace + "nro", cliente.NumeroEndereco) : null,
                                             cliente.DescricaoComplemento != null ? new XElement(nameSpace + "xCpl", cliente.DescricaoComplemento) : null,
                                             new XElement(nameSpace + "xBairro", cliente.Bairro),
                                             new XElement(nameSpace + "cMun", cidadeCliente.CodigoRais == null ? null : cidadeCliente.CodigoRais),
                                             cidadeCliente.Nome != null ? new XElement(nameSpace + "xMun", cidadeCliente.Nome) : null,
                                             new XElement(nameSpace + "CEP", cliente.CEP.ToString().Replace("-", "").Replace(".", "")),
                                             cidadeCliente.Uf != null ? new XElement(nameSpace + "UF", cidadeCliente.Uf) : null,
                                             new XElement(nameSpace + "fone", cliente.Telefone.ToString().Replace("-", "").Replace(".", "")),
                                             new XElement(nameSpace + "email", cliente.Email)
                                            )
                                        ),
                                 dadosFaturamento != null ? dadosFaturamento.ToArray() : null,
                                 detalhamento != null ? detalhamento.ToArray() : null,
                                 itens.ToArray(),
                            //Grupo de faturas vinculadasa documentos do MEF,informações da fatura de NFCom -> "Pagamentos Vinculados"
                            GerarPagamentoVinculado(notaFiscal.Codigo),
                            //Grupo de totais
                            new XElement(nameSpace + "total",
                                new XElement(nameSpace + "vProd", Formatar(totalProdutos)),

                                new XElement(nameSpace + "ICMSTot",
                                    new XElement(nameSpace + "vBC", Formatar(totalBaseIcms)),
                                    new XElement(nameSpace + "vICMS", Formatar(totalIcms)),
                                    new XElement(nameSpace + "vICMSDeson", Formatar(totalICMSDesonerado)),
                                    new XElement(nameSpace + "vFCP", Formatar(totalFCP))
                                ),
                                    new XElement(nameSpace + "vCOFINS", Formatar(totalCofins)),
                                    new XElement(nameSpace + "vPIS", Formatar(totalPis)),
                                    new XElement(nameSpace + "vFUNTTEL", Formatar(totalFuntel)),
                                    new XElement(nameSpace + "vFUST", Formatar(totalFust)),

                                new XElement(nameSpace + "vRetTribTot",
                                    new XElement(nameSpace + "vRetPIS", Formatar(totalPisRetido)),
                                    new XElement(nameSpace + "vRetCofins", Formatar(totalCofinsRetido)),
                                    new XElement(nameSpace + "vRetCSLL", Formatar(totalCsllRetido)),
                                    new XElement(nameSpace + "vIRRF", Formatar(totalIRRFRetido))
                                    ),

                                new XElement(nameSpace + "vDesc", Formatar(notaFiscal.ValorDesconto)),
                                new XElement(nameSpace + "vOutro", Formatar(notaFiscal.ValorOutras)),
                                   new XElement(nameSpace + "vNF", notaFiscal.Valor),
                                   _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria ? PreencheDadosIbsCbsTot(notaFiscal, itensNotaFiscals) : null,
                                   _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria ? new XElement(nameSpace + "vTotDFe", Formatar(notaFiscal.Valor)) : null
                                   ),
                                 referenciadaNFCom != null ? referenciadaNFCom.ToArray() : null,
                                 new XElement(nameSpace + "infAdic",
                                    infAdFisco != "" ? new XElement(nameSpace + "infAdFisco", infAdFisco) : null,
                                    !string.IsNullOrEmpty(notaFiscal.Observacao) ? new XElement(nameSpace + "infCpl", notaFiscal.Observacao) : null),
                                 new XElement(nameSpace + "gRespTec",
                                    new XElement(nameSpace + "CNPJ", "00000000000000"),
                                    new XElement(nameSpace + "xContato", "Responsavel Tecnico"),
                                    new XElement(nameSpace + "email", "responsavel@fornecedor.example"),
                                    new XElement(nameSpace + "fone", "0000000000"))),
                                 dadosSuplementares != null ? dadosSuplementares.ToArray() : null)
                            );
            }

            // Wraps the header list. When the list is empty the XDocument simply has no root, and
            // callers receive that document rather than an exception.
            return new XDocument(cabecalhoNfcom.ToArray());

            #endregion Criando as tags de dados da nota

        }

        #endregion Gerar dados de envio
    }
}
