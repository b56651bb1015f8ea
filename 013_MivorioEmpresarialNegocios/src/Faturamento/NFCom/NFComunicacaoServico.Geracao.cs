/*
 * Builds the NFCom XML for other notes (outras notas) and the cancellation event, plus IBS/CBS
 * helpers shared with the invoice (nota fiscal) path. GerarDadosXml loads the company, issuer,
 * recipient, items and series. It sets the shared field utilizaTagsComprasGovernamentais and only
 * then builds each det, because the item builders read that field. It then assembles ide, emit,
 * dest, subscriber, substitution, items, payment, totals, additional info, technical contact and
 * the QR code group. Optional groups come back as null, and LINQ to XML drops null content, so
 * they are left out of the tree. Amounts go through Formatar, which gives two decimals in
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region Outras notas: documento de envio

        /// <summary>
        /// Monta o elemento NFCom (infNFCom e infNFComSupl) de uma outra nota, nos mesmos grupos
        /// que GerarXmlEnvioNFCom monta para a nota fiscal.
        /// </summary>
        private XElement GerarDadosXml(string chave, OutrasNotasEmitidas nota, int ambiente, string horaServidor, List<NotaFiscalReferenciada> notasReferenciadas = null)
        {
            // Company data supplies RegimeTributacao, which decides both the CRT in emit and which
            // ICMS group each item gets.
            var empresa = ObterEmpresa();
            var emitente = ObterEmitente();
            // The issuer's city is used three times: cMunFG in ide, the emit address, and the UF
            // passed to the QR code builder.
            var cidadeEmitente = _buscaEntidadeServico.BuscarCidadeEntidade(emitente.CodigoCidade);
            var destinatario = ObterDestinatario(nota.CodigoEntidade);
            // Items are loaded once and reused both for the det groups and for every sum in total,
            // so the totals match what the items carry.
            var itensNota = ObterItensNota(nota.Codigo);
            // The series may be missing; serieNota?.NumeroSerie then yields null and the serie
            // element is written empty.
            var serieNota = _buscaFaturamentoServico.ObterSerieOutrasNotas(nota.Codigo);

            // Must run before the items are built on the next line, because GerarItemOutrasNotas
            // and PreecherDadosGIbsCbs read this field to decide on gRed and gTribCompraGov. The
            // flag is on when the system setting asks for it or the current local date has reached
            // the fixed cutoff in this line.
            utilizaTagsComprasGovernamentais = _configuracaoPadraoSistema.UtilizaTagsComprasGovernamentais || DateTime.Now >= new DateTime(2027, 01, 01);

            // A recipient counts as governmental when TipoEnteGovernamental is above zero. ToList
            // builds every det before the document is assembled, so repository lookups for the
            // items happen here.
            var itens = itensNota.Select(item => GerarItemOutrasNotas(item, empresa, destinatario.TipoEnteGovernamental > 0)).ToList();

            // The key is read by position. The first two characters give cUF, position 34 gives
            // tpEmis, 36–42 give cNF, and 43 gives cDV, so a key shorter than 44 characters makes
            // Substring throw. dhEmi joins the note's date with the server time string as given.
            // Each total sums one item field, with null items adding nothing. IBSCBSTot and
            // vTotDFe appear only with the reform-schema setting on. infAdic is always written but
            // holds infCpl only when there is an observation.
            return new XElement(nameSpace + "NFCom",
                new XElement(nameSpace + "infNFCom",
                    new XAttribute("versao", "1.00"),
                    new XAttribute("Id", "NFCom" + chave),
                    new XElement(nameSpace + "ide",
                        new XElement(nameSpace + "cUF", chave.Substring(0, 2)),
                        new XElement(nameSpace + "tpAmb", ambiente),
                        new XElement(nameSpace + "mod", "62"),
                        new XElement(nameSpace + "serie", serieNota?.NumeroSerie),
                        new XElement(nameSpace + "nNF", nota.NumeroDocumento),
                        new XElement(nameSpace + "cNF", chave.Substring(36, 7)),
                        new XElement(nameSpace + "cDV", chave.Substring(43, 1)),
                        new XElement(nameSpace + "dhEmi", Convert.ToDateTime(nota.DataEmissao).ToString("yyyy-MM-dd") + "T" + horaServidor),
                        new XElement(nameSpace + "tpEmis", chave.Substring(34, 1)),
                        new XElement(nameSpace + "nSiteAutoriz", "0"),
                        new XElement(nameSpace + "cMunFG", cidadeEmitente.CodigoRais),
                        new XElement(nameSpace + "finNFCom", nota.NumeroFinalidadeNFCom),
                        new XElement(nameSpace + "tpFat", "0"),
                        new XElement(nameSpace + "verProc", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                        new XElement(nameSpace + "indCessaoMeiosRede", "1"),
                        GerarDadosGovernamentaisOutrasNotas(nota.CodigoEntidade, nota.Codigo, nota)),
                    GerarEmitenteXml(emitente, cidadeEmitente, empresa.RegimeTributacao),
                    GerarDestinatarioXml(destinatario),
                    GerarDadosAssinante(nota.CodigoEntidade),
                    GerarDadosSubstituicao(notasReferenciadas, nota.NumeroMotivoSubstituicaoNFCom),
                    itens,
                    GerarPagamentoVinculadoOutrasNotas(nota),
                    new XElement(nameSpace + "total",
                        new XElement(nameSpace + "vProd", Formatar(itensNota.Sum(i => i.ValorTotal))),
                        new XElement(nameSpace + "ICMSTot",
                            new XElement(nameSpace + "vBC", Formatar(itensNota.Sum(i => i.ValorBaseIcms))),
                            new XElement(nameSpace + "vICMS", Formatar(itensNota.Sum(i => i.ValorIcms))),
                            new XElement(nameSpace + "vICMSDeson", Formatar(0)),
                            new XElement(nameSpace + "vFCP", Formatar(itensNota.Sum(i => i.ValorFcp)))),
                        new XElement(nameSpace + "vCOFINS", Formatar(itensNota.Sum(i => i.ValorCofins))),
                        new XElement(nameSpace + "vPIS", Formatar(itensNota.Sum(i => i.ValorPis))),
                        new XElement(nameSpace + "vFUNTTEL", Formatar(itensNota.Sum(i => i.ValorFunttel))),
                        new XElement(nameSpace + "vFUST", Formatar(itensNota.Sum(i => i.ValorFust))),
                        new XElement(nameSpace + "vRetTribTot",
                            new XElement(nameSpace + "vRetPIS", Formatar(0)),
                            new XElement(nameSpace + "vRetCofins", Formatar(0)),
                            new XElement(nameSpace + "vRetCSLL", Formatar(0)),
                            new XElement(nameSpace + "vIRRF", Formatar(0))),
                        new XElement(nameSpace + "vDesc", Formatar(nota.ValorDesconto)),
                        new XElement(nameSpace + "vOutro", Formatar(nota.ValorOutras)),
                        new XElement(nameSpace + "vNF", Formatar(nota.Valor)),
                        _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria
                            ? PreencheDadosIbsCbsTot(itensNota.Select(i => new[] { i.ValorBaseIbsEstadual, i.ValorIbsEstadual, i.ValorIbsMunicipal, i.ValorCbs, i.ValorEstornoIbs, i.ValorEstornoCbs }))
                            : null,
                        _configuracaoPadraoSistema.UtilizaSchemasReformaTributaria ? new XElement(nameSpace + "vTotDFe", Formatar(nota.Valor)) : null),
                    new XElement(nameSpace + "infAdic",
                        !string.IsNullOrEmpty(nota.Observacao) ? new XElement(nameSpace + "infCpl", nota.Observacao) : null),
                    new XElement(nameSpace + "gRespTec",
                        new XElement(nameSpace + "CNPJ", "00000000000000"),
                        new XElement(nameSpace + "xContato", "Responsavel Tecnico"),
                        new XElement(nameSpace + "email", "responsavel@fornecedor.example"),
                        new XElement(nameSpace + "fone", "0000000000"))),
                GerarDadosSuplementares(chave, ambiente, cidadeEmitente.Uf));
        }

        /// <summary>
        /// Builds the emit group from the branch entity. CNPJ keeps digits only, and IE drops dots
        /// and hyphens, so "12.345-6" becomes "123456". A null IE gives an empty element.
        /// </summary>
        private XElement GerarEmitenteXml(Entidade filial, Cidade cidadeFilial, int regimeTributacao)
        {
            return new XElement(nameSpace + "emit",
                new XElement(nameSpace + "CNPJ", SomenteDigitos(filial.NumeroCPFCNPJ)),
                new XElement(nameSpace + "IE", filial.InscricaoEstadual?.Replace(".", "").Replace("-", "")),
                new XElement(nameSpace + "CRT", regimeTributacao),
                new XElement(nameSpace + "xNome", filial.Nome),
                new XElement(nameSpace + "xFant", filial.NomeFantasia),
                GerarEnderecoXml("enderEmit", filial, cidadeFilial));
        }

        /// <summary>
        /// Builds the dest group. Its address city is looked up again from the client's
        /// CodigoCidade rather than passed in.
        /// </summary>
        private XElement GerarDestinatarioXml(Entidade cliente)
        {
            // After separators are stripped, more than 11 characters means CNPJ; 11 or fewer means
            // CPF. A 14-digit document therefore goes out as CNPJ. A null document becomes an
            // empty CPF element.
            var documento = SomenteDigitos(cliente.NumeroCPFCNPJ);
            // An indicator of 3 is sent as indIEDest 9, and the IE element is omitted. Any other
            // indicator is copied as its own digits, and IE is written even when empty.
            var indicadorIe = cliente.NumeroIndicadorInscricaoEstadual.ToString();

            return new XElement(nameSpace + "dest",
                new XElement(nameSpace + "xNome", cliente.Nome),
                new XElement(nameSpace + (documento.Length > 11 ? "CNPJ" : "CPF"), documento),
                new XElement(nameSpace + "indIEDest", indicadorIe == "3" ? "9" : indicadorIe),
                indicadorIe == "3" ? null : new XElement(nameSpace + "IE", cliente.InscricaoEstadual?.Replace(".", "").Replace("-", "")),
                cliente.InscricaoMunicipal != null ? new XElement(nameSpace + "IM", cliente.InscricaoMunicipal) : null,
                GerarEnderecoXml("enderDest", cliente, _buscaEntidadeServico.BuscarCidadeEntidade(cliente.CodigoCidade)));
        }

        /// <summary>
        /// Shared by emit and dest; nomeGrupo picks the group name (enderEmit or enderDest).
        /// </summary>
        private XElement GerarEnderecoXml(string nomeGrupo, Entidade entidade, Cidade cidade)
        {
            // xLgr is skipped when null or empty; nro, xCpl, xMun and UF are skipped only when
            // null. xBairro, cMun, CEP, fone and email are always written, empty if null. CEP and
            // fone lose hyphens and dots, so "12.345-678" becomes "12345678".
            return new XElement(nameSpace + nomeGrupo,
                !string.IsNullOrEmpty(entidade.Endereco) ? new XElement(nameSpace + "xLgr", entidade.Endereco) : null,
                entidade.NumeroEndereco != null ? new XElement(nameSpace + "nro", entidade.NumeroEndereco) : null,
                entidade.DescricaoComplemento != null ? new XElement(nameSpace + "xCpl", entidade.DescricaoComplemento) : null,
                new XElement(nameSpace + "xBairro", entidade.Bairro),
                new XElement(nameSpace + "cMun", cidade.CodigoRais),
                cidade.Nome != null ? new XElement(nameSpace + "xMun", cidade.Nome) : null,
                new XElement(nameSpace + "CEP", entidade.CEP?.Replace("-", "").Replace(".", "")),
                cidade.Uf != null ? new XElement(nameSpace + "UF", cidade.Uf) : null,
                new XElement(nameSpace + "fone", entidade.Telefone?.Replace("-", "").Replace(".", "")),
                new XElement(nameSpace + "email", entidade.Email));
        }

        /// <summary>
        /// Grupo gSub da nota substituta: a chave da primeira nota referenciada e o motivo. Sem
        /// nota referenciada não há grupo.
        /// </summary>
        private XElement GerarDadosSubstituicao(List<NotaFiscalReferenciada> notasReferenciadas, int motivoSubstituicao)
        {
            // Takes the first referenced note that has a non-empty key; referenced notes without a
            // key are ignored. A null list is treated the same as an empty one.
            var notaSubstituida = notasReferenciadas?.FirstOrDefault(n => !string.IsNullOrEmpty(n.ChaveNfe));
            if (notaSubstituida == null)
                return null;

            // motSub is padded to two digits, so motive 1 is sent as "01".
            return new XElement(nameSpace + "gSub",
                new XElement(nameSpace + "chNFCom", notaSubstituida.ChaveNfe),
                new XElement(nameSpace + "motSub", motivoSubstituicao.ToString("D2")));
        }

        /// <summary>
        /// Builds one det for an item of an other note. It chooses the ICMS group by tax regime and
        /// CST, adds the optional cBenef, and adds IBSCBS when the reform settings and
        /// classification allow it.
        /// </summary>
        private XElement GerarItemOutrasNotas(OutrasNotasItens item, Empresa empresa, bool enteGovernamental)
        {
            // cClass is looked up only when the item has a Material. The material is loaded by
            // product code to get its classification code, which is then converted to int.
            var dadosItem = item.Material != null
                ? _materialRepositorio.BuscarClassificacaoMaterial(Convert.ToInt32(_materialRepositorio.BuscarMaterial(item.CodigoProduto).CodigoClassificacaoItem))
                : null;
            // The item's CME gives the nature; the code below reads its benefit operation and its
            // IBS/CBS classification code without a null check on the nature.
            var dadosNatureza = _materialRepositorio.ObterNatureza(item.CodigoCme);
            string codigoOperacaoFiscal = dadosNatureza.CodigoOperacaoFiscalBeneficio != null
                ? _materialRepositorio.ObterOperacaoFiscal(Convert.ToInt32(dadosNatureza.CodigoOperacaoFiscalBeneficio))
                : null;
            // cBenef exists only when the nature has a benefit operation; it is attached only to
            // the ICMS20 and ICMS40/51 groups.
            var beneficio = codigoOperacaoFiscal != null ? new XElement(nameSpace + "cBenef", codigoOperacaoFiscal) : null;

            // Stays null for any CST not matched below, and then the item carries no ICMS group at
            // all.
            XElement icms = null;
            // With regime 1 every item gets ICMSSN, using characters 1–2 of the CST, so "090"
            // becomes "90". In the other branches the group name follows the CST: "040" gives
            // ICMS40 and "051" gives ICMS51. CST "051" is matched only when ValorIcms is above
            // zero.
            if (empresa.RegimeTributacao == 1)
                icms = new XElement(nameSpace + "ICMSSN",
                    new XElement(nameSpace + "CST", item.CodigoSituacaoTributaria.Substring(1, 2)),
                    new XElement(nameSpace + "indSN", "1"));
            else if (item.CodigoSituacaoTributaria == "000")
                icms = new XElement(nameSpace + "ICMS00", new XElement(nameSpace + "CST", "00"),
                    new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIcms)),
                    new XElement(nameSpace + "pICMS", Formatar(item.AliquotaIcms)),
                    new XElement(nameSpace + "vICMS", Formatar(item.ValorIcms)));
            else if (item.CodigoSituacaoTributaria == "020")
                icms = new XElement(nameSpace + "ICMS20", new XElement(nameSpace + "CST", "20"),
                    new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIcms)),
                    new XElement(nameSpace + "pICMS", Formatar(item.AliquotaIcms)),
                    new XElement(nameSpace + "vICMS", Formatar(item.ValorIcms)),
                    new XElement(nameSpace + "vICMSDeson", Formatar(0)), beneficio);
            else if (item.CodigoSituacaoTributaria == "040" || (item.CodigoSituacaoTributaria == "051" && item.ValorIcms > 0))
                icms = new XElement(nameSpace + "ICMS" + item.CodigoSituacaoTributaria.Substring(1, 2),
                    new XElement(nameSpace + "CST", item.CodigoSituacaoTributaria.Substring(1, 2)),
                    new XElement(nameSpace + "vICMSDeson", Formatar(0)), beneficio);
            else if (item.CodigoSituacaoTributaria == "090")
                icms = new XElement(nameSpace + "ICMS90", new XElement(nameSpace + "CST", "90"),
                    new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIcms)),
                    new XElement(nameSpace + "pICMS", Formatar(item.AliquotaIcms)),
                    new XElement(nameSpace + "vICMS", Formatar(item.ValorIcms)));

            // The IBSCBS group is null unless every condition below holds, and it is then left out
            // of imposto.
            XElement ibsCbs = null;
            // Both the reform-schema setting and a classification code on the nature are required
            // before the classification is fetched.
            if (_configuracaoPadraoSistema.UtilizaSchemasReformaTributaria && dadosNatureza.CodigoClassificacaoTributariaIbsCbs != null)
            {
                var classificacaoTributaria = _contabilidadeRepositorio.ObterClassificacaoIbsCbs(dadosNatureza.CodigoClassificacaoTributariaIbsCbs.Value);
                // The classification's flags pick subgroups. XEstornoCredito adds gEstornoCred
                // with the item's reversal values. XIndicadorTributacao adds gIBSCBS. vIBS adds
                // the state and municipal values with null as zero, so 10.00 and null give
                // "10.00". The CBS gRed is added for CST "200" or when the governmental-purchase
                // field is on.
                if (classificacaoTributaria != null)
                    ibsCbs = new XElement(nameSpace + "IBSCBS",
                        new XElement(nameSpace + "CST", item.CodigoCstIbsCbs),
                        new XElement(nameSpace + "cClassTrib", item.CodigoClassificacaoTributariaIbsCbs),
                        item.IndicadorDoacao ? new XElement(nameSpace + "indDoacao", "1") : null,
                        classificacaoTributaria.XEstornoCredito
                            ? new XElement(nameSpace + "gEstornoCred",
                                new XElement(nameSpace + "vIBSEstCred", Formatar(item.ValorEstornoIbs)),
                                new XElement(nameSpace + "vCBSEstCred", Formatar(item.ValorEstornoCbs)))
                            : null,
                        classificacaoTributaria.XIndicadorTributacao
                            ? new XElement(nameSpace + "gIBSCBS",
                                new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIbsEstadual)),
                                new XElement(nameSpace + "gIBSUF",
                                    new XElement(nameSpace + "pIBSUF", Formatar(item.AliquotaIbsEstadual)),
                                    PreencheDadosGRedIbsEstadual(item, new { AliquotaReducao = item.AliquotaReducaoIbsEstadual, AliquotaEfetiva = item.AliquotaEfetivaIbsEstadual }),
                                    new XElement(nameSpace + "vIBSUF", Formatar(item.ValorIbsEstadual))),
                                new XElement(nameSpace + "gIBSMun",
                                    new XElement(nameSpace + "pIBSMun", Formatar(item.AliquotaIbsMunicipal)),
                                    PreencheDadosGRedIbsMunicipal(item, new { AliquotaReducao = item.AliquotaReducaoIbsMunicipal, AliquotaEfetiva = item.AliquotaEfetivaIbsMunicipal }),
                                    new XElement(nameSpace + "vIBSMun", Formatar(item.ValorIbsMunicipal))),
                                new XElement(nameSpace + "vIBS", Formatar(item.ValorIbsEstadual.GetValueOrDefault() + item.ValorIbsMunicipal.GetValueOrDefault())),
                                new XElement(nameSpace + "gCBS",
                                    new XElement(nameSpace + "pCBS", Formatar(item.AliquotaCbs)),
                                    item.CodigoCstIbsCbs == "200" || utilizaTagsComprasGovernamentais
                                        ? new XElement(nameSpace + "gRed",
                                            new XElement(nameSpace + "pRedAliq", Formatar(item.AliquotaReducaoCbs)),
                                            new XElement(nameSpace + "pAliqEfet", Formatar(item.AliquotaEfetivaCbs)))
                                        : null,
                                    new XElement(nameSpace + "vCBS", Formatar(item.ValorCbs))),
                                PreencheDadosTribGovernamentalOutrasNotas(item, enteGovernamental))
                            : null);
            }

            // nItem uses the item's own CodigoItem. Quantity and unit value use four decimals in
            // invariant culture, so 2.5 becomes "2.5000". PIS, COFINS, FUST and FUNTTEL groups
            // appear only when their value is above zero. PIS and COFINS CSTs are padded to two
            // digits.
            return new XElement(nameSpace + "det", new XAttribute("nItem", item.CodigoItem),
                new XElement(nameSpace + "prod",
                    new XElement(nameSpace + "cProd", item.CodigoProduto),
                    new XElement(nameSpace + "xProd", item.DescricaoMaterial),
                    dadosItem != null ? new XElement(nameSpace + "cClass", dadosItem.DescricaoClassificacaoItem) : null,
                    new XElement(nameSpace + "CFOP", item.DescricaoCfop?.Replace(".", "")),
                    new XElement(nameSpace + "uMed", 4),
                    new XElement(nameSpace + "qFaturada", item.Quantidade.ToString("0.0000", CultureInfo.InvariantCulture)),
                    new XElement(nameSpace + "vItem", item.ValorUnitario.ToString("0.0000", CultureInfo.InvariantCulture)),
                    new XElement(nameSpace + "vDesc", Formatar(item.ValorDescontoItem)),
                    new XElement(nameSpace + "vOutro", Formatar(item.ValorOutras)),
                    new XElement(nameSpace + "vProd", Formatar(item.ValorTotal))),
                new XElement(nameSpace + "imposto",
                    icms,
                    item.ValorPis > 0 ? new XElement(nameSpace + "PIS",
                        new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaPis.ToString("D2")),
                        new XElement(nameSpace + "vBC", Formatar(item.ValorBasePisCofins)),
                        new XElement(nameSpace + "pPIS", Formatar(item.AliquotaPis)),
                        new XElement(nameSpace + "vPIS", Formatar(item.ValorPis))) : null,
                    item.ValorCofins > 0 ? new XElement(nameSpace + "COFINS",
                        new XElement(nameSpace + "CST", item.CodigoSituacaoTributariaCofins.ToString("D2")),
                        new XElement(nameSpace + "vBC", Formatar(item.ValorBasePisCofins)),
                        new XElement(nameSpace + "pCOFINS", Formatar(item.AliquotaCofins)),
                        new XElement(nameSpace + "vCOFINS", Formatar(item.ValorCofins))) : null,
                    item.ValorFust > 0 ? new XElement(nameSpace + "FUST",
                        new XElement(nameSpace + "vBC", Formatar(item.ValorBaseFust)),
                        new XElement(nameSpace + "pFUST", Formatar(item.AliquotaFust)),
                        new XElement(nameSpace + "vFUST", Formatar(item.ValorFust))) : null,
                    item.ValorFunttel > 0 ? new XElement(nameSpace + "FUNTTEL",
                        new XElement(nameSpace + "vBC", Formatar(item.ValorBaseFunttel)),
                        new XElement(nameSpace + "pFUNTTEL", Formatar(item.AliquotaFunttel)),
                        new XElement(nameSpace + "vFUNTTEL", Formatar(item.ValorFunttel))) : null,
                    ibsCbs));
        }

        #endregion

        #region Reforma tributária (nota fiscal)

        /// <summary>
        /// Grupo gIBSCBS de um item da nota fiscal: base, IBS estadual e municipal, CBS e, para
        /// ente governamental com as tags ligadas, gTribCompraGov.
        /// </summary>
        private XElement PreecherDadosGIbsCbs(NotaFiscalItens item, bool enteGovernamental)
        {
            // gTribCompraGov depends on the utilizaTagsComprasGovernamentais field as it was last
            // set; within this file, only GerarDadosXml sets it. It repeats the effective rates
            // and the tax values already written in the UF, municipal and CBS groups.
            return new XElement(nameSpace + "gIBSCBS",
                new XElement(nameSpace + "vBC", Formatar(item.ValorBaseIbsEstadual)),
                new XElement(nameSpace + "gIBSUF",
                    new XElement(nameSpace + "pIBSUF", Formatar(item.AliquotaIbsEstadual)),
                    PreencheDadosGRedIbsEstadual(item, new { AliquotaReducao = item.AliquotaReducaoIbsEstadual, AliquotaEfetiva = item.AliquotaEfetivaIbsEstadual }),
                    new XElement(nameSpace + "vIBSUF", Formatar(item.ValorIbsEstadual))),
                new XElement(nameSpace + "gIBSMun",
                    new XElement(nameSpace + "pIBSMun", Formatar(item.AliquotaIbsMunicipal)),
                    PreencheDadosGRedIbsMunicipal(item, new { AliquotaReducao = item.AliquotaReducaoIbsMunicipal, AliquotaEfetiva = item.AliquotaEfetivaIbsMunicipal }),
                    new XElement(nameSpace + "vIBSMun", Formatar(item.ValorIbsMunicipal))),
                new XElement(nameSpace + "vIBS", Formatar(item.ValorIbsEstadual.GetValueOrDefault() + item.ValorIbsMunicipal.GetValueOrDefault())),
                PreencheDadosGCbs(item),
                enteGovernamental && utilizaTagsComprasGovernamentais
                    ? new XElement(nameSpace + "gTribCompraGov",
                        new XElement(nameSpace + "pAliqIBSUF", Formatar(item.AliquotaEfetivaIbsEstadual)),
                        new XElement(nameSpace + "vTribIBSUF", Formatar(item.ValorIbsEstadual)),
                        new XElement(nameSpace + "pAliqIBSMun", Formatar(item.AliquotaEfetivaIbsMunicipal)),
                        new XElement(nameSpace + "vTribIBSMun", Formatar(item.ValorIbsMunicipal)),
                        new XElement(nameSpace + "pAliqCBS", Formatar(item.AliquotaEfetivaCbs)),
                        new XElement(nameSpace + "vTribCBS", Formatar(item.ValorCbs)))
                    : null);
        }

        /// <summary>
        /// Adapts invoice items to the generic overload by projecting each into the six-value
        /// array, in the order that overload reads.
        /// </summary>
        private XElement PreencheDadosIbsCbsTot(NotaFiscal notaFiscal, List<NotaFiscalItens> itens)
        {
            return PreencheDadosIbsCbsTot(itens.Select(i => new[] { i.ValorBaseIbsEstadual, i.ValorIbsEstadual, i.ValorIbsMunicipal, i.ValorCbs, i.ValorEstornoIbs, i.ValorEstornoCbs }));
        }

        /// <summary>
        /// Grupo IBSCBSTot a partir dos valores de cada item, na ordem: base, IBS estadual, IBS
        /// municipal, CBS, estorno de IBS e estorno de CBS.
        /// </summary>
        private XElement PreencheDadosIbsCbsTot(IEnumerable<decimal?[]> valoresItens)
        {
            // One slot per value: base, IBS state, IBS municipal, CBS, IBS reversal, CBS reversal.
            // Each array must have at least six entries.
            var total = new decimal[6];
            // Null values add zero. For example, item bases of 100 and null, plus 50.5, total
            // 150.5, which is written as "150.50". No items gives all zeros.
            foreach (var valores in valoresItens)
                for (var i = 0; i < total.Length; i++)
                    total[i] += valores[i].GetValueOrDefault();

            // Deferred, returned and presumed-credit fields are always zero. vIBS is slots 1 plus
            // 2. gEstornoCred is written only when the two reversal totals add up to more than
            // zero.
            return new XElement(nameSpace + "IBSCBSTot",
                new XElement(nameSpace + "vBCIBSCBS", Formatar(total[0])),
                new XElement(nameSpace + "gIBS",
                    new XElement(nameSpace + "gIBSUF",
                        new XElement(nameSpace + "vDif", Formatar(0)),
                        new XElement(nameSpace + "vDevTrib", Formatar(0)),
                        new XElement(nameSpace + "vIBSUF", Formatar(total[1]))),
                    new XElement(nameSpace + "gIBSMun",
                        new XElement(nameSpace + "vDif", Formatar(0)),
                        new XElement(nameSpace + "vDevTrib", Formatar(0)),
                        new XElement(nameSpace + "vIBSMun", Formatar(total[2]))),
                    new XElement(nameSpace + "vIBS", Formatar(total[1] + total[2])),
                    new XElement(nameSpace + "vCredPres", Formatar(0)),
                    new XElement(nameSpace + "vCredPresCondSus", Formatar(0))),
                new XElement(nameSpace + "gCBS",
                    new XElement(nameSpace + "vDif", Formatar(0)),
                    new XElement(nameSpace + "vDevTrib", Formatar(0)),
                    new XElement(nameSpace + "vCBS", Formatar(total[3])),
                    new XElement(nameSpace + "vCredPres", Formatar(0)),
                    new XElement(nameSpace + "vCredPresCondSus", Formatar(0))),
                total[4] + total[5] > 0
                    ? new XElement(nameSpace + "gEstornoCred",
                        new XElement(nameSpace + "vIBSEstCred", Formatar(total[4])),
                        new XElement(nameSpace + "vCBSEstCred", Formatar(total[5])))
                    : null);
        }

        #endregion

        #region Dados suplementares e cancelamento

        /// <summary>
        /// infNFComSupl com a URL do QR Code da UF do emitente (NFComQrCodeServico).
        /// </summary>
        private XElement GerarDadosSuplementares(string chave, int ambiente, string uf)
        {
            // The QR code URL comes from the QR code service for the key, environment and issuer
            // UF; GerarDadosXml passes the issuer city's UF.
            return new XElement(nameSpace + "infNFComSupl",
                new XElement(nameSpace + "qrCodNFCom", _nfcomQrCodeServico.ObterUrl(chave, ambiente, uf)));
        }

        private XDocument GerarXmlCancelamentoNFCom(string chave, int codigoLancamento, string motivoCancelamento, int ambiente)
        {
            // The invoice is loaded only for the authorization protocol, which goes into nProt.
            var notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            return GerarXmlEventoCancelamento(chave, notaFiscal.NumeroProtocoloNfe, motivoCancelamento, ambiente);
        }

        private XDocument GerarXmlCancelamentoNFComOutrasNotas(string chave, int codigoLancamento, string motivoCancelamento, int ambiente)
        {
            // Same as the invoice path, but the protocol is read from the other note found by
            // launch code.
            var nota = ObterNota(codigoLancamento);
            return GerarXmlEventoCancelamento(chave, nota.NumeroProtocoloNfe, motivoCancelamento, ambiente);
        }

        /// <summary>
        /// Evento de cancelamento da NFCom (tpEvento 110111, sequência 1) do emitente desta filial.
        /// </summary>
        private XDocument GerarXmlEventoCancelamento(string chave, string protocolo, string motivoCancelamento, int ambiente)
        {
            // The event type appears both in the Id and in tpEvento, so both come from this one
            // constant.
            const string tipoEvento = "110111";

            // The Id is "ID", the type, the 44-character key and the sequence "001", which matches
            // nSeqEvento 1. cOrgao takes the key's first two characters. dhEvento uses local time
            // with its UTC offset, such as "-03:00". The CNPJ is the current issuer's, not one
            // read from the note.
            return new XDocument(new XElement(nameSpace + "eventoNFCom",
                new XAttribute("versao", "1.00"),
                new XElement(nameSpace + "infEvento",
                    new XAttribute("Id", "ID" + tipoEvento + chave + "001"),
                    new XElement(nameSpace + "cOrgao", chave.Substring(0, 2)),
                    new XElement(nameSpace + "tpAmb", ambiente),
                    new XElement(nameSpace + "CNPJ", SomenteDigitos(ObterEmitente().NumeroCPFCNPJ)),
                    new XElement(nameSpace + "chNFCom", chave),
                    new XElement(nameSpace + "dhEvento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                    new XElement(nameSpace + "tpEvento", tipoEvento),
                    new XElement(nameSpace + "nSeqEvento", 1),
                    new XElement(nameSpace + "detEvento",
                        new XAttribute("versaoEvento", "1.00"),
                        new XElement(nameSpace + "evCancNFCom",
                            new XElement(nameSpace + "descEvento", "Cancelamento"),
                            new XElement(nameSpace + "nProt", protocolo),
                            new XElement(nameSpace + "xJust", motivoCancelamento))))));
        }

        #endregion

        private static string Formatar(decimal? valor)
        {
            // Null stays null, which gives an empty element. Otherwise the value is written with
            // two decimals and a dot separator whatever the thread culture, so 1234.5 becomes
            // "1234.50" and 0.005 rounds to "0.01".
            return valor?.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static string SomenteDigitos(string documento)
        {
            // Removes only dots, hyphens and slashes, so "12.345/6-7" becomes "1234567" and other
            // characters such as spaces remain. Null becomes an empty string, so callers can read
            // Length safely.
            return (documento ?? "").Replace(".", "").Replace("-", "").Replace("/", "");
        }
    }
}
