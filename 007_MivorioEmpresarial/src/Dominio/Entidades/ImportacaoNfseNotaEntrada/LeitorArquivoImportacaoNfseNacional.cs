/*
 * Reads national-layout NFS-e XML files into ArquivoImportacaoNfseNacional objects collected in a
 * list that the instance keeps. The files' elements sit in a namespace registered under the alias
 * Documento. After a file is loaded, four steps run in turn. They read supplier data from emit,
 * note identity and dates from infNFSe and infDPS, service, withheld-tax and IBS/CBS rate data
 * from infDPS, and finally service and IBS/CBS totals. The steps write separate fields, so their
 * order does not change the result. Each step finds an anchor element with a namespace-aware
 * search and then walks direct children by name; a missing level yields null all the way down, and
 * ConverterMoedaBrasil turns that null into "0".
 */
using Mivorio.Empresarial.Dominio.Interfaces;

using nMivorio.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada;

public class LeitorArquivoImportacaoNfseNacional : ILeitorArquivoImportacaoNfse
{
    /// <summary>
    /// Gains one object for each file that is read in full and is returned as-is by
    /// ObterListaNfseImportar, so results from earlier calls remain in it.
    /// </summary>
    private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

    public LeitorArquivoImportacaoNfseNacional()
    {
        _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
    }

    /// <summary>
    /// A path that does not exist makes File.GetAttributes throw before any reading starts.
    /// </summary>
    private bool IsDiretorio(string arquivoDiretorio)
    {
        return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
    }

    /// <summary>
    /// Only the folder's top level is searched. A file that fails stops the loop, but objects from
    /// files already read stay in the list.
    /// </summary>
    private void LerDiretorioXml(string caminho)
    {
        if (Directory.Exists(caminho))
        {
            string[] arquivos = Directory.GetFiles(caminho, "*.xml");
            foreach (string arquivo in arquivos)
            {
                LerArquivoXml(arquivo);
            }
        }
    }

    private void LerArquivoXml(string nomeArquivo)
    {
        try
        {
            string namespaceAlias = "Documento";
            
            var documentoXml = new XmlDocument();
            documentoXml.Load(nomeArquivo);
            
            // The alias is bound to the NFS-e namespace so that XPath written as //Documento:tag
            // matches the namespaced elements; an unprefixed XPath name would not match them.
            var gerenciadorNamespace = new XmlNamespaceManager(documentoXml.NameTable);
            gerenciadorNamespace.AddNamespace(namespaceAlias, "http://www.sped.fazenda.gov.br/nfse");

            var arquivoImportacaoNfse = new ArquivoImportacaoNfseNacional();

            ObterInformacoesFornecedor(documentoXml, ref arquivoImportacaoNfse, namespaceAlias, gerenciadorNamespace);
            ObterInformacoesNfse(documentoXml, ref arquivoImportacaoNfse, namespaceAlias, gerenciadorNamespace);
            ObterDadosServicoNfse(documentoXml, ref arquivoImportacaoNfse, namespaceAlias, gerenciadorNamespace);
            ObterTotaisNfse(documentoXml, ref arquivoImportacaoNfse, namespaceAlias, gerenciadorNamespace);
            
            _listaArquivoImportacaoNfse.Add(arquivoImportacaoNfse);
        }
        catch (Exception exception)
        {
            // Every failure is rethrown as a new Exception carrying only the original message
            // after the "Erro ao ler o arquivo XML: " prefix, and the object is then not added.
            // This includes null dereferences caused by absent required elements.
            throw new Exception(string.Format("Erro ao ler o arquivo XML: {0}", exception.Message));
        }
    }

    private void ObterInformacoesNfse(XmlDocument xmlDoc,
        ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse,
        string nameSpace,
        XmlNamespaceManager gerenciadorNameSpace)
    {
        // infNFSe must be present, because its Id attribute is read without a null check on the
        // node.
        var dadosInformacaoNfse = ObterXmlNodeUniversal("infNFSe", xmlDoc, nameSpace, gerenciadorNameSpace);

        var atributoId = dadosInformacaoNfse.Attributes["Id"]?.Value;

        // The key is the Id with its leading "NFS" removed: for example, Id "NFS0123" gives
        // "0123". An Id without that prefix leaves ChaveNfse unset.
        if (!string.IsNullOrEmpty(atributoId) && atributoId.StartsWith("NFS"))
        {
            arquivoImportacaoNfse.ChaveNfse = atributoId.Substring(3);
        }

        var dadosDeclaracaoPrestacaoServico = ObterXmlNodeUniversal("infDPS", xmlDoc, nameSpace, gerenciadorNameSpace);

        if (dadosDeclaracaoPrestacaoServico != null)
        {
            // Convert returns DateTime.MinValue for a null string and 0 for a null Int64 string,
            // so an absent dhEmi, dCompet or nNFSe gives those values instead of failing. nNFSe is
            // read from infNFSe itself, not from infDPS.
            arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(ObterValorNode("dhEmi", dadosDeclaracaoPrestacaoServico));
            arquivoImportacaoNfse.DataCompetencia = Convert.ToDateTime(ObterValorNode("dCompet", dadosDeclaracaoPrestacaoServico));
            arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(ObterValorNode("nNFSe", dadosInformacaoNfse));
            arquivoImportacaoNfse.Serie = ObterValorNode("serie", dadosDeclaracaoPrestacaoServico);
        }
    }

    private void ObterDadosServicoNfse(XmlDocument xmlDoc,
        ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse,
        string nameSpace,
        XmlNamespaceManager gerenciadorNameSpace)
    {
        var dadosDeclaracaoPrestacaoServico = ObterXmlNodeUniversal("infDPS", xmlDoc, nameSpace, gerenciadorNameSpace);
        // Walks infDPS/serv/cServ. In the description, line feeds become spaces and apostrophes
        // are removed. xDescServ must exist, because Replace is called on its value.
        var dadosServicoPrestado = ObterXmlNode("serv", dadosDeclaracaoPrestacaoServico);
        var dadosDescricaoServico = ObterXmlNode("cServ", dadosServicoPrestado);
        arquivoImportacaoNfse.Observacao = ObterValorNode("xDescServ", dadosDescricaoServico).Replace("\n", " ").Replace("'", "");
        arquivoImportacaoNfse.CodigoServicoArquivo = ObterValorNode("cTribNac", dadosDescricaoServico);
        // Both helpers fill the objects already held by DadosRetidos and DadosIbsCbs rather than
        // replacing them.
        ObterDadosRetidos(arquivoImportacaoNfse.DadosRetidos, dadosDeclaracaoPrestacaoServico);
        ObterDadosIbsCbs(arquivoImportacaoNfse.DadosIbsCbs, dadosDeclaracaoPrestacaoServico);
    }

    private void ObterDadosRetidos(NfseImportacaoRetidos arquivoImportacaoRetidos,
        XmlNode dadosDeclaracaoPrestacaoServico)
    {
        // The path is infDPS/valores/trib/tribFed/piscofins; any missing level yields null nodes,
        // so the codes read as 0 and the amounts as "0".
        var dadosValores = ObterXmlNode("valores", dadosDeclaracaoPrestacaoServico);
        var dadosTributosDebito = ObterXmlNode("trib", dadosValores);
        var dadosTributosDebitoFederal = ObterXmlNode("tribFed", dadosTributosDebito);
        var dadosPisConfins = ObterXmlNode("piscofins", dadosTributosDebitoFederal);
        // An absent tpRetPisCofins counts as 0, which matches none of the sets below, so no PIS,
        // COFINS or CSLL values are copied.
        var tipoRetencaoPisCofins = ObterValorNode("tpRetPisCofins", dadosPisConfins) != null
            ? Convert.ToInt32(ObterValorNode("tpRetPisCofins", dadosPisConfins))
            : 0;
        // Each retention code turns on a fixed combination of taxes. For example, 4 copies PIS and
        // COFINS but not CSLL, 7 copies COFINS and CSLL, 9 copies PIS and CSLL, and 2 copies
        // nothing. The sets are rebuilt on every call.
        var retencaoPis = new HashSet<int> { 1, 3, 4, 5, 9 }.Contains(tipoRetencaoPisCofins);
        var retencaoCofins = new HashSet<int> { 1, 3, 4, 6, 7 }.Contains(tipoRetencaoPisCofins);
        var retencaoCsll = new HashSet<int> { 1, 3, 7, 8, 9 }.Contains(tipoRetencaoPisCofins);

        if (retencaoPis)
        {
            // Both the PIS branch and the COFINS branch write the base amount from the same
            // vBCPisCofins element, so either branch alone still sets it.
            arquivoImportacaoRetidos.ValorBaseCalculoPisCofins =
                ConverterMoedaBrasil(ObterValorNode("vBCPisCofins", dadosPisConfins)).ToDouble();
            arquivoImportacaoRetidos.AliquotaPIS =
                ConverterMoedaBrasil(ObterValorNode("pAliqPis", dadosPisConfins)).ToDouble();
            arquivoImportacaoRetidos.ValorPIS =
                ConverterMoedaBrasil(ObterValorNode("vPis", dadosPisConfins)).ToDouble();
        }

        if (retencaoCofins)
        {
            arquivoImportacaoRetidos.ValorBaseCalculoPisCofins =
                ConverterMoedaBrasil(ObterValorNode("vBCPisCofins", dadosPisConfins)).ToDouble();
            arquivoImportacaoRetidos.AliquotaCOFINS =
                ConverterMoedaBrasil(ObterValorNode("pAliqCofins", dadosPisConfins)).ToDouble();
            arquivoImportacaoRetidos.ValorCOFINS =
                ConverterMoedaBrasil(ObterValorNode("vCofins", dadosPisConfins)).ToDouble();
        }

        if (retencaoCsll)
        {
            // The CSLL value comes from tribFed itself, not from piscofins.
            arquivoImportacaoRetidos.ValorCSLL =
                ConverterMoedaBrasil(ObterValorNode("vRetCSLL", dadosTributosDebitoFederal)).ToDouble();
        }

        // IRRF is copied whatever the retention code; when vRetIRRF is absent, the converter
        // supplies "0".
        arquivoImportacaoRetidos.ValorIRRF =
            ConverterMoedaBrasil(ObterValorNode("vRetIRRF", dadosTributosDebitoFederal)).ToDouble();

        var dadosTributosDebitoMunicipal = ObterXmlNode("tribMun", dadosTributosDebito);
        var tipoRetencaoIss = ObterValorNode("tpRetISSQN", dadosTributosDebitoMunicipal) != null
            ? Convert.ToInt32(ObterValorNode("tpRetISSQN", dadosTributosDebitoMunicipal))
            : 0;

        // ISS counts as withheld only when tpRetISSQN is above 1: a value of 2 or more gives "S".
        // A value of 1, 0 or an absent element gives "N" and leaves the ISS base, rate and value
        // unset.
        if (tipoRetencaoIss > 1)
        {
            arquivoImportacaoRetidos.ISSRetido = "S";
            // These are read from the direct children of the note's "valores" (under infNFSe), not
            // from "tribMun".
            var dadosValoresNfse = ObterXmlNode("valores", dadosDeclaracaoPrestacaoServico?.ParentNode?.ParentNode);
            arquivoImportacaoRetidos.ValorBaseCalculoISS = ConverterMoedaBrasil(ObterValorNode("vBC", dadosValoresNfse)).ToDouble();
            arquivoImportacaoRetidos.AliquotaISS = ConverterMoedaBrasil(ObterValorNode("pAliqAplic", dadosValoresNfse)).ToDouble();
            arquivoImportacaoRetidos.ValorISS = ConverterMoedaBrasil(ObterValorNode("vISSQN", dadosValoresNfse)).ToDouble();
        }
        else
        {
            arquivoImportacaoRetidos.ISSRetido = "N";
        }
    }

    private void ObterDadosIbsCbs(NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs,
        XmlNode dadosDeclaracaoPrestacaoServico)
    {
        // Reads the IBS/CBS classification and deferral rates from
        // infDPS/IBSCBS/valores/trib/gIBSCBS and its gDif child. CST and cClassTrib stay null when
        // absent, while each deferral rate falls back to "0" before conversion.
        var dadosIbsCbs = ObterXmlNode("IBSCBS", dadosDeclaracaoPrestacaoServico);
        var dadosValores = ObterXmlNode("valores", dadosIbsCbs);
        var dadosTributosRegulares = ObterXmlNode("trib", dadosValores);
        var dadosGrupoIbsCbs = ObterXmlNode("gIBSCBS", dadosTributosRegulares);
        var dadosGrupoDiferimento = ObterXmlNode("gDif", dadosGrupoIbsCbs);
        
        arquivoImportacaoIbsCbs.CodigoCstIbsCbs = ObterValorNode("CST", dadosGrupoIbsCbs);
        arquivoImportacaoIbsCbs.CodigoClassificacaoTributariaIbsCbs = ObterValorNode("cClassTrib", dadosGrupoIbsCbs);

        arquivoImportacaoIbsCbs.AliquotaDiferimentoIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("pDifMun", dadosGrupoDiferimento)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaDiferimentoIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("pDifUF", dadosGrupoDiferimento)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaDiferimentoCbs =
            ConverterMoedaBrasil(ObterValorNode("pDifCBS", dadosGrupoDiferimento)).ToDecimal();
    }

    private void ObterTotaisNfse(XmlDocument xmlDoc,
        ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse, 
        string nameSpace,
        XmlNamespaceManager gerenciadorNameSpace)
    {
        var dadosInformacaoNfse = ObterXmlNodeUniversal("infNFSe", xmlDoc, nameSpace, gerenciadorNameSpace);
        
        // Descends infNFSe/DPS/infDPS/valores/vServPrest to reach vServ, which becomes
        // ValorUnitario; a missing level leaves the value converted from "0".
        var dados = ObterXmlNode("vServPrest",
            ObterXmlNode("valores",
                ObterXmlNode("infDPS",
                    ObterXmlNode("DPS", dadosInformacaoNfse))));

        arquivoImportacaoNfse.ValorUnitario =
            ConverterMoedaBrasil(ObterValorNode("vServ", dados)).ToDouble();

        // IBS/CBS totals come from infNFSe's own IBSCBS group, not from the one inside infDPS that
        // ObterDadosIbsCbs reads.
        ObterTotaisIbsCbs(arquivoImportacaoNfse.DadosIbsCbs, dadosInformacaoNfse);
    }

    private void ObterTotaisIbsCbs(NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs,
        XmlNode dadosInformacaoNfse)
    {
        // valores supplies each sphere's rates (mun, uf, fed) and the shared base vBC. totCIBS
        // supplies amounts: the municipal and state IBS totals sit under gIBS, and CBS sits under
        // gCBS directly, which is why ObterTotaisCbs receives totCIBS instead of gIBS.
        // gTribRegular supplies regular-regime rates and amounts for all three spheres.
        var dadosIbsCbs = ObterXmlNode("IBSCBS", dadosInformacaoNfse);
        var dadosValores = ObterXmlNode("valores", dadosIbsCbs);
        var dadosTotais = ObterXmlNode("totCIBS", dadosIbsCbs);
        var dadosTotaisIbs = ObterXmlNode("gIBS", dadosTotais);
        var dadosTributosRegulares = ObterXmlNode("gTribRegular", dadosTotais);

        // One base value is copied to all three spheres. For example, a vBC of 1000.00 becomes
        // "1000,00" before conversion and sets ValorBaseIbsMunicipal, ValorBaseIbsEstadual and
        // ValorBaseCbs alike.
        var valorBase = ConverterMoedaBrasil(ObterValorNode("vBC", dadosValores)).ToDecimal();

        ObterTotaisIbsMunicipal(dadosValores, dadosTotaisIbs, dadosTributosRegulares, arquivoImportacaoIbsCbs, valorBase);
        ObterTotaisIbsEstadual(dadosValores, dadosTotaisIbs, dadosTributosRegulares, arquivoImportacaoIbsCbs, valorBase);
        ObterTotaisCbs(dadosValores, dadosTotais, dadosTributosRegulares, arquivoImportacaoIbsCbs, valorBase);
    }

    /// <summary>
    /// Municipal IBS takes its rates from valores/mun, its amounts from gIBS/gIBSMunTot and its
    /// regular-regime figures from gTribRegular; each missing element is converted from "0".
    /// </summary>
    private void ObterTotaisIbsMunicipal(XmlNode dadosValores,
        XmlNode dadosValoresIbs,
        XmlNode dadosTributosRegulares,
        NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs,
        decimal valorBase)
    {
        var dadosValoresIbsMunicipal = ObterXmlNode("mun", dadosValores);
        var dadosTotaisIbsMunicipal = ObterXmlNode("gIBSMunTot", dadosValoresIbs);

        arquivoImportacaoIbsCbs.AliquotaIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("pIBSMun", dadosValoresIbsMunicipal)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaEfetivaIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfetMun", dadosValoresIbsMunicipal)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaReducaoIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("pRedAliqMun", dadosValoresIbsMunicipal)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaRegularIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegIBSMun", dadosTributosRegulares)).ToDecimal();
        
        arquivoImportacaoIbsCbs.ValorBaseIbsMunicipal = valorBase;
        arquivoImportacaoIbsCbs.ValorIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("vIBSMun", dadosTotaisIbsMunicipal)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorDiferimentoIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("vDifMun", dadosTotaisIbsMunicipal)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorRegularIbsMunicipal =
            ConverterMoedaBrasil(ObterValorNode("vTribRegIBSMun", dadosTributosRegulares)).ToDecimal();
    }
    
    /// <summary>
    /// Follows the municipal method for the state sphere, reading valores/uf and gIBS/gIBSUFTot
    /// with UF-suffixed element names.
    /// </summary>
    private void ObterTotaisIbsEstadual(XmlNode dadosValores,
        XmlNode dadosValoresIbs,
        XmlNode dadosTributosRegulares,
        NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs,
        decimal valorBase)
    {
        var dadosValoresIbsEstadual = ObterXmlNode("uf", dadosValores);
        var dadosTotaisIbsEstadual = ObterXmlNode("gIBSUFTot", dadosValoresIbs);

        arquivoImportacaoIbsCbs.AliquotaIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("pIBSUF", dadosValoresIbsEstadual)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaEfetivaIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfetUF", dadosValoresIbsEstadual)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaReducaoIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("pRedAliqUF", dadosValoresIbsEstadual)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaRegularIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegIBSUF", dadosTributosRegulares)).ToDecimal();
        
        arquivoImportacaoIbsCbs.ValorBaseIbsEstadual = valorBase;
        arquivoImportacaoIbsCbs.ValorIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("vIBSUF", dadosTotaisIbsEstadual)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorDiferimentoIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("vDifUF", dadosTotaisIbsEstadual)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorRegularIbsEstadual =
            ConverterMoedaBrasil(ObterValorNode("vTribRegIBSUF", dadosTributosRegulares)).ToDecimal();
    }

    /// <summary>
    /// Does the same for CBS, reading rates from valores/fed and amounts from totCIBS/gCBS.
    /// </summary>
    private void ObterTotaisCbs(XmlNode dadosValores,
        XmlNode dadosTotais,
        XmlNode dadosTributosRegulares,
        NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs,
        decimal valorBase)
    {
        var dadosValoresCbs = ObterXmlNode("fed", dadosValores);
        var dadosTotaisCbs = ObterXmlNode("gCBS", dadosTotais);

        arquivoImportacaoIbsCbs.AliquotaCbs =
            ConverterMoedaBrasil(ObterValorNode("pCBS", dadosValoresCbs)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaEfetivaCbs =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfetCBS", dadosValoresCbs)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaReducaoCbs =
            ConverterMoedaBrasil(ObterValorNode("pRedAliqCBS", dadosValoresCbs)).ToDecimal();
        arquivoImportacaoIbsCbs.AliquotaRegularCbs =
            ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegCBS", dadosTributosRegulares)).ToDecimal();
        
        arquivoImportacaoIbsCbs.ValorBaseCbs = valorBase;
        arquivoImportacaoIbsCbs.ValorCbs =
            ConverterMoedaBrasil(ObterValorNode("vCBS", dadosTotaisCbs)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorDiferimentoCbs =
            ConverterMoedaBrasil(ObterValorNode("vDifCBS", dadosTotaisCbs)).ToDecimal();
        arquivoImportacaoIbsCbs.ValorRegularCbs =
            ConverterMoedaBrasil(ObterValorNode("vTribRegCBS", dadosTributosRegulares)).ToDecimal();
    }

    /// <summary>
    /// The // prefix searches the whole document and returns the first match in document order. It
    /// returns null when the tag is absent or the document is null. nameSpace must be an alias
    /// registered in gerenciadorNameSpace.
    /// </summary>
    private XmlNode ObterXmlNodeUniversal(string nomeTagAlvo, XmlDocument documentoXml, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
    {
        return documentoXml?.SelectSingleNode($"//{nameSpace}:{nomeTagAlvo}", gerenciadorNameSpace);
    }

    /// <summary>
    /// Matches direct children only, by XmlNode.Name. Since Name includes any prefix, a prefixed
    /// child would not match a bare tag name. A null parent returns null at once, so chained calls
    /// can descend through missing levels without throwing.
    /// </summary>
    private XmlNode ObterXmlNode(string nomeTagAlvo, XmlNode nodeXml)
    {
        if (nodeXml == null) return null;

        var childNodes = nodeXml.ChildNodes;
        if (childNodes == null) return null;

        return childNodes.Cast<XmlNode>().FirstOrDefault(x => x.Name == nomeTagAlvo);
    }

    /// <summary>
    /// Returns the InnerText of the first direct child with that name, or null when either the
    /// child or the parent is missing.
    /// </summary>
    private string ObterValorNode(string nomeNode, XmlNode nodeXml)
    {
        return ObterXmlNode(nomeNode, nodeXml)?.InnerText;
    }

    private string ConverterMoedaBrasil(string valorNode)
    {
        return valorNode?.Replace(".", ",") ?? "0";
    }
    
    private void ObterInformacoesFornecedor(XmlDocument xmlDoc,
        ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse,
        string nameSpace,
        XmlNamespaceManager gerenciadorNameSpace)
    {
        // emit is searched for anywhere in the document; without it, the supplier fields stay
        // unset.
        var dadosInformacaoNfse = xmlDoc.SelectSingleNode($"//{nameSpace}:emit", gerenciadorNameSpace);

        if (dadosInformacaoNfse != null)
        {
            foreach (XmlNode dadosEmitente in dadosInformacaoNfse.ChildNodes)
            {
                // Only dots and slashes are removed before the length test. More than 11 remaining
                // characters sets TipoCpfCnpj to "2", otherwise "1": a 14-digit value gives "2"
                // and an 11-digit value gives "1". CnpjFornecedor itself keeps the text as
                // written.
                if (dadosEmitente.Name == "CNPJ" || dadosEmitente.Name == "CPF")
                {
                    arquivoImportacaoNfse.CnpjFornecedor = 
                        dadosEmitente.InnerText;

                    if (arquivoImportacaoNfse.CnpjFornecedor.Replace(".", "").Replace("/", "").Length > 11)
                    {
                        arquivoImportacaoNfse.TipoCpfCnpj = "2";
                    }
                    else
                    {
                        arquivoImportacaoNfse.TipoCpfCnpj = "1";
                    }
                }

                if (dadosEmitente.Name == "xNome")
                {
                    arquivoImportacaoNfse.NomeFornecedor = dadosEmitente.InnerText;
                }

                if (dadosEmitente.Name == "enderNac")
                {
                    // Each of these XPath expressions starts with //, so it searches from the
                    // document root rather than from enderNac and takes the first xLgr, nro,
                    // xBairro or CEP in document order. A missing element throws on InnerText.
                    arquivoImportacaoNfse.EnderecoFornecedor = 
                        dadosEmitente.SelectSingleNode($"//{nameSpace}:xLgr", gerenciadorNameSpace).InnerText;
                    arquivoImportacaoNfse.NumeroFornecedor = 
                        dadosEmitente.SelectSingleNode($"//{nameSpace}:nro", gerenciadorNameSpace).InnerText;
                    arquivoImportacaoNfse.BairroFornecedor = 
                        dadosEmitente.SelectSingleNode($"//{nameSpace}:xBairro", gerenciadorNameSpace).InnerText;
                    arquivoImportacaoNfse.CepFornecedor = 
                        dadosEmitente.SelectSingleNode($"//{nameSpace}:CEP", gerenciadorNameSpace).InnerText;
                }
            }
        }
    }

    public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
    {
        // A path counts as a folder only when its attributes include the Directory flag; otherwise
        // it is parsed as one XML file, whatever its extension.
        if (IsDiretorio(nomeArquivo))
        {
            LerDiretorioXml(nomeArquivo);
        }
        else
        {
            LerArquivoXml(nomeArquivo);
        }

        return _listaArquivoImportacaoNfse;
    }
}
