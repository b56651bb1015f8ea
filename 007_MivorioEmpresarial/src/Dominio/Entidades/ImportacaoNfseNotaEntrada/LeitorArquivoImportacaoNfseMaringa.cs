/*
 * Builds NFS-e import records from Maringa XML files. ObterListaNfseImportar accepts a single file
 * or a directory, in which case each *.xml file directly inside it is read in turn. Each file
 * becomes one ArquivoImportacaoNfseMaringa filled by four passes over the same loaded XmlDocument:
 * supplier, NFS-e number and date, RPS series, then service totals. The totals pass is the one
 * that appends the record to the shared list. That list lives as long as the reader, so each call
 * adds to it and returns the same instance, including records from earlier calls.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using Mivorio.Empresarial.Enumerador;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class LeitorArquivoImportacaoNfseMaringa : ILeitorArquivoImportacaoNfse
    {
        #region Campos e Propriedades

        private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;
        private bool _consultaServicoPrestado = false;

        private readonly string origemServicoTomado = "//ConsultarNfseServicoTomadoResposta";
        private readonly string origemServicoPrestado = "//ConsultarNfseServicoPrestadoResposta";
        private readonly string infNfse = "/ListaNfse/CompNfse/Nfse/InfNfse";
        private readonly string totais = "/DeclaracaoPrestacaoServico/InfDeclaracaoPrestacaoServico/Servico";
        private readonly string rps = "/DeclaracaoPrestacaoServico/InfDeclaracaoPrestacaoServico/Rps/IdentificacaoRps";
        private readonly string prestador = "/PrestadorServico";

        #endregion Campos e Propriedades

        #region Construtores

        public LeitorArquivoImportacaoNfseMaringa()
        {
            _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
        }

        #endregion Construtores

        #region Métodos
        
        private bool IsDiretorio(string arquivoDiretorio)
        {
            // File.GetAttributes throws if the path does not exist, and this runs outside any try
            // block, so that error reaches the caller unwrapped.
            return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
        }

        private void LerDiretorioXml(string caminho)
        {
            if (Directory.Exists(caminho))
            {
                // Only the top level of the directory is searched. If one file fails, the
                // exception from LerArquivoXml ends the loop, and records from files read before
                // it stay in the list.
                var arquivos = Directory.GetFiles(caminho, "*.xml");

                foreach (var arquivo in arquivos)
                {
                    _consultaServicoPrestado = false;

                    LerArquivoXml(arquivo);
                }
            }
        }

        private void LerArquivoXml(string nomeArquivo)
        {
            try
            {
                var arquivoImportacaoNfse = new ArquivoImportacaoNfseMaringa();

                var xmlNotaFiscal = new XmlDocument();
                // XmlDocument.Load throws on a missing or malformed file; such failures and any
                // from the passes below are caught and rewrapped, and the failing file adds no
                // record.
                xmlNotaFiscal.Load(nomeArquivo);

                // The root element's name is reused as the XPath prefix and bound to the namespace
                // URI given to AddNamespace, so a root of ConsultarNfseServicoPrestadoResposta
                // makes the queries read //ConsultarNfseServicoPrestadoResposta:InfNfse; elements
                // must be in that namespace to match.
                var nameSpaceOrigem = xmlNotaFiscal.DocumentElement.Name;
                var gerenciadorNameSpace = new XmlNamespaceManager(xmlNotaFiscal.NameTable);
                gerenciadorNameSpace.AddNamespace(nameSpaceOrigem, "http://www.abrasf.org.br/nfse.xsd");

                if (nameSpaceOrigem == "ConsultarNfseServicoPrestadoResposta")
                {
                    _consultaServicoPrestado = true;
                }

                // Only ObterTotaisNfse adds the record, and only when a Servico element exists, so
                // a file without one is read but yields no record.
                ObterInformacoesFornecedor(xmlNotaFiscal, ref arquivoImportacaoNfse, nameSpaceOrigem, gerenciadorNameSpace);
                ObterInformacoesNfse(xmlNotaFiscal, ref arquivoImportacaoNfse, nameSpaceOrigem, gerenciadorNameSpace);
                ObterInformacoesRps(xmlNotaFiscal, ref arquivoImportacaoNfse, nameSpaceOrigem, gerenciadorNameSpace);
                ObterTotaisNfse(xmlNotaFiscal, ref arquivoImportacaoNfse, nameSpaceOrigem, gerenciadorNameSpace);

            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the original message text, without
                // the original as InnerException.
                throw new Exception($"Erro ao ler o arquivo XML: {ex.Message}");
            }
        }

        private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseMaringa arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            // Takes the first InfNfse in the document and compares only its direct children by
            // XmlNode.Name, the qualified name, so a child written with a prefix would not match.
            // If InfNfse is absent, DataEmissao stays DateTime.MinValue and NumeroDocumento stays
            // 0.
            var noXmlData = xmlDoc.SelectSingleNode($"//{nameSpace}:InfNfse", gerenciadorNameSpace);

            if(noXmlData != null)
            {
              foreach (XmlNode noXml in noXmlData.ChildNodes)
                {
                    if (noXml.Name == "DataEmissao")
                    {
                        // Convert.ToDateTime parses with the current culture, and .Date drops the
                        // time of day, keeping midnight of the same date.
                        arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(noXml.InnerText).Date;
                    }

                    if (noXml.Name == "Numero")
                    {
                        // A non-numeric Numero throws FormatException here, which LerArquivoXml
                        // wraps.
                        arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(noXml.InnerText);
                    }
                }
            }
        }

        private void ObterInformacoesRps(XmlDocument xmlDoc, ref ArquivoImportacaoNfseMaringa arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noXmlData = xmlDoc.SelectSingleNode($"//{nameSpace}:IdentificacaoRps", gerenciadorNameSpace);

            if (noXmlData != null)
            {
                foreach (XmlNode noXml in noXmlData.ChildNodes)
                {
                    if (noXml.Name == "Serie")
                    {
                        arquivoImportacaoNfse.Serie = noXml.InnerText;
                    }
                }
            }
            else
            {
                // With no IdentificacaoRps element the series defaults to "1"; if the element
                // exists but has no Serie child, Serie stays null.
                arquivoImportacaoNfse.Serie = "1";
            }
        }

        private void ObterTotaisNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseMaringa arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noXmlData = xmlDoc.SelectSingleNode($"//{nameSpace}:Servico", gerenciadorNameSpace);

            if (noXmlData != null)
            {
                foreach (XmlNode noXml in noXmlData.ChildNodes)
                {
                    if (noXml.Name == "Valores")
                    {
                        arquivoImportacaoNfse.ValorUnitario = noXml.SelectSingleNode($"//{nameSpace}:ValorServicos", gerenciadorNameSpace) != null ? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorServicos", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorDeducoes = noXml.SelectSingleNode($"//{nameSpace}:ValorDeducoes", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorDeducoes", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorPIS = noXml.SelectSingleNode($"//{nameSpace}:ValorPis", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorPis", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorCOFINS = noXml.SelectSingleNode($"//{nameSpace}:ValorCofins", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorCofins", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorInss = noXml.SelectSingleNode($"//{nameSpace}:ValorInss", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorInss", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorIRRF = noXml.SelectSingleNode($"//{nameSpace}:ValorIr", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorIr", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorCSLL = noXml.SelectSingleNode($"//{nameSpace}:ValorCsll", gerenciadorNameSpace) != null ? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorCsll", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.ValorISS = noXml.SelectSingleNode($"//{nameSpace}:ValorIss", gerenciadorNameSpace) != null? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:ValorIss", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                        arquivoImportacaoNfse.DadosRetidos.AliquotaISS = noXml.SelectSingleNode($"//{nameSpace}:Aliquota", gerenciadorNameSpace) != null ? Convert.ToDouble(noXml.SelectSingleNode($"//{nameSpace}:Aliquota", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                    }

                    if (noXml.Name == "IssRetido")
                    {
                        arquivoImportacaoNfse.DadosRetidos.ISSRetido = noXml.InnerText;
                    }

                    if (noXml.Name == "Discriminacao")
                    {
                        // Line feeds become spaces and apostrophes are removed; carriage returns
                        // are left in place, so "a\r\nb" becomes "a\r b".
                        arquivoImportacaoNfse.Observacao = noXml.InnerText.Replace("\n", " ").Replace("'", "");
                    }

                    if (noXml.Name == "ItemListaServico")
                    {
                        arquivoImportacaoNfse.CodigoServicoArquivo = noXml.InnerText;
                    }
                }

                // Runs once, after all children of the first Servico are processed, so each file
                // adds at most one record.
                _listaArquivoImportacaoNfse.Add(arquivoImportacaoNfse);
            }
        }

        private void ObterInformacoesFornecedor(XmlDocument xmlDoc, ref ArquivoImportacaoNfseMaringa arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noXmlData = xmlDoc.SelectSingleNode($"//{nameSpace}:PrestadorServico", gerenciadorNameSpace);

            if (noXmlData != null)
            {
                foreach (XmlNode noXml in noXmlData.ChildNodes)
                {
                    if(noXml.Name == "IdentificacaoPrestador")
                    {
                        // Cnpj and InscricaoMunicipal are searched from the document root and
                        // dereferenced without a null check, so a file lacking either throws
                        // NullReferenceException, which LerArquivoXml wraps.
                        arquivoImportacaoNfse.CnpjFornecedor = noXml.SelectSingleNode($"//{nameSpace}:Cnpj", gerenciadorNameSpace).InnerText;
                        arquivoImportacaoNfse.InscricaoMunicipal = noXml.SelectSingleNode($"//{nameSpace}:InscricaoMunicipal", gerenciadorNameSpace).InnerText;
                    }

                    if (noXml.Name == "RazaoSocial")
                    {
                        arquivoImportacaoNfse.NomeFornecedor = noXml.InnerText;
                    }

                    if (noXml.Name == "Endereco")
                    {
                        // The child element is itself named Endereco and holds a nested Endereco
                        // field; the .// path starts at the outer one and returns the first
                        // descendant with that name.
                        arquivoImportacaoNfse.EnderecoFornecedor = noXml.SelectSingleNode($".//{nameSpace}:Endereco", gerenciadorNameSpace).InnerText;
                        // The search for Numero is limited to the address block, so it gives the
                        // address number.
                        arquivoImportacaoNfse.NumeroFornecedor = noXml.SelectSingleNode($".//{nameSpace}:Numero", gerenciadorNameSpace).InnerText;
                        // Complemento, Bairro and Cep use a leading // and so match the first such
                        // element anywhere in the document. A missing Complemento gives an empty
                        // string, while a missing Bairro or Cep throws.
                        arquivoImportacaoNfse.ComplementoFornecedor = noXml.SelectSingleNode($"//{nameSpace}:Complemento", gerenciadorNameSpace)?.InnerText != null? noXml.SelectSingleNode($"//{nameSpace}:Complemento", gerenciadorNameSpace).InnerText : "";
                        arquivoImportacaoNfse.BairroFornecedor = noXml.SelectSingleNode($"//{nameSpace}:Bairro", gerenciadorNameSpace).InnerText;
                        arquivoImportacaoNfse.CepFornecedor = noXml.SelectSingleNode($"//{nameSpace}:Cep", gerenciadorNameSpace).InnerText;
                    }

                    if (noXml.Name == "Contato")
                    {
                        // Email is likewise searched document-wide and becomes an empty string
                        // when absent.
                        arquivoImportacaoNfse.EmailFornecedor = noXml != null && noXml.SelectSingleNode($"//{nameSpace}:Email", gerenciadorNameSpace)?.InnerText != null? noXml.SelectSingleNode($"//{nameSpace}:Email", gerenciadorNameSpace).InnerText : "";
                    }
                }
            }
        }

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

            // Returns the reader's own list, not a copy; calling twice on the same reader returns
            // records from both calls.
            return _listaArquivoImportacaoNfse;
        }

        #endregion Métodos
    }
}
