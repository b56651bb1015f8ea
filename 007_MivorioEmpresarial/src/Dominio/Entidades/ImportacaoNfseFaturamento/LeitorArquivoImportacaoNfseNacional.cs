/*
 * Reads national-standard NFS-e XML into ArquivoImportacaoNfseNacional records that are collected
 * in one list held by the reader. The input is either a single file or every .xml file at the top
 * level of a folder. For each file, LerArquivoXml loads the document and maps the "Documento"
 * prefix to the NFS-e namespace. It then fills one record in four passes: client data from the
 * toma block, note identity and dates, service description with withheld taxes and IBS/CBS
 * classification, and finally totals with IBS/CBS amounts. Nested elements are found by walking
 * child nodes through ObterXmlNode, which returns null instead of throwing. A missing branch
 * therefore leaves text fields null and gives numeric fields the converted string "0".
 */
using nMivorio.Utils;
using Mivorio.Empresarial.Dominio.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class LeitorArquivoImportacaoNfseNacional : ILeitorArquivoImportacaoNfseFaturamento
    {
        /// <summary>
        /// Created once in the constructor and never cleared, so each ObterListaNfseImportar call
        /// appends to it and returns entries from earlier calls too; a record is added only after
        /// all four parsing passes of its file succeed.
        /// </summary>
        private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;
        public LeitorArquivoImportacaoNfseNacional()
        {
            _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
        }

        /// <summary>
        /// File.GetAttributes throws when the path does not exist, so a missing path fails here
        /// before either reading branch runs.
        /// </summary>
        private bool IsDiretorio(string arquivoDiretorio)
        {
            return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
        }
        /// <summary>
        /// Directory.GetFiles with a pattern searches only the top folder, not subfolders, and a
        /// folder that does not exist is skipped silently. Because LerArquivoXml rethrows, the
        /// first file that fails stops the loop, while the files read before it stay in the list.
        /// </summary>
        private void LerDiretorioXml(string caminho)
        {
            if (Directory.Exists(caminho))
            {
                string[] lstArquivos = Directory.GetFiles(caminho, "*.xml");

                foreach (var arquivo in lstArquivos)
                {
                    LerArquivoXml(arquivo);
                }
            }
        }

        /// <summary>
        /// Any failure while loading or in the four passes, including date or number conversion, is
        /// rethrown as a new Exception whose message carries the original one, and the half-filled
        /// record is dropped.
        /// </summary>
        private void LerArquivoXml(string nomeArquivo)
        {
            try
            {
                // The prefix is local to this reader: it is registered in the namespace manager
                // below and used by ObterXmlNodeUniversal in its XPath queries, so it does not
                // need to match any prefix used in the file.
                string nameSpace = "Documento";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(nomeArquivo);
                var nameSpaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
                nameSpaceManager.AddNamespace(nameSpace, "http://www.sped.fazenda.gov.br/nfse");
           
                ArquivoImportacaoNfseNacional arquivoImportacaoNfseNacional = new ArquivoImportacaoNfseNacional();
                ObterInformacoesCliente(xmlDoc, ref arquivoImportacaoNfseNacional, nameSpace, nameSpaceManager);
                ObterInformacoesNfse(xmlDoc, ref arquivoImportacaoNfseNacional, nameSpace, nameSpaceManager);
                ObterDadosServicoNfse(xmlDoc, ref arquivoImportacaoNfseNacional, nameSpace, nameSpaceManager);
                ObterTotaisNfse(xmlDoc, ref arquivoImportacaoNfseNacional, nameSpace, nameSpaceManager);


                _listaArquivoImportacaoNfse.Add(arquivoImportacaoNfseNacional);
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao ler o arquivo XML: {e.Message}");
            }
        }
        /// <summary>
        /// Reads the first toma element found anywhere in the document; if there is none the method
        /// returns and no client field, not even TipoCpfCnpj, is set.
        /// </summary>
        private void ObterInformacoesCliente(XmlDocument xmlDoc, ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var dadosUsuario = xmlDoc.SelectSingleNode($"//{nameSpace}:toma", gerenciadorNameSpace);
            if (dadosUsuario == null)
            {
                return;
            }
            var cpfCnpj = ObterValorNode("CNPJ", dadosUsuario);
            // CPF is read only when CNPJ is missing or blank, so a document that has both keeps
            // the CNPJ.
            if (string.IsNullOrWhiteSpace(cpfCnpj))
            {
                cpfCnpj = ObterValorNode("CPF", dadosUsuario);
            }
            
            arquivoImportacaoNfse.CpfCnpjCliente = cpfCnpj;
            arquivoImportacaoNfse.NomeCliente = ObterValorNode("xNome", dadosUsuario);
            arquivoImportacaoNfse.EmailCliente = ObterValorNode("email", dadosUsuario);
            arquivoImportacaoNfse.InscricaoMunicipal = ObterValorNode("IM", dadosUsuario);
      
            // The type is decided by length after removing dots, slashes and hyphens:
            // "12.345.678/0001-90" leaves 14 digits and gives "2", and "123.456.789-09" leaves 11
            // and gives "1"; a missing document number becomes "" and also gives "1".
            var cpfCnpjSemMascara = (cpfCnpj ?? "").Replace(".", "").Replace("/", "").Replace("-", "");
            arquivoImportacaoNfse.TipoCpfCnpj = cpfCnpjSemMascara.Length > 11 ? "2" : "1";


            // Address fields stay untouched when end is missing; CEP is read only from the endNac
            // child, so an address without endNac leaves CEP unset.
            var dadosEndereco = ObterXmlNode("end", dadosUsuario);
            if (dadosEndereco == null)
            {
                return;
            }

            arquivoImportacaoNfse.EnderecoCliente = ObterValorNode("xLgr", dadosEndereco);
            arquivoImportacaoNfse.NumeroCliente = ObterValorNode("nro", dadosEndereco);
            arquivoImportacaoNfse.ComplementoCliente = ObterValorNode("xCpl", dadosEndereco);
            arquivoImportacaoNfse.BairroCliente = ObterValorNode("xBairro", dadosEndereco);

            var dadosEnderecoNacional = ObterXmlNode("endNac", dadosEndereco);
            if (dadosEnderecoNacional != null)
            {
                arquivoImportacaoNfse.CepCliente = ObterValorNode("CEP", dadosEnderecoNacional);
            }

        }
        
        private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            // The Id attribute goes into ChaveNfse only when it starts with "NFS", with those
            // three letters cut off: "NFS123" gives "123". Any other or missing Id leaves the key
            // unset.
            var dadosInformacaoNfseNacional = ObterXmlNodeUniversal("infNFSe", xmlDoc, nameSpace, gerenciadorNameSpace);
            string idXml = dadosInformacaoNfseNacional?.Attributes["Id"]?.Value;
            if (!string.IsNullOrEmpty(idXml) && idXml.StartsWith("NFS"))
            {
                arquivoImportacaoNfse.ChaveNfse = idXml.Substring(3);
            }

            var dadosDeclaracaoPrestacaoServico = ObterXmlNodeUniversal("infDPS", xmlDoc, nameSpace, gerenciadorNameSpace);
            // Dates and series come from infDPS, but the note number comes from infNFSe, and all
            // four are read only when infDPS exists. Convert gives DateTime.MinValue or 0 for a
            // missing element, while text that cannot be parsed throws and fails the whole file.
            if (dadosDeclaracaoPrestacaoServico != null)
            {
                arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(ObterValorNode("dhEmi", dadosDeclaracaoPrestacaoServico));
                arquivoImportacaoNfse.DataCompetencia = Convert.ToDateTime(ObterValorNode("dCompet", dadosDeclaracaoPrestacaoServico));
                arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt32(ObterValorNode("nNFSe", dadosInformacaoNfseNacional));
                arquivoImportacaoNfse.Serie = ObterValorNode("serie", dadosDeclaracaoPrestacaoServico);
            }
        }
        
        private void ObterDadosServicoNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            // The lookups chain through ObterXmlNode, so a missing infDPS, serv or cServ yields
            // nulls down the path and an empty Observacao rather than an exception.
            var dadosDeclaracaoPrestacaoServico = ObterXmlNodeUniversal("infDPS", xmlDoc, nameSpace, gerenciadorNameSpace);

            var dadosServico = ObterXmlNode("serv", dadosDeclaracaoPrestacaoServico);
            var dadosCServ = ObterXmlNode("cServ", dadosServico);


            var observacao = ObterValorNode("xDescServ", dadosCServ);
            // Line breaks become spaces and single quotes are removed: "a\nb's" becomes "a bs".
            arquivoImportacaoNfse.Observacao = (observacao ?? "").Replace("\n", " ").Replace("'", "");
            arquivoImportacaoNfse.CodigoServicoArquivo = ObterValorNode("cTribNac", dadosCServ);

            // Both helpers write into the DadosRetidos and DadosIbsCbs objects held by the record.
            // The same DadosIbsCbs object later receives its totals in ObterTotaisIbsCbs, and no
            // field is written by both methods.
            ObterDadosRetidos(arquivoImportacaoNfse.DadosRetidos, dadosDeclaracaoPrestacaoServico);
            ObterDadosIbsCbs(arquivoImportacaoNfse.DadosIbsCbs, dadosDeclaracaoPrestacaoServico);
        }

        private void ObterDadosRetidos(NfseImportacaoRetidos arquivoImportacaoRetidos, XmlNode dadosDeclaracaoPrestacaoServico)
        {
            // Walks valores, trib, tribFed and piscofins under infDPS; each step tolerates a
            // missing parent and returns null.
            var dadosInformacaoValores = ObterXmlNode("valores", dadosDeclaracaoPrestacaoServico);
            var dadosInformacaoTributos = ObterXmlNode("trib", dadosInformacaoValores);
            var dadosInformacaoTributosFederal = ObterXmlNode("tribFed", dadosInformacaoTributos);
            var dadosInformacaoPisCofins = ObterXmlNode("piscofins", dadosInformacaoTributosFederal);

            // A missing tpRetPisCofins gives 0, which is in none of the three sets below, so no
            // PIS, COFINS or CSLL field is filled, and non-numeric text throws. The one code
            // decides all three taxes: 3 selects all three, while 5 selects only PIS.
            var tipoRetencaoPisCofins = ObterValorNode("tpRetPisCofins", dadosInformacaoPisCofins) != null ? Convert.ToInt32(ObterValorNode("tpRetPisCofins", dadosInformacaoPisCofins)) : 0;
            
            //retidos PIS
            var retidoPis = new HashSet<int>() { 1, 3, 4, 5, 9 }.Contains(tipoRetencaoPisCofins);

            //retidos COFINS
            var retidoCofins = new HashSet<int>() { 1, 3, 4, 6, 7 }.Contains(tipoRetencaoPisCofins);

            //retidos CSLL
            var retidoCsll = new HashSet<int>() { 1, 3, 7, 8, 9 }.Contains(tipoRetencaoPisCofins);

            if (retidoPis)
            {
                // PIS and COFINS both write ValorBaseCalculoPisCofins from the same element, so
                // the result is the same whichever block runs. When neither runs the base stays
                // unset and NfseImportacaoRetidos falls back to its default base.
                arquivoImportacaoRetidos.ValorBaseCalculoPisCofins = ConverterMoedaBrasil(ObterValorNode("vBCPisCofins", dadosInformacaoPisCofins)).ToDouble();
                arquivoImportacaoRetidos.AliquotaPIS = ConverterMoedaBrasil(ObterValorNode("pAliqPis", dadosInformacaoPisCofins)).ToDouble();
                arquivoImportacaoRetidos.ValorPIS = ConverterMoedaBrasil(ObterValorNode("vPis", dadosInformacaoPisCofins)).ToDouble();
            }

            if (retidoCofins)
            {
                arquivoImportacaoRetidos.ValorBaseCalculoPisCofins = ConverterMoedaBrasil(ObterValorNode("vBCPisCofins", dadosInformacaoPisCofins)).ToDouble();
                arquivoImportacaoRetidos.AliquotaCOFINS = ConverterMoedaBrasil(ObterValorNode("pAliqCofins", dadosInformacaoPisCofins)).ToDouble();
                arquivoImportacaoRetidos.ValorCOFINS = ConverterMoedaBrasil(ObterValorNode("vCofins", dadosInformacaoPisCofins)).ToDouble();
            }

            if (retidoCsll)
            {
                // CSLL is read from tribFed itself, not from piscofins.
                arquivoImportacaoRetidos.ValorCSLL = ConverterMoedaBrasil(ObterValorNode("vRetCSLL", dadosInformacaoTributosFederal)).ToDouble();
            }

            // IRRF is read whatever the retention code; a missing vRetIRRF becomes "0".
            arquivoImportacaoRetidos.ValorIRRF = ConverterMoedaBrasil(ObterValorNode("vRetIRRF", dadosInformacaoTributosFederal)).ToDouble();

            var dadosInformacaoTributosMunicipal = ObterXmlNode($"tribMun", dadosInformacaoTributos);
            var tipoRetencaoIss = ObterValorNode("tpRetISSQN", dadosInformacaoTributosMunicipal) != null ? Convert.ToInt32(ObterValorNode("tpRetISSQN", dadosInformacaoTributosMunicipal)) : 0;
            // Only codes above 1 mark ISS as retained; a missing tpRetISSQN counts as 0 and gives
            // "N".
            var issRetido = tipoRetencaoIss > 1;

            if (issRetido)
            {
                arquivoImportacaoRetidos.ISSRetido = "S";
                // These ISS fields are read from the valores block of infNFSe (parent of DPS/infDPS), not under trib.
                var dadosInformacaoValoresNfse = ObterXmlNode("valores", dadosDeclaracaoPrestacaoServico?.ParentNode?.ParentNode);
                arquivoImportacaoRetidos.ValorBaseCalculoISS = ConverterMoedaBrasil(ObterValorNode("vBC", dadosInformacaoValoresNfse)).ToDouble();
                arquivoImportacaoRetidos.AliquotaISS = ConverterMoedaBrasil(ObterValorNode("pAliqAplic", dadosInformacaoValoresNfse)).ToDouble();
                arquivoImportacaoRetidos.ValorISS = ConverterMoedaBrasil(ObterValorNode("vISSQN", dadosInformacaoValoresNfse)).ToDouble();
            }
            else
            {
                arquivoImportacaoRetidos.ISSRetido = "N";
            }
        }

        private void ObterDadosIbsCbs(NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs, XmlNode dadosDeclaracaoPrestacaoServico)
        {
            // Follows IBSCBS, valores, trib, gIBSCBS and gDif inside infDPS. The CST and
            // classification stay null when gIBSCBS is missing, and the deferral rates come from
            // the "0" fallback when gDif is missing.
            var dadosInformacaoDpsIbsCbs = ObterXmlNode("IBSCBS", dadosDeclaracaoPrestacaoServico);
            var dadosInformacaoValores = ObterXmlNode("valores", dadosInformacaoDpsIbsCbs);
            var dadosInformacaoTributos = ObterXmlNode("trib", dadosInformacaoValores);
            var dadosInformacaoGrupoIbsCbs = ObterXmlNode("gIBSCBS", dadosInformacaoTributos);
            var dadosInformacaoDiferiamentoIbsCbs = ObterXmlNode("gDif", dadosInformacaoGrupoIbsCbs);
            
            arquivoImportacaoIbsCbs.CodigoCstIbsCbs = ObterValorNode("CST", dadosInformacaoGrupoIbsCbs);
            arquivoImportacaoIbsCbs.CodigoClassificacaoTributariaIbsCbs = ObterValorNode("cClassTrib", dadosInformacaoGrupoIbsCbs);

            //Diferiamentos
            arquivoImportacaoIbsCbs.AliquotaDiferimentoIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("pDifMun", dadosInformacaoDiferiamentoIbsCbs)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaDiferimentoIbsEstadual = ConverterMoedaBrasil(ObterValorNode("pDifUF", dadosInformacaoDiferiamentoIbsCbs)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaDiferimentoCbs = ConverterMoedaBrasil(ObterValorNode("pDifCBS", dadosInformacaoDiferiamentoIbsCbs)).ToDecimal();
        }
        
        private void ObterTotaisNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseNacional arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            // Totals come from infNFSe. The service value is reached through its DPS child down to
            // vServPrest, and the IBS/CBS totals come from the IBSCBS child of infNFSe itself,
            // which is a different block from the IBSCBS under infDPS read earlier.
            var dadosInformacaoNfse = ObterXmlNodeUniversal("infNFSe", xmlDoc, nameSpace, gerenciadorNameSpace);

            var dadosInformacaoValores = ObterXmlNode("vServPrest", ObterXmlNode("valores", ObterXmlNode("infDPS", ObterXmlNode("DPS", dadosInformacaoNfse))));


            arquivoImportacaoNfse.ValorUnitario = ConverterMoedaBrasil(ObterValorNode("vServ", dadosInformacaoValores)).ToDouble();
            
            ObterTotaisIbsCbs(arquivoImportacaoNfse.DadosIbsCbs, dadosInformacaoNfse);

        }

        private void ObterTotaisIbsCbs(NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs, XmlNode dadosInformacaoNfse)
        {
            // One base, vBC from the valores block, feeds all three taxes. totCIBS is passed whole
            // to the CBS method because gCBS sits directly under it, while the municipal and state
            // methods get its gIBS child, which holds gIBSMunTot and gIBSUFTot.
            var dadosInformacaoIbsCbsNfse = ObterXmlNode("IBSCBS", dadosInformacaoNfse);

            var dadosInformacaoValores = ObterXmlNode("valores", dadosInformacaoIbsCbsNfse);
            var dadosInformacaoTributos = ObterXmlNode("totCIBS", dadosInformacaoIbsCbsNfse);
            var dadosInformacaoTributosMunicipal = ObterXmlNode("gIBS", dadosInformacaoTributos);
            var dadosInformacaoTributosRegulares = ObterXmlNode("gTribRegular", dadosInformacaoTributos);

            var valorBaseDecimal = ConverterMoedaBrasil(ObterValorNode("vBC", dadosInformacaoValores)).ToDecimal();

            ObterTotaisIbsMunicipal(dadosInformacaoValores, dadosInformacaoTributosMunicipal, dadosInformacaoTributosRegulares, arquivoImportacaoIbsCbs, valorBaseDecimal);
            ObterTotaisIbsEstadual(dadosInformacaoValores, dadosInformacaoTributosMunicipal, dadosInformacaoTributosRegulares, arquivoImportacaoIbsCbs, valorBaseDecimal);
            ObterTotaisCbs(dadosInformacaoValores, dadosInformacaoTributos, dadosInformacaoTributosRegulares, arquivoImportacaoIbsCbs, valorBaseDecimal);
        }

        /// <summary>
        /// Rates come from valores/mun, amounts from gIBS/gIBSMunTot, and the regular rate and
        /// amount from gTribRegular; each missing element leaves its field at the converted "0".
        /// </summary>
        private void ObterTotaisIbsMunicipal(XmlNode dadosValores, XmlNode dadosValoresIbs, XmlNode dadosTributosRegulares, NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs, decimal valorBase)
        {
            var dadosMunicipioTributos = ObterXmlNode("mun", dadosValores);
            var dadosMunicipioFinanceiro = ObterXmlNode("gIBSMunTot", dadosValoresIbs);

            // Aliquotas
            arquivoImportacaoIbsCbs.AliquotaIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("pIBSMun", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaEfetivaIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("pAliqEfetMun", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaReducaoIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("pRedAliqMun", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaRegularIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegIBSMun", dadosTributosRegulares)).ToDecimal();


            arquivoImportacaoIbsCbs.ValorBaseIbsMunicipal = valorBase;
            arquivoImportacaoIbsCbs.ValorIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("vIBSMun", dadosMunicipioFinanceiro)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorDiferimentoIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("vDifMun", dadosMunicipioFinanceiro)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorRegularIbsMunicipal = ConverterMoedaBrasil(ObterValorNode("vTribRegIBSMun", dadosTributosRegulares)).ToDecimal();
        }

        /// <summary>
        /// Same layout as the municipal method, with uf and gIBSUFTot in place of mun and
        /// gIBSMunTot.
        /// </summary>
        private void ObterTotaisIbsEstadual(XmlNode dadosValores, XmlNode dadosValoresIbs, XmlNode dadosTributosRegulares, NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs, decimal valorBase)
        {
            var dadosMunicipioTributos = ObterXmlNode("uf", dadosValores);
            var dadosMunicipioFinanceiro = ObterXmlNode("gIBSUFTot", dadosValoresIbs);

            // Aliquotas
            arquivoImportacaoIbsCbs.AliquotaIbsEstadual = ConverterMoedaBrasil(ObterValorNode("pIBSUF", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaEfetivaIbsEstadual = ConverterMoedaBrasil(ObterValorNode("pAliqEfetUF", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaReducaoIbsEstadual = ConverterMoedaBrasil(ObterValorNode("pRedAliqUF", dadosMunicipioTributos)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaRegularIbsEstadual = ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegIBSUF", dadosTributosRegulares)).ToDecimal();

            arquivoImportacaoIbsCbs.ValorBaseIbsEstadual = valorBase;
            arquivoImportacaoIbsCbs.ValorIbsEstadual = ConverterMoedaBrasil(ObterValorNode("vIBSUF", dadosMunicipioFinanceiro)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorDiferimentoIbsEstadual = ConverterMoedaBrasil(ObterValorNode("vDifUF", dadosMunicipioFinanceiro)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorRegularIbsEstadual = ConverterMoedaBrasil(ObterValorNode("vTribRegIBSUF", dadosTributosRegulares)).ToDecimal();
        }

        /// <summary>
        /// Rates come from valores/fed, and amounts come from gCBS directly under totCIBS rather
        /// than from a gIBS-style subgroup.
        /// </summary>
        private void ObterTotaisCbs(XmlNode dadosValores, XmlNode dadosTotais, XmlNode dadosTributosRegulares, NfseImportacaoItemIbsCbs arquivoImportacaoIbsCbs, decimal valorBase)
        {
            var dadosTributosFederal = ObterXmlNode("fed", dadosValores);
            var dadosFinanceiroFederal = ObterXmlNode("gCBS", dadosTotais);

            // Aliquotas
            arquivoImportacaoIbsCbs.AliquotaCbs = ConverterMoedaBrasil(ObterValorNode("pCBS", dadosTributosFederal)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaEfetivaCbs = ConverterMoedaBrasil(ObterValorNode("pAliqEfetCBS", dadosTributosFederal)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaReducaoCbs = ConverterMoedaBrasil(ObterValorNode("pRedAliqCBS", dadosTributosFederal)).ToDecimal();
            arquivoImportacaoIbsCbs.AliquotaRegularCbs = ConverterMoedaBrasil(ObterValorNode("pAliqEfeRegCBS", dadosTributosRegulares)).ToDecimal();

            arquivoImportacaoIbsCbs.ValorBaseCbs = valorBase;
            arquivoImportacaoIbsCbs.ValorCbs = ConverterMoedaBrasil(ObterValorNode("vCBS", dadosFinanceiroFederal)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorDiferimentoCbs = ConverterMoedaBrasil(ObterValorNode("vDifCBS", dadosFinanceiroFederal)).ToDecimal();
            arquivoImportacaoIbsCbs.ValorRegularCbs = ConverterMoedaBrasil(ObterValorNode("vTribRegCBS", dadosTributosRegulares)).ToDecimal();

        }
        
        /// <summary>
        /// Searches the whole document with //prefix:tag, so the first matching element wins
        /// wherever it sits; a null document returns null.
        /// </summary>
        private XmlNode ObterXmlNodeUniversal(string nomeTagAlvo, XmlDocument documentoXml, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            return documentoXml?.SelectSingleNode($"//{nameSpace}:" + nomeTagAlvo, gerenciadorNameSpace);
        }
        
        /// <summary>
        /// Looks only at direct children and compares Name, which includes any prefix, so a child
        /// written as p:serv would not match "serv". A null parent returns null, which lets callers
        /// chain lookups without checks.
        /// </summary>
        private XmlNode ObterXmlNode(string nomeTagAlvo, XmlNode nodeXml)
        {
            if (nodeXml == null)
            {
                return null;
            }
            XmlNodeList nodeFilho = nodeXml.ChildNodes;
            return nodeFilho?.Cast<XmlNode>().FirstOrDefault(x => x.Name == nomeTagAlvo);
        }
        /// <summary>
        /// Returns InnerText, so an element with children gives their concatenated text; a missing
        /// element gives null.
        /// </summary>
        private string ObterValorNode(string nomeNode, XmlNode nodeXml)
        {
            return ObterXmlNode(nomeNode, nodeXml)?.InnerText;
        }

        /// <summary>
        /// Turns each dot into a comma and maps null to "0": "12.50" becomes "12,50".
        /// </summary>
        private string ConverterMoedaBrasil(string valorNode)
        {
            return valorNode?.Replace(".", ",") ?? "0";
        }
        /// <summary>
        /// Dispatches on whether the path is a folder and returns the reader's own list, not a
        /// copy, so later calls and any changes by the caller touch the same list.
        /// </summary>
        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
        {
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

}
