/*
 * Reads NFS-e XML in the national SPED namespace, either from one file or from every .xml file
 * directly inside a folder, and turns each document into an ArquivoImportacaoNfseIpm. Each
 * document passes through three extraction steps in order: invoice header and key, then client
 * data, then service values and ISS. Each step starts from the document root and returns early if
 * its anchor node is absent. Missing or malformed values fall back to defaults instead of failing:
 * 0 for numbers, today's date for dates, and empty or null for text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Mivorio.Empresarial.Dominio.Interfaces;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class LeitorArquivoImportacaoNfseIpm : ILeitorArquivoImportacaoNfseFaturamento
    {
        /// <summary>
        /// Filled by LerArquivoXml and returned as is; it is not cleared between calls, so a second
        /// call on the same instance adds to the first call's records and returns the same list
        /// object.
        /// </summary>
        private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

        public LeitorArquivoImportacaoNfseIpm()
        {
            _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
        }

		private bool IsDiretorio(string arquivoDiretorio)
		{
			// File.GetAttributes throws if the path does not exist, so a missing path fails here
			// before any reading starts.
			return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
		}
        
		private void LerDiretorioXml(string caminho)
        {
            if (Directory.Exists(caminho))
            {
                // Only .xml files directly in the folder are read, not subfolders; a file that
                // fails throws and stops the loop, leaving records from earlier files in the list.
                foreach (var file in Directory.GetFiles(caminho, "*.xml"))
                {
                    LerArquivoXml(file);
                }
            }
        }

        private void LerArquivoXml(string nomeArquivo)
        {
            try
            {
                var xmlDocument = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(nomeArquivo);

                var arquivo = new ArquivoImportacaoNfseIpm();

                // The three steps share one record through ref; the service step runs last, so its
                // values for CodigoServicoArquivo and ValorUnitario are the ones kept.
                ObterInformacoesNfse(xmlDocument, ref arquivo);
                ObterInformacoesCliente(xmlDocument, ref arquivo);
                ObterDadosServicoNfse(xmlDocument, ref arquivo);
                
                _listaArquivoImportacaoNfse.Add(arquivo);
            }
            catch (Exception ex)
            {
                // Any failure, from loading or extraction, is rethrown as a plain Exception
                // carrying only the inner message.
                throw new Exception($"Erro ao ler o arquivo XML: {ex.Message}");
            }
        }

        private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
        {
            var nsManager = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsManager.AddNamespace("nfse", "http://www.sped.fazenda.gov.br/nfse");

            // Without an infNFSe element under an NFSe root, nothing is set here, not even
            // ChaveNfse.
            var nodeInfNfse = xmlDoc.SelectSingleNode("/nfse:NFSe/nfse:infNFSe", nsManager);
            if (nodeInfNfse == null)
            {
                return;
            }

            var nodeInfDps = nodeInfNfse.SelectSingleNode("nfse:DPS/nfse:infDPS", nsManager);
            arquivoImportacaoNfse.NumeroDocumento = ConverterInteiro(ObterValorNode("nfse:nNFSe", nodeInfNfse, nsManager));

            if (nodeInfDps != null)
            {
                arquivoImportacaoNfse.Serie = ObterValorNode("nfse:serie", nodeInfDps, nsManager);
                arquivoImportacaoNfse.DataEmissao = ConverterData(ObterValorNode("nfse:dhEmi", nodeInfDps, nsManager));
                arquivoImportacaoNfse.DataCompetencia = ConverterData(ObterValorNode("nfse:dCompet", nodeInfDps, nsManager));
                arquivoImportacaoNfse.CodigoServicoArquivo = ObterValorNode("nfse:serv/nfse:cServ/nfse:cTribNac", nodeInfDps, nsManager);
                arquivoImportacaoNfse.Observacao = ObterValorNode("nfse:serv/nfse:cServ/nfse:xDescServ", nodeInfDps, nsManager) ?? "";
                arquivoImportacaoNfse.ValorUnitario = ConverterDouble(ObterValorNode("nfse:valores/nfse:vServPrest/nfse:vServ", nodeInfDps, nsManager));
            }
            
            var idNfse = nodeInfNfse.Attributes?["Id"]?.Value;
            // The Id attribute of infNFSe is the key when present and not blank; otherwise
            // ObterChaveNfse joins number, series and client document, so number 15 and series "1"
            // start the key with "151".
            arquivoImportacaoNfse.ChaveNfse = !string.IsNullOrWhiteSpace(idNfse) ? idNfse : ObterChaveNfse(arquivoImportacaoNfse);
        }

        private void ObterInformacoesCliente(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
        {
            var nsManager = ObterNamespaceNfse(xmlDoc);
            var nodeToma = xmlDoc.SelectSingleNode("/nfse:NFSe/nfse:infNFSe/nfse:DPS/nfse:infDPS/nfse:toma", nsManager);
            if (nodeToma == null)
            {
                return;
            }

            // CNPJ is tried before CPF, and the first non-blank value wins; if neither exists the
            // field becomes an empty string, not null.
            arquivoImportacaoNfse.CpfCnpjCliente = ObterPrimeiroValorNode(nodeToma, nsManager, "nfse:CNPJ", "nfse:CPF");
            arquivoImportacaoNfse.NomeCliente = ObterValorNode("nfse:xNome", nodeToma, nsManager);
            arquivoImportacaoNfse.EmailCliente = ObterValorNode("nfse:email", nodeToma, nsManager);
            arquivoImportacaoNfse.InscricaoMunicipal = ObterValorNode("nfse:IM", nodeToma, nsManager);
            
            var nodeEnd = nodeToma.SelectSingleNode("nfse:end", nsManager);
            if (nodeEnd != null)
            {
                arquivoImportacaoNfse.EnderecoCliente = ObterValorNode("nfse:xLgr", nodeEnd, nsManager);
                arquivoImportacaoNfse.NumeroCliente = ObterValorNode("nfse:nro", nodeEnd, nsManager);
                arquivoImportacaoNfse.ComplementoCliente = ObterValorNode("nfse:xCpl", nodeEnd, nsManager);
                arquivoImportacaoNfse.BairroCliente = ObterValorNode("nfse:xBairro", nodeEnd, nsManager);
                arquivoImportacaoNfse.CepCliente = ObterValorNode("nfse:endNac/nfse:CEP", nodeEnd, nsManager);
            }

            var cpfCnpj = LimparCpfCnpj(arquivoImportacaoNfse.CpfCnpjCliente);
            // After dots, slashes and hyphens are removed, more than 11 characters gives "2",
            // otherwise "1": "12.345.678/0001-90" leaves 14 characters and gives "2", while a
            // missing document gives "1".
            arquivoImportacaoNfse.TipoCpfCnpj = cpfCnpj.Length > 11 ? "2" : "1";
        }

        private void ObterDadosServicoNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
        {
            var nsManager = ObterNamespaceNfse(xmlDoc);
            var nodeInfDps = xmlDoc.SelectSingleNode("/nfse:NFSe/nfse:infNFSe/nfse:DPS/nfse:infDPS", nsManager);
            if (nodeInfDps == null)
            {
                return;
            }

            arquivoImportacaoNfse.CodigoServicoArquivo = ObterValorNode("nfse:serv/nfse:cServ/nfse:cTribNac", nodeInfDps, nsManager);
            arquivoImportacaoNfse.ValorUnitario = ConverterDouble(ObterValorNode("nfse:valores/nfse:vServPrest/nfse:vServ", nodeInfDps, nsManager));
            // AliquotaISS comes from inside the DPS, but ValorISS uses an absolute path from the
            // document root into the infNFSe totals, outside the DPS.
            arquivoImportacaoNfse.DadosRetidos.AliquotaISS = ConverterDouble(ObterValorNode("nfse:valores/nfse:trib/nfse:tribMun/nfse:pAliq", nodeInfDps, nsManager));
            arquivoImportacaoNfse.DadosRetidos.ValorISS = ConverterDouble(ObterValorNode("/nfse:NFSe/nfse:infNFSe/nfse:valores/nfse:vISSQN", xmlDoc, nsManager));

            var tpRetISSQN = ObterValorNode("nfse:valores/nfse:trib/nfse:tribMun/nfse:tpRetISSQN", nodeInfDps, nsManager);
            // Only tpRetISSQN "2" marks the ISS as withheld ("S"); any other code, or none, gives
            // "N".
            arquivoImportacaoNfse.DadosRetidos.ISSRetido = tpRetISSQN == "2" ? "S" : "N";
        }

        private string ObterChaveNfse(ArquivoImportacaoNfseIpm arquivoImportacaoNfse)
        {
            // Plain concatenation with no separator, and a null part contributes nothing to the
            // key.
            return $"{arquivoImportacaoNfse.NumeroDocumento}{arquivoImportacaoNfse.Serie}{arquivoImportacaoNfse.CpfCnpjCliente}";
        }

        private System.Xml.XmlNamespaceManager ObterNamespaceNfse(XmlDocument xmlDoc)
        {
            var nsManager = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsManager.AddNamespace("nfse", "http://www.sped.fazenda.gov.br/nfse");
            return nsManager;
        }

        private string ObterValorNode(string nomeNode, XmlNode nodeXml)
        {
            return nodeXml?.SelectSingleNode(nomeNode)?.InnerText;
        }

        private string ObterValorNode(string caminhoNode, XmlNode node, System.Xml.XmlNamespaceManager ns)
        {
            // Returns the InnerText of the first node matching the path, or null if nothing
            // matches; node itself must not be null.
            return node.SelectSingleNode(caminhoNode, ns)?.InnerText;
        }

        private string ObterPrimeiroValorNode(XmlNode node, System.Xml.XmlNamespaceManager ns, params string[] caminhosNodes)
        {
            foreach (var caminho in caminhosNodes)
            {
                var valor = ObterValorNode(caminho, node, ns);
                if (!string.IsNullOrWhiteSpace(valor))
                {
                    return valor;
                }
            }

            return string.Empty;
        }

        private int ConverterInteiro(string valor)
        {
            return int.TryParse(valor, out var retorno) ? retorno : 0;
        }

        private double ConverterDouble(string valor)
        {
            // Parsed with the invariant culture, so "1500.50" is 1500.5 on any machine locale;
            // unparsable or missing text yields 0.
            return double.TryParse(valor, NumberStyles.Float, CultureInfo.InvariantCulture, out var retorno) ? retorno : 0;
        }

        private DateTime ConverterData(string valor)
        {
            // Parsed with the current culture; a missing or unreadable date becomes today's date
            // at midnight rather than failing.
            return DateTime.TryParse(valor, out var retorno) ? retorno : DateTime.Now.Date;
        }

        private string LimparCpfCnpj(string valor)
        {
            return (valor ?? "").Replace(".", "").Replace("/", "").Replace("-", "");
        }

        public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
        {
			// A directory path reads all of its .xml files; any other existing path is loaded as a
			// single XML file.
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
