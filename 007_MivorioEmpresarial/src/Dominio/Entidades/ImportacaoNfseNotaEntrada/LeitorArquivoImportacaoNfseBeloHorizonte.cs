using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Interfaces;
using System.IO;
using System.Xml;


namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
	/// <summary>
	/// Reads invoices in the ABRASF layout used for Belo Horizonte. Each read invoice is added to
	/// one list kept by the instance, so every call returns the invoices from earlier calls on the
	/// same instance as well.
	/// </summary>
	public class LeitorArquivoImportacaoNfseBeloHorizonte : ILeitorArquivoImportacaoNfse
	{
		private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

		public LeitorArquivoImportacaoNfseBeloHorizonte()
		{
			_listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
		}

		private bool IsDiretorio(string arquivoDiretorio)
		{
			// Throws if the path does not exist. A missing file or folder therefore fails here,
			// before any reading starts.
			var atributos = File.GetAttributes(arquivoDiretorio);

			return (atributos & FileAttributes.Directory) == FileAttributes.Directory;
		}

		private void LerDiretorioXml(string caminho)
		{
			if (Directory.Exists(caminho))
			{
				// Only files ending in .xml at the top level of the folder are read; subfolders
				// are not searched. The first file that fails to parse stops the whole folder.
				foreach (var arquivo in Directory.GetFiles(caminho, "*.xml"))
				{
					LerArquivoXml(arquivo);
				}
			}
		}

		private void LerArquivoXml(string nomeArquivo)
		{
			try
			{
				//-- Inicializando variáveis para fazer a leitura do arquivo
				const string nameSpace = "Documento";
				// The prefix name is only a local alias for the XPath queries below; what has to
				// match the file is the namespace URI.
				var xmlDocumento = new XmlDocument();
				// With no resolver, external DTDs and entities in the file are not fetched while
				// loading.
				xmlDocumento.XmlResolver = null;
				xmlDocumento.Load(nomeArquivo);
				var gerenciadorNameSpace = new XmlNamespaceManager(xmlDocumento.NameTable);
				gerenciadorNameSpace.AddNamespace(nameSpace, "http://www.abrasf.org.br/nfse.xsd");

				var arquivoImportacaoNfse = new ArquivoImportacaoNfseBeloHorizonte();

					// The totals step has to stay last because it is the one that adds the invoice
					// to the list. The steps before it only fill in fields.
					ObterInformacoesFornecedor(xmlDocumento, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
					ObterInformacoesNfse(xmlDocumento, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
					ObterInformacoesRps(xmlDocumento, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
					ObterTotaisNfse(xmlDocumento, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
			}
			catch (Exception ex)
			{
				// Only the message of the original exception is kept; its type and stack trace are
				// lost.
				throw new Exception(string.Format("Erro ao ler o arquivo XML: {0}", ex.Message));
			}
		}

		private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseBeloHorizonte arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			// A path starting with // searches the whole document, so the first InfNfse in the
			// file is used.
			var noInformacoesNfse = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "InfNfse"), gerenciadorNameSpace);

			if (noInformacoesNfse != null)
			{
				foreach (XmlNode noInformacaoNfse in noInformacoesNfse.ChildNodes)
				{
					// The node name is compared with its prefix, so this only matches when the
					// element has no prefix in the file.
					if (noInformacaoNfse.Name == "DataEmissao")
						arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(noInformacaoNfse.InnerText).Date;
					if (noInformacaoNfse.Name == "Numero")
                    {
                        if (noInformacaoNfse.InnerText != null)
						    arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(noInformacaoNfse.InnerText.Length > 8 ? noInformacaoNfse.InnerText.Substring(((noInformacaoNfse.InnerText.Length) - 8), 8) : noInformacaoNfse.InnerText);
                        else
                            arquivoImportacaoNfse.NumeroDocumento = 0;
                    }
				}
			}
		}

		private void ObterInformacoesRps(XmlDocument xmlDoc, ref ArquivoImportacaoNfseBeloHorizonte arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			// When IdentificacaoRps is absent, the series defaults to "1". When it is present but
			// has no Serie child, the series is left unset.
			var noInformacoesRps = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "IdentificacaoRps"), gerenciadorNameSpace);

			if (noInformacoesRps != null)
			{
				foreach (XmlNode noInformacaoNfse in noInformacoesRps.ChildNodes)
				{
					if (noInformacaoNfse.Name == "Serie")
						arquivoImportacaoNfse.Serie = noInformacaoNfse.InnerText;
				}
			}
			else
			{
				//-- Se não houver a informação de serie na nfse, setar o valor de serie para "1"
				arquivoImportacaoNfse.Serie = "1";
			}
		}

		private void ObterTotaisNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseBeloHorizonte arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			// An invoice without a Servico node never reaches the list, so it is silently skipped.
			var noInformacoesServico = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Servico"), gerenciadorNameSpace);

			if (noInformacoesServico != null)
			{
				foreach (XmlNode noServico in noInformacoesServico.ChildNodes)
				{
					if (noServico.Name == "Valores")
					{
						// The dot is swapped for a comma before conversion, so "150.75" becomes
						// "150,75". The result is only right when the current culture uses a comma
						// as its decimal separator. These // lookups search the whole document,
						// not just Valores.
						arquivoImportacaoNfse.ValorUnitario = Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorServicos"), gerenciadorNameSpace).InnerText.Replace(".", ","));
						arquivoImportacaoNfse.DadosRetidos.ValorISS = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorIss"), gerenciadorNameSpace) != null ? Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorIss"), gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
						// The ISS-withheld flag stays as text. It defaults to "0" when absent.
						arquivoImportacaoNfse.DadosRetidos.ISSRetido = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "IssRetido"), gerenciadorNameSpace) != null ? noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "IssRetido"), gerenciadorNameSpace).InnerText.Replace(".", ",") : "0";
						arquivoImportacaoNfse.DadosRetidos.AliquotaISS = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Aliquota"), gerenciadorNameSpace) != null ? Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Aliquota"), gerenciadorNameSpace).InnerText.Replace(".", ",")) : 0;
					}
					if (noServico.Name == "Discriminacao")
					{
						//-- Como o arquivo de saída não reconhecerá caracter especial, foi feito essa validação
						arquivoImportacaoNfse.Observacao = noServico.InnerText.Replace("\n", " ").Replace("'", "");
					}
					if (noServico.Name == "ItemListaServico")
					{
						arquivoImportacaoNfse.CodigoServicoArquivo = noServico.InnerText;
					}
				}

				//-- Depois de passar por todas as informações do XML, ele adiciona a Lista de NFSe lidas
				_listaArquivoImportacaoNfse.Add(arquivoImportacaoNfse);
			}
		}

		private void ObterInformacoesFornecedor(XmlDocument xmlDoc, ref ArquivoImportacaoNfseBeloHorizonte arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			var noPrestadorServico = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "PrestadorServico"), gerenciadorNameSpace);

			if (noPrestadorServico != null)
			{
				foreach (XmlNode noPrestador in noPrestadorServico.ChildNodes)
				{
					//-- Caso tenha o nó de identificação do prestador, então lê os dados de CNPJ e Inscrição Municipal
					if (noPrestador.Name == "IdentificacaoPrestador")
					{
						arquivoImportacaoNfse.CnpjFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Cnpj"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.InscricaoMunicipal = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "InscricaoMunicipal"), gerenciadorNameSpace).InnerText;
						// Dots and slashes are stripped before counting. More than 11 characters
						// sets the type to "2" (14 digits for a CNPJ); 11 or fewer sets it to "1"
						// (CPF length).
						if ((noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Cnpj"), gerenciadorNameSpace).InnerText.ToString().Replace(".", "").Replace("/", "").Length) > 11)
						{
							arquivoImportacaoNfse.TipoCpfCnpj = "2";
						}
						else
						{
							arquivoImportacaoNfse.TipoCpfCnpj = "1";
						}
 					}

					//-- Caso haja o nó da Razão Social, então lê o Nome do fornecedor
					if (noPrestador.Name == "RazaoSocial")
					{
						arquivoImportacaoNfse.NomeFornecedor = noPrestador.InnerText;
					}

					//-- Caso haja o nó de endereço, faz a leitura desse nó
					if (noPrestador.Name == "Endereco")
					{
						// Every lookup in the address block except Endereco and Numero uses //, so each takes the first
						// matching element anywhere in the document. Only Complemento is optional
						// here; any other missing field throws.
						arquivoImportacaoNfse.EnderecoFornecedor = noPrestador.SelectSingleNode(string.Format("{0}:{1}", nameSpace, "Endereco"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.NumeroFornecedor = noPrestador.SelectSingleNode(string.Format(".//{0}:{1}", nameSpace, "Numero"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.ComplementoFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Complemento"), gerenciadorNameSpace) != null ? noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Complemento"), gerenciadorNameSpace).InnerText : "";
						arquivoImportacaoNfse.BairroFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Bairro"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.CepFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Cep"), gerenciadorNameSpace).InnerText;
					}

					//-- Caso haja o nó de Contato, faz a leitura desse nó
					if (noPrestador.Name == "Contato")
					{
						// Throws if Contato exists without an Email element.
						arquivoImportacaoNfse.EmailFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Email"), gerenciadorNameSpace).InnerText;
					}
				}
			}
		}

		/// <summary>
		/// The layout code is ignored by this reader.
		/// </summary>
		public IList<ArquivoImportacaoNfse> ObterListaNfseImportar(string nomeArquivo, int codigoLayout = 1)
		{
			//-- Faz a leitura do XML, independente se veio o nome de apenas um arquivo ou se veio o nome de uma pasta
			//-- Caso tenha vindo o nome de uma pasta, faz a leitura de todos os arquivos dessa pasta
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
