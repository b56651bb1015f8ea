/*
 * Turns NFSe XML in the ABRASF namespace, from one file or every .xml file in a folder, into
 * ArquivoImportacaoNfseRioDeJaneiro records collected in one list. Each InfNfse element is copied
 * into its own XmlDocument. Four helpers then fill a fresh record from that copy: supplier, note
 * number and date, RPS series, then service totals. Only the totals step appends the record, so a
 * note without Servico is dropped. The list is never cleared, so repeated calls on one instance
 * keep growing it.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Dominio.Interfaces;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
	public class LeitorArquivoImportacaoNfseRioDeJaneiro : ILeitorArquivoImportacaoNfse
	{
		/// <summary>
		/// Records are only ever appended here, and ObterListaNfseImportar returns this same object
		/// rather than a copy.
		/// </summary>
		private readonly IList<ArquivoImportacaoNfse> _listaArquivoImportacaoNfse;

		public LeitorArquivoImportacaoNfseRioDeJaneiro()
		{
			_listaArquivoImportacaoNfse = new List<ArquivoImportacaoNfse>();
		}

		/// <summary>
		/// File.GetAttributes throws when the path does not exist, so a missing path fails here,
		/// outside the try in LerArquivoXml, and is not rewrapped.
		/// </summary>
		private bool IsDiretorio(string arquivoDiretorio)
		{
			var atributos = File.GetAttributes(arquivoDiretorio);

			return (atributos & FileAttributes.Directory) == FileAttributes.Directory;
		}

		/// <summary>
		/// Only files directly in the folder are read; subfolders are skipped. An exception from
		/// one file stops the loop, but records from files read before it stay in the list.
		/// </summary>
		private void LerDiretorioXml(string caminho)
		{
			if (Directory.Exists(caminho))
			{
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
				var xmlDocumento = new XmlDocument();
				xmlDocumento.XmlResolver = null;
				xmlDocumento.Load(nomeArquivo);
				// This first load only supplies the name table for the namespace manager; the
				// notes themselves come from the second load below.
				var gerenciadorNameSpace = new XmlNamespaceManager(xmlDocumento.NameTable);
				// The prefix is a local alias; queries match only elements whose namespace URI
				// equals this string exactly, otherwise every lookup returns null.
				gerenciadorNameSpace.AddNamespace(nameSpace, "http://www.abrasf.org.br/ABRASF/arquivos/nfse.xsd");

				foreach (XElement xelem in XDocument.Load(nomeArquivo).Descendants())
				{
					if (xelem.Name.LocalName == "InfNfse")
					{
						// Copying each InfNfse into its own document makes the helpers' // queries
						// search just that note, so a file with three InfNfse elements yields up
						// to three records.
						XmlDocument xmlDoc = new XmlDocument();
						xmlDoc.Load(xelem.CreateReader());

						var arquivoImportacaoNfse = new ArquivoImportacaoNfseRioDeJaneiro();

						// ObterTotaisNfse is the step that adds the record to the list, so it runs
						// after the other three have filled the fields.
						ObterInformacoesFornecedor(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
						ObterInformacoesNfse(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
						ObterInformacoesRps(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
						ObterTotaisNfse(xmlDoc, ref arquivoImportacaoNfse, nameSpace, gerenciadorNameSpace);
					}
					
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a missing required node or an unparsable number, surfaces
				// as a plain Exception carrying only the original message, with no inner
				// exception.
				throw new Exception(string.Format("Erro ao ler o arquivo XML: {0}", ex.Message));
			}
		}

		/// <summary>
		/// The copied document's root is InfNfse itself, so this query finds it; its direct
		/// children are then matched by Name, which includes any prefix, so only unprefixed
		/// elements match.
		/// </summary>
		private void ObterInformacoesNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseRioDeJaneiro arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			var noInformacoesNfse = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "InfNfse"), gerenciadorNameSpace);

			if (noInformacoesNfse != null)
			{
				foreach (XmlNode noInformacaoNfse in noInformacoesNfse.ChildNodes)
				{
					// Convert.ToDateTime parses with the current culture, and .Date drops the time
					// of day.
					if (noInformacaoNfse.Name == "DataEmissao")
						arquivoImportacaoNfse.DataEmissao = Convert.ToDateTime(noInformacaoNfse.InnerText).Date;
					// The whole text becomes the number, so "0201" gives 201; empty or non-digit
					// text throws FormatException.
					if (noInformacaoNfse.Name == "Numero")
						arquivoImportacaoNfse.NumeroDocumento = Convert.ToInt64(noInformacaoNfse.InnerText);
				}
			}
		}

		/// <summary>
		/// Serie falls back to "1" only when IdentificacaoRps is absent; if that node exists
		/// without a Serie child, Serie keeps the new record's starting value.
		/// </summary>
		private void ObterInformacoesRps(XmlDocument xmlDoc, ref ArquivoImportacaoNfseRioDeJaneiro arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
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

		/// <summary>
		/// Inside Valores the lookups use //, so each takes the first match anywhere in the note.
		/// ValorServicos is required and throws when missing.
		/// </summary>
		private void ObterTotaisNfse(XmlDocument xmlDoc, ref ArquivoImportacaoNfseRioDeJaneiro arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			var noInformacoesServico = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Servico"), gerenciadorNameSpace);

			if (noInformacoesServico != null)
			{
				foreach (XmlNode noServico in noInformacoesServico.ChildNodes)
				{
					if (noServico.Name == "Valores")
					{
						// The dot becomes a comma before conversion, so "150.75" becomes "150,75".
						// The text is then parsed with a culture whose decimal separator is a
						// comma.
						arquivoImportacaoNfse.ValorUnitario = Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorServicos"), gerenciadorNameSpace).InnerText.Replace(".", ","), CultureInfo.GetCultureInfo("pt-BR"));
						// ValorIss and Aliquota default to 0 when absent; an Aliquota of "5.00"
						// becomes "5,00" and parses to 5.
						arquivoImportacaoNfse.DadosRetidos.ValorISS = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorIss"), gerenciadorNameSpace) != null ? Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "ValorIss"), gerenciadorNameSpace).InnerText.Replace(".", ","), CultureInfo.GetCultureInfo("pt-BR")) : 0;
						// IssRetido stays text, with any dot turned into a comma, and defaults to
						// "0".
						arquivoImportacaoNfse.DadosRetidos.ISSRetido = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "IssRetido"), gerenciadorNameSpace) != null ? noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "IssRetido"), gerenciadorNameSpace).InnerText.Replace(".", ",") : "0";
						arquivoImportacaoNfse.DadosRetidos.AliquotaISS = noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Aliquota"), gerenciadorNameSpace) != null ? Convert.ToDouble(noServico.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Aliquota"), gerenciadorNameSpace).InnerText.Replace(".", ","), CultureInfo.GetCultureInfo("pt-BR")) : 0;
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

		/// <summary>
		/// Lookups below that begin with // start from the note's root, not from the current child,
		/// and take the first match in document order.
		/// </summary>
		private void ObterInformacoesFornecedor(XmlDocument xmlDoc, ref ArquivoImportacaoNfseRioDeJaneiro arquivoImportacaoNfse, string nameSpace, XmlNamespaceManager gerenciadorNameSpace)
		{
			var noPrestadorServico = xmlDoc.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "PrestadorServico"), gerenciadorNameSpace);

			if (noPrestadorServico != null)
			{
				foreach (XmlNode noPrestador in noPrestadorServico.ChildNodes)
				{
					//-- Caso tenha o nó de identificação do prestador, então lê os dados de CNPJ e Inscrição Municipal
					if (noPrestador.Name == "IdentificacaoPrestador")
					{
						// Cnpj and InscricaoMunicipal are required once IdentificacaoPrestador
						// exists; a missing one throws.
						arquivoImportacaoNfse.CnpjFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Cnpj"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.InscricaoMunicipal = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "InscricaoMunicipal"), gerenciadorNameSpace).InnerText;
						// Dots and slashes are stripped before counting, so "12.345.678/0001-90"
						// becomes "123456780001-90", 15 characters, giving "2"; a bare 11-digit
						// value gives "1".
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
						// Without a leading //, Endereco and Numero are direct children of this
						// Endereco node. Every address field except Complemento throws when
						// absent.
						arquivoImportacaoNfse.EnderecoFornecedor = noPrestador.SelectSingleNode(string.Format("{0}:{1}", nameSpace, "Endereco"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.NumeroFornecedor = noPrestador.SelectSingleNode(string.Format("{0}:{1}", nameSpace, "Numero"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.ComplementoFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Complemento"), gerenciadorNameSpace) != null ? noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Complemento"), gerenciadorNameSpace).InnerText : "";
						arquivoImportacaoNfse.BairroFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Bairro"), gerenciadorNameSpace).InnerText;
						arquivoImportacaoNfse.CepFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Cep"), gerenciadorNameSpace).InnerText;
					}

					//-- Caso haja o nó de Contato, faz a leitura desse nó
					if (noPrestador.Name == "Contato")
					{
						arquivoImportacaoNfse.EmailFornecedor = noPrestador.SelectSingleNode(string.Format("//{0}:{1}", nameSpace, "Email"), gerenciadorNameSpace).InnerText;
					}
				}
			}
		}

		/// <summary>
		/// Anything that is not a directory is read as one XML file. The returned list also holds
		/// records from earlier calls on this instance.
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
