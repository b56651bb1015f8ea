/*
 * Builds the NFCom XML document (model 62, nfcom namespace) for an "outras notas" record, along
 * with the IBS/CBS tax groups of its items. GerarXmlEnvioNFComOutrasNotas loads the note by its
 * posting code and builds the supplementary block and the infNFCom block. It then wraps both in an
 * NFCom root inside an XDocument. The infNFCom builder pulls company, issuer, recipient, item,
 * subscriber and series data through the injected lookup services and places each section in a
 * fixed order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System.Reflection;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Negocios.Cadastros;
using nMivorio.Utils.Extensions;
using nMivorio.Utils;

namespace Mivorio.Empresarial.Negocios.Nfe
{
    public partial class NFComunicacaoServico
    {
        /// <summary>
        /// Builds gRed only for CST "200" and returns null for any other CST; XElement skips null
        /// content, so gCBS then has no gRed child. dados is dynamic, so its members are resolved
        /// at run time. A null rate gives an empty element. Under a culture that groups with "."
        /// and uses "," for decimals, 1234.5 becomes "1.234,50" with N2, then "1234.50" after the
        /// two replaces.
        /// </summary>
        private XElement PreencheDadosGRedCbs(NotaFiscalItens item, XNamespace nameSpace, dynamic dados)
        {
			if (item.CodigoCstIbsCbs == "200")
			{
				return new XElement(nameSpace + "gRed", new object[2]
				{
					new XElement(nameSpace + "pRedAliq", (dados.AliquotaReducaoCbs == null) ? null : dados.AliquotaReducaoCbs.ToString("N2").Replace(".", "").Replace(",", ".")),
					new XElement(nameSpace + "pAliqEfet", (dados.AliquotaEfetivaCbs == null) ? null : dados.AliquotaEfetivaCbs.ToString("N2").Replace(".", "").Replace(",", "."))
				});
			}
            return null;
		}

        /// <summary>
        /// Writes the item's regular-regime CST, classification, rates and values as they are,
        /// without the N2 separator conversion used by the other builders.
        /// </summary>
        private XElement PreencheDadosGTribRegular(NotaFiscalItens item, XNamespace nameSpace)
        {
            return new XElement(nameSpace + "gTribRegular",
                new XElement(nameSpace + "CSTReg", item.CodigoCstIbsCbs),
                new XElement(nameSpace + "cClassTribReg", item.CodigoClassificacaoTributariaIbsCbs),
                new XElement(nameSpace + "pAliqEfetRegIBSUF", item.AliquotaEfetivaIbsEstadual),
                new XElement(nameSpace + "vTribRegIBSUF", item.ValorIbsEstadual),
                new XElement(nameSpace + "pAliqEfetRegIBSMun", item.AliquotaEfetivaIbsMunicipal),
                new XElement(nameSpace + "vTribRegIBSMun", item.ValorIbsMunicipal),
                new XElement(nameSpace + "pAliqEfetRegCBS", item.AliquotaEfetivaCbs),
                new XElement(nameSpace + "vTribRegCBS", item.ValorCbs)
            );
        }

        /// <summary>
        /// The credit code comes from item.Codigo, and the percentage is always zero, which formats
        /// to "0.00" under the same comma-decimal culture.
        /// </summary>
        private XElement PreencheDadosGCbsCredPres(NotaFiscalItens item, XNamespace nameSpace)
        {
            return new XElement(nameSpace + "gCBSCredPres",
                new XElement(nameSpace + "cCredPres", item.Codigo),
                new XElement(nameSpace + "pCredPres", 0.ToString("N2").Replace(".", "").Replace(",", ".")));
        }

        /// <summary>
        /// Same shape as the CBS presumed-credit group but under gIBSCredPres, again with a fixed
        /// zero percentage.
        /// </summary>
        private XElement PreencheDadosGIbsCredPres(NotaFiscalItens item, XNamespace nameSpace)
        {
            return new XElement(nameSpace + "gIBSCredPres",
                new XElement(nameSpace + "cCredPres", item.Codigo),
                new XElement(nameSpace + "pCredPres", 0.ToString("N2").Replace(".", "").Replace(",", ".")));
        }

        /// <summary>
        /// The child order is pCBS, the optional gRed and then vCBS. A null AliquotaCbs or ValorCbs
        /// leaves its element empty through the null-conditional call. gRed takes its rates from
        /// dadosCbs rather than from the item.
        /// </summary>
        private XElement PreencheDadosGCbs(NotaFiscalItens item, XNamespace nameSpace)
        {
            return new XElement(nameSpace + "gCBS",
                new XElement(nameSpace + "pCBS", item.AliquotaCbs?.ToString("N2").Replace(".", "").Replace(",", ".")),
                PreencheDadosGRedCbs(item, nameSpace, dadosCbs),
                new XElement(nameSpace + "vCBS", item.ValorCbs?.ToString("N2").Replace(".", "").Replace(",", ".")));
        }

        private XDocument GerarXmlEnvioNFComOutrasNotas(
            string chave,
            int codigoLancamento,
            int ambiente,
            string horaServidor,
            List<NotaFiscalReferenciada> notasReferenciadas = null)
        {
            // The infNFCom block is built before the root, and the root receives both finished
            // blocks.
            ObterEmpresa();
            var nota = ObterNota(codigoLancamento);

            XElement dadosSuplementares = GerarDadosSuplementares(chave, ambiente);

            XElement dadosCabecalho = GerarDadosCabecalhoXml(chave, nota, ambiente, horaServidor, notasReferenciadas);

            var nfComNode = MontarXmlPrincipal( chave, ambiente, horaServidor, nota, dadosCabecalho, dadosSuplementares);

            var doc = new XDocument(nfComNode);
            return doc;
        }

        private Empresa ObterEmpresa() =>
            _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);

        private OutrasNotasEmitidas ObterNota(int codigoLancamento) =>
            _buscaFaturamentoServico.ObterOutrasNotas(codigoLancamento);

        private Entidade ObterEmitente() =>
            _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);

        private Entidade ObterDestinatario(int codigoEntidade) =>
            _buscaEntidadeServico.BuscarEntidade(codigoEntidade);

        private List<OutrasNotasItens> ObterItensNota(int codigoLancamento) =>
            _buscaFaturamentoServico.ObterItensOutrasNotas(codigoLancamento);

        /// <summary>
        /// Returns null when there is no subscriber record or its entity code is zero or negative,
        /// so the caller leaves out the assinante section. NroTermPrinc uses the terminal number,
        /// or the contract number when the terminal is empty. In both cases the value is
        /// left-padded with zeros to at least 8 characters, so "1234" becomes "00001234". cUFPrinc
        /// is added only when Estado parses as a TCodUfIBGEEnum member and is written as that
        /// member's integer value.
        /// </summary>
        private XElement GerarDadosAssinante(int codigoEntidade)
        {
            var dadosAssinante = _dadosAssinanteRepositorio.ObterDadosAssinante(codigoEntidade);
            if (dadosAssinante == null || dadosAssinante.CodigoEntidade <= 0)
                return null;

            return new XElement(nameSpace + "assinante",
                new XElement(nameSpace + "iCodAssinante", dadosAssinante.CodigoAssinante),
                new XElement(nameSpace + "tpAssinante", 1),
                new XElement(nameSpace + "tpServUtil", dadosAssinante.NumeroTipoUtilizacao),
                new XElement(nameSpace + "nContrato", dadosAssinante.NumeroContrato),
                new XElement(nameSpace + "dContratoIni", dadosAssinante.DataInicioContrato.ToString("yyyy-MM-dd")),
                new XElement(nameSpace + "dContratoFim", dadosAssinante.DataFimContrato.ToString("yyyy-MM-dd")),
                new XElement(nameSpace + "NroTermPrinc", dadosAssinante.NumeroTerminal.IsNullOrEmpty() ? dadosAssinante.NumeroContrato.PadLeft(8, '0') : dadosAssinante.NumeroTerminal.PadLeft(8, '0')),
                Enum.TryParse(dadosAssinante.Estado, out TCodUfIBGEEnum codUf) ? new XElement(nameSpace + "cUFPrinc", (int)codUf) : null
            );
        }

        private XElement GerarDadosCabecalhoXml(
            string chave,
            OutrasNotasEmitidas nota,
            int ambiente,
            string horaServidor,
            List<NotaFiscalReferenciada> notasReferenciadas = null
            )
        {
            var empresa = ObterEmpresa();
            var nameSpace = System.Xml.Linq.XNamespace.Get("http://www.portalfiscal.inf.br/nfcom");

            var dadosEmitente = GerarEmitenteXml(ObterEmitente(), empresa.RegimeTributacao);
            var dadosDestinatario = GerarDestinatarioXml(ObterDestinatario(nota.CodigoEntidade));
            var itensNota = ObterItensNota(nota.Codigo);
            var dadosAssinante = GerarDadosAssinante(nota.CodigoEntidade);

            var dadosSubstituicao = GerarDadosSubstituicao(notasReferenciadas, nota.NumeroMotivoSubstituicaoNFCom);
            var dadosProdutos = GerarDadosProdutosXml(itensNota, empresa);

            // The loaded items are attached to the note before it is passed to
            // GerarDadosTotaisXml, so that call receives the same items used for the product
            // elements.
            nota.OutrasNotasItens = itensNota;
            var dadosTotais = GerarDadosTotaisXml(nota);

            var dadosAdicionais = GerarDadosAdicionais(nota);
            var dadosResponsavelTecnico = GerarDadosResponsavelTecnico();

            // dhEmi is the emission date formatted as yyyy-MM-dd, followed by "T" and the server
            // time string exactly as passed in.
            string horaEmissao = Convert.ToDateTime(nota.DataEmissao).ToString("yyyy-MM-dd") + "T" + horaServidor;

            var cidade = _buscaEntidadeServico.BuscarCidadeEntidade(ObterEmitente().CodigoCidade);

            // Montagem do <ide>
            var ideElement = new XElement(nameSpace + "ide",
                new XElement(nameSpace + "cUF", chave.Substring(0, 2)),
                new XElement(nameSpace + "tpAmb", ambiente),
                new XElement(nameSpace + "mod", "62"),
                new XElement(nameSpace + "serie", _buscaFaturamentoServico.ObterSerieNota(nota.Codigo).NumeroSerie),
                new XElement(nameSpace + "nNF", nota.NumeroDocumento),
                new XElement(nameSpace + "cNF", chave.Substring(36, 7)),
                new XElement(nameSpace + "cDV", chave.Substring(43, 1)),
                new XElement(nameSpace + "dhEmi", horaEmissao),
                new XElement(nameSpace + "tpEmis", chave.Substring(34, 1)),
                new XElement(nameSpace + "nSiteAutoriz", "0"),
                new XElement(nameSpace + "cMunFG", cidade.CodigoRais),
                new XElement(nameSpace + "finNFCom", nota.NumeroFinalidadeNFCom),
                new XElement(nameSpace + "tpFat", "0"),
                new XElement(nameSpace + "verProc", Assembly.GetExecutingAssembly().GetName().Version.ToString()),
                new XElement(nameSpace + "indCessaoMeiosRede", "1")
            );

            // Montagem do <infNFCom>
            return new XElement(nameSpace + "infNFCom",
                new XAttribute("versao", "1.00"),
                new XAttribute("Id", "NFCom" + chave),
                ideElement,
                new XElement(dadosEmitente),
                new XElement(dadosDestinatario),
                dadosAssinante != null ? new XElement(dadosAssinante) : null,
                dadosSubstituicao != null ? new XElement(dadosSubstituicao) : null,
                new List<XElement>(dadosProdutos),
                new XElement(dadosTotais),
                new XElement(dadosAdicionais),
                new XElement(dadosResponsavelTecnico)
            );
        }

        /// <summary>
        /// The root holds copies of the infNFCom block followed by the supplementary block. Only
        /// these two blocks are used here; the other parameters are not read.
        /// </summary>
        private XElement MontarXmlPrincipal(
            string chave, int ambiente, string horaServidor,
            OutrasNotasEmitidas nota, XElement dadosCabecalho, XElement dadosSuplementares)
        {
            return new XElement(nameSpace + "NFCom", new XElement(dadosCabecalho), new XElement(dadosSuplementares));
        }
        
    }
}
