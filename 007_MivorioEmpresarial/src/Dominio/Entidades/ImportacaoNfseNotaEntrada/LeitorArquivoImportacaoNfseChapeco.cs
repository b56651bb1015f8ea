/*
 * Reads NFS-e XML files in the ABRASF nfse namespace into ArquivoImportacaoNfseChapeco objects,
 * from a single path or from every .xml file at the top of a folder. ObterListaNfseImportar
 * decides between file and folder. LerArquivoXml loads each document and runs four extractors in
 * turn: supplier, note header, service, then totals. A document is appended to the shared list
 * only once it is fully read. That list lives as long as the reader, so repeated calls on one
 * instance add to it and return it again.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class LeitorArquivoImportacaoNfseChapeco : ILeitorArquivoImportacaoNfse
    {
        /// <summary>
        /// Filled by LerArquivoXml and never cleared; callers receive this same instance, not a
        /// copy.
        /// </summary>
        private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

        public LeitorArquivoImportacaoNfseChapeco()
        {
            _listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
        }
        
        /// <summary>
        /// File.GetAttributes throws when the path does not exist, so a bad path fails here before
        /// any reading starts.
        /// </summary>
        private bool IsDiretorio(string arquivoDiretorio)
        {
            return File.GetAttributes(arquivoDiretorio).HasFlag(FileAttributes.Directory);
        }

        #region Metodos Auxiliares da classe

        private void LerDiretorioXml(string caminho)
        {
            if (Directory.Exists(caminho))
            {
                // Only files directly in this folder are read, not subfolders. A failure in any
                // file stops the loop, but entries already added from earlier files stay in the
                // list.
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
                // XPath queries use the prefix "Documento", bound below to the ABRASF namespace
                // URI. If the file's elements use a different namespace, every prefixed lookup
                // finds nothing.
                const string nameSpace = "Documento";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(nomeArquivo);
                XmlNamespaceManager gerenciadorNameSpace = new XmlNamespaceManager(xmlDoc.NameTable);
                gerenciadorNameSpace.AddNamespace(nameSpace, "http://www.abrasf.org.br/nfse.xsd");

                var arquivoImportacaoNfse = new ArquivoImportacaoNfseChapeco();
                ObterInformacoesFornecedor(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
                ObterInformacoesNfse(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
                ObterDadosServicoNfse(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
                ObterTotaisNfse(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);

                // Added only after all four steps finish, so a document that throws partway leaves
                // no half-filled entry, and an early failure skips the later steps.
                _listaArquivoImportacaoNfse.Add(arquivoImportacaoNfse);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, malformed XML, a null lookup or a failed
                // conversion, is rethrown as a plain Exception with only the original message; the
                // original exception is not attached.
                throw new Exception($"Erro ao ler o arquivo XML: {ex.Message}");
            }
        }

        private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseChapeco arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            // Only the first InfNfse in the document is used; without one, number, date and series
            // keep their defaults. Children are matched by XmlNode.Name, the qualified name, so a
            // prefixed x:Numero would not match.
            var node = xmlDoc.SelectSingleNode($"//{nameSpace}:InfNfse", gerenciadorNameSpace);
            if (node != null)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == "Numero")
                    {
                        if (!string.IsNullOrWhiteSpace(childNode.InnerText))
                        {
                            // Blank or whitespace-only text gives 0; non-numeric text throws and
                            // aborts the whole file.
                            arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(childNode.InnerText);
                        }
                        else
                        {
                            arquivoImportacaoNfse.NumeroDocumento = 0;
                        }
                    }

                    if (childNode.Name == "DataEmissao")
                    {
                        // Convert.ToDateTime parses using the current culture.
                        arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(childNode.InnerText);
                    }

                    if (childNode.Name == "Serie")
                    {
                        arquivoImportacaoNfse.Serie = childNode.InnerText;
                    }
                }
            }
        }

        private void ObterDadosServicoNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseChapeco arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noDeclaracaoPrestacaoServico = xmlDoc.SelectSingleNode($"//{nameSpace}:InfDeclaracaoPrestacaoServico", gerenciadorNameSpace);
            if (noDeclaracaoPrestacaoServico != null)
            {
                // The InfDeclaracaoPrestacaoServico check only gates the block; the loop walks the
                // children of the first Servico element anywhere in the document.
                foreach (XmlNode childNode in xmlDoc.SelectSingleNode($"//{nameSpace}:Servico", gerenciadorNameSpace).ChildNodes)
                {
                    if (childNode.Name == "Discriminacao")
                    {
                        // Line feeds become spaces and single quotes are dropped, e.g.
                        // "Servico\nd'agua" becomes "Servico dagua".
                        arquivoImportacaoNfse.Observacao = childNode.InnerText.Replace("\n", " ").Replace("'","");
                    }

                    // Both element names write the same field, so when both are present the later
                    // one in document order wins.
                    if (childNode.Name == "ItemListaServico" || childNode.Name == "CodigoTributacaoMunicipio")
                    {
                        arquivoImportacaoNfse.CodigoServicoArquivo = childNode.InnerText;
                    }
                }
            }
        }

        private void ObterTotaisNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseChapeco arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noInformacoesServico = xmlDoc.SelectSingleNode($"//{nameSpace}:Servico", gerenciadorNameSpace);
            if (noInformacoesServico != null)
            {
                // Looked up as a direct child of Servico; ISSRetido stays unset when it is absent.
                var issRetido = noInformacoesServico.SelectSingleNode($"{nameSpace}:IssRetido", gerenciadorNameSpace);

                if (issRetido != null)
                {
                    arquivoImportacaoNfse.DadosRetidos.ISSRetido = issRetido.InnerText;
                }

                // The leading "//" searches the whole document, not just this Servico node, and
                // takes the first Valores found.
                var valores = noInformacoesServico.SelectSingleNode($"//{nameSpace}:Valores", gerenciadorNameSpace);
                foreach (XmlNode value in valores.ChildNodes)
                {
                    if (value.Name == "Aliquota")
                    {
                        arquivoImportacaoNfse.DadosRetidos.AliquotaISS = value.SelectSingleNode($"//{nameSpace}:Aliquota", gerenciadorNameSpace) != null ? Convert.ToDouble(value.SelectSingleNode($"//{nameSpace}:Aliquota", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                    }

                    if (value.Name == "ValorIss")
                    {
                        arquivoImportacaoNfse.DadosRetidos.ValorISS = value.SelectSingleNode($"//{nameSpace}:ValorIss", gerenciadorNameSpace) != null ? Convert.ToDouble(value.SelectSingleNode($"//{nameSpace}:ValorIss", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                    }

                    if (value.Name == "ValorServicos")
                    {
                        arquivoImportacaoNfse.ValorUnitario = value.SelectSingleNode($"//{nameSpace}:ValorServicos", gerenciadorNameSpace) != null ? Convert.ToDouble(value.SelectSingleNode($"//{nameSpace}:ValorServicos", gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
                    }
                }
            }
        }

        private void ObterInformacoesFornecedor(XmlDocument xmlDoc, ref ArquivoImportacaoNfseChapeco arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
        {
            var noPrestadorServico = xmlDoc.SelectSingleNode($"//{nameSpace}:PrestadorServico", gerenciadorNameSpace);
            if (noPrestadorServico != null)
            {
                foreach (XmlNode value in noPrestadorServico.ChildNodes)
                {
                    if (value.Name == "IdentificacaoPrestador")
                    {
                        arquivoImportacaoNfse.CnpjFornecedor = value.SelectSingleNode($"//{nameSpace}:Cnpj", gerenciadorNameSpace).InnerText;
                        // The kind code depends on length after removing dots and slashes: 14
                        // digits give "2" and 11 give "1". Hyphens are not removed, so they count
                        // toward the length.
                        if (value.SelectSingleNode($"//{nameSpace}:Cnpj", gerenciadorNameSpace).InnerText.ToString().Replace(".", "").Replace("/", "").Length > 11)
                            arquivoImportacaoNfse.TipoCpfCnpj = "2";
                        else
                            arquivoImportacaoNfse.TipoCpfCnpj = "1";
                    }

                    if (value.Name == "RazaoSocial")
                    {
                        arquivoImportacaoNfse.NomeFornecedor = value.InnerText;
                    }

                    if (value.Name == "Endereco")
                    {
                        // Each lookup except Endereco and Numero searches the whole document and takes
                        // the first match, and throws if an element is missing. Endereco and Numero
                        // are read from this node's own children.
                        arquivoImportacaoNfse.EnderecoFornecedor = value.SelectSingleNode($"{nameSpace}:Endereco", gerenciadorNameSpace).InnerText;
                        arquivoImportacaoNfse.NumeroFornecedor = value.SelectSingleNode($"{nameSpace}:Numero", gerenciadorNameSpace).InnerText;
                        arquivoImportacaoNfse.BairroFornecedor = value.SelectSingleNode($"//{nameSpace}:Bairro", gerenciadorNameSpace).InnerText;
                        arquivoImportacaoNfse.CepFornecedor = value.SelectSingleNode($"//{nameSpace}:Cep", gerenciadorNameSpace).InnerText;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Treats the path as a folder when its attributes say so, otherwise as one XML file.
        /// Either way, results are appended to the list this reader already holds.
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
