/*
 * Reads and writes database connection settings kept in an XML file whose root holds one child
 * element per connection, each named with the "conection_" prefix. Reading loads the file through
 * a LeitorXml taken from the IoC kernel, keeps the children whose names contain the prefix, and
 * maps each one's sub-elements to a ConexaoConfiguracao, decrypting the password, caixa and
 * printer values. Writing first makes sure the file exists, creating a skeleton with an empty
 * config root if needed. It then loads the file, replaces or appends the element for the
 * connection's name, and saves it back to the same path.
 */
using Ninject;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ConexaoConfiguracaoServico
    {
        #region Atributos Somente Leitura

        /// <summary>
        /// Set once in the constructor and used for every existence check, creation, load and save.
        /// </summary>
        private readonly string _caminhoArquivo;

        #endregion Atributos Somente Leitura

        #region Atributos

        private readonly CriptografiaServico _criptografia;

		#endregion

		#region Propriedades

		/// <summary>
		/// Used only to check whether the file exists and to create the empty skeleton; loading and
		/// saving the XML go through LeitorXml instead.
		/// </summary>
		public ILeitorArquivo LeitorArquivo { get; set; } = new LeitorArquivoTexto();

		#endregion

		#region Construtores

		public ConexaoConfiguracaoServico(string caminhoArquivo)
		{
			_caminhoArquivo = caminhoArquivo;
			_criptografia = new CriptografiaServico();
		}

		#endregion

		#region Métodos Privados

		/// <summary>
		/// A null value stays null and never reaches clsCrypto, so absent elements read back as
		/// null. The false flag is the reading direction; writing passes true.
		/// </summary>
		private string DescriptografarInformacao(string informacaoCriptografada)
		{
			return informacaoCriptografada != null
				? _criptografia.clsCrypto(informacaoCriptografada, false)
				: null;
		}

		/// <summary>
		/// Runs as an iterator, so the file is loaded only when enumeration starts. Any load or
		/// parse exception therefore surfaces inside the try of LerArquivoConfiguracoes. Because
		/// Contains is used, a name holding the prefix anywhere matches.
		/// </summary>
		private IEnumerable<ConexaoConfiguracao> LerArquivo()
		{
			var leitorXml = IoC.Kernel.Get<LeitorXml>();
			leitorXml.Carregar(_caminhoArquivo);

			foreach (XmlNode configuracao in leitorXml.Arquivo.DocumentElement.ChildNodes.Cast<XmlNode>()
				.Where(x => x.Name.Contains("conection_")))
			{
				yield return LerConfiguracaoConexao(configuracao);
			}
		}

		private ConexaoConfiguracao LerConfiguracaoConexao(XmlNode nodoConfiguracao)
		{
			var informacoes = nodoConfiguracao.ChildNodes.Cast<XmlNode>().ToList();
			// Returns the inner text of the first child with exactly that name, or null when there
			// is none; with duplicate names the first one wins.
			string Ler(string y) => informacoes.FirstOrDefault(x => x.Name == y)?.InnerText;
			
			// Nome removes every occurrence of the prefix, so "conection_Loja1" gives "Loja1". The
			// two numeric codes become 0 when absent, but int.Parse throws on empty or non-numeric
			// text.
			return new ConexaoConfiguracao
			{
				Nome = nodoConfiguracao.Name.Replace("conection_", ""),
				NomeBanco = Ler("bd"),
				NomeUsuario = Ler("user"),
				SenhaBanco = DescriptografarInformacao(Ler("password")),
				Servidor = Ler("ip"),
				AmbientePAF = TratarValorAmbientePafEcf(Ler("ambientepaf")),
				CodigoCaixa = TratarCodigoCaixa(DescriptografarInformacao(Ler("caixa"))),
				NomeImpressoraNaoFiscal = DescriptografarInformacao(Ler("impressora_nf")),
				CodigoExecucaoBancoDadosPafNfce = Ler("codigo_execucao_banco_dados_paf_nfce") == null ? 0 : int.Parse(Ler("codigo_execucao_banco_dados_paf_nfce")),
				CodigoLocalBancoDadosPafNfce = Ler("codigo_local_banco_dados_paf_nfce") == null ? 0 : int.Parse(Ler("codigo_local_banco_dados_paf_nfce")),
				DadosEmpresaContratadaPafNfce = Ler("dados_empresa_contratada_paf_nfce")
			};
		}

        /// <summary>
        /// Any value that is null, empty or has a non-digit character becomes "0". For example, "2"
        /// gives (AmbientePAF)2, while "-1" and "abc" give 0. The number is not checked against the
        /// defined enum members, and digits beyond int range make int.Parse throw.
        /// </summary>
        private AmbientePAF TratarValorAmbientePafEcf(string ambientePAF)
        {
            return (AmbientePAF)int.Parse(!string.IsNullOrEmpty(ambientePAF) && !ambientePAF.ToString().Any(x => !char.IsDigit(x)) ? ambientePAF : "0");
        }
        private int? TratarCodigoCaixa(string codigoCaixa)
        {
            // Receives the already decrypted text; null or empty gives null, and any other value
            // must parse as an int or an exception is thrown.
            return (codigoCaixa == String.Empty || codigoCaixa == null) ? null : int.Parse(codigoCaixa);
        }
        /// <summary>
        /// Writes a declaration and an empty config root, so a later load has a DocumentElement to
        /// append connections to.
        /// </summary>
        private void CriarArquivo()
		{
			using (var gravadorArquivo = LeitorArquivo.CriarArquivo(_caminhoArquivo))
			{
				 gravadorArquivo.GravarLinha(@"<?xml version=""1.0"" encoding=""utf-8""?>");
				 gravadorArquivo.GravarLinha(@"<config>");
				 gravadorArquivo.GravarLinha(@"</config>");
			}
		}

		private XmlNode CriarNodoNovaConfiguracao(ConexaoConfiguracao conexao, XmlElement novoNodo)
        {
            // Setting InnerXml replaces any children of the new element with the serialized
            // fields.
            novoNodo.InnerXml = RetornarXmlConfiguracao(conexao);
            return novoNodo;
        }
        
        /// <summary>
        /// Plain text fields are escaped with SecurityElement.Escape, while encrypted values and
        /// numbers are inserted as they are. The caixa and the three PAF-NFC-e fields are written
        /// only when CodigoCaixa has a value. Otherwise they are left out and read back as null or
        /// 0. Element order does not matter, because reading looks elements up by name.
        /// </summary>
        private string RetornarXmlConfiguracao(ConexaoConfiguracao conexao)
        {
            var conexaoXml = new StringBuilder();

            conexaoXml.Append(@"<ip>"+ SecurityElement.Escape(conexao.Servidor) +"</ip>");
            conexaoXml.Append(@"<bd>" + SecurityElement.Escape(conexao.NomeBanco) + "</bd>");
            conexaoXml.Append(@"<user>" + SecurityElement.Escape(conexao.NomeUsuario) + "</user>");
            conexaoXml.Append(@"<password>" + _criptografia.clsCrypto(conexao.SenhaBanco, true) + "</password>");

            conexaoXml.Append(@"<ambientepaf>"+ (int)conexao.AmbientePAF + "</ambientepaf>");

			if (conexao.CodigoCaixa != null)
            { 
				conexaoXml.Append(@"<caixa>" + _criptografia.clsCrypto(conexao.CodigoCaixa.Value.ToString(), true) + "</caixa>");
                conexaoXml.Append(@"<codigo_local_banco_dados_paf_nfce>" + conexao.CodigoLocalBancoDadosPafNfce + "</codigo_local_banco_dados_paf_nfce>");
                conexaoXml.Append(@"<codigo_execucao_banco_dados_paf_nfce>" + conexao.CodigoExecucaoBancoDadosPafNfce + "</codigo_execucao_banco_dados_paf_nfce>");
                conexaoXml.Append(@"<dados_empresa_contratada_paf_nfce>" + SecurityElement.Escape(conexao.DadosEmpresaContratadaPafNfce) + "</dados_empresa_contratada_paf_nfce>");
            }
            
            conexaoXml.Append(@"<impressora_nf>" + _criptografia.clsCrypto(conexao.NomeImpressoraNaoFiscal, true) + "</impressora_nf>");
            return conexaoXml.ToString();
        }

        private void SalvarNovaConfiguracao(XmlDocument arquivo, ConexaoConfiguracao conexao)
        {
            // TrimEnd is applied both when creating and when matching, so "Loja1 " and "Loja1"
            // target the same element. CreateElement throws if the resulting name is not a valid
            // XML name, for example one containing an inner space.
            var novoNodoConfiguracao = CriarNodoNovaConfiguracao(conexao, arquivo.CreateElement("conection_" + conexao.Nome.TrimEnd()));
            var nodoConfiguracaoExistente = arquivo.DocumentElement.ChildNodes.Cast<XmlNode>()
                .Where(x => (x.Name) == "conection_" + conexao.Nome.TrimEnd())
                ?.FirstOrDefault();                        

            // Replacing keeps the element's position in the file; if several elements share the
            // name, only the first is replaced.
            if (nodoConfiguracaoExistente != null)
                arquivo.DocumentElement.ReplaceChild(novoNodoConfiguracao, nodoConfiguracaoExistente);
            else
                arquivo.DocumentElement.AppendChild(novoNodoConfiguracao);
        }

        private void VerificarExistenciaArquivo()
        {
            if (!LeitorArquivo.VerificarExistencia(_caminhoArquivo))
                CriarArquivo();
        }
        #endregion Métodos Privados

        #region Métodos Públicos

        public List<ConexaoConfiguracao> LerArquivoConfiguracoes()
        {
            try
            {
                // A missing file gives an empty list. Any exception during load or parsing also
                // gives an empty list, so callers cannot tell a broken file from an absent one.
                return !LeitorArquivo.VerificarExistencia(_caminhoArquivo)
                    ? new List<ConexaoConfiguracao>()
                    : LerArquivo()?.ToList();
            }
            catch
            {
                return new List<ConexaoConfiguracao>();
            }
        }

        public void GravarConfiguracao(ConexaoConfiguracao conexao)
        {
            // Must run before Carregar, which needs the file to exist.
            VerificarExistenciaArquivo();
               
            var leitorXml = IoC.Kernel.Get<LeitorXml>();
            leitorXml.Carregar(_caminhoArquivo);

            SalvarNovaConfiguracao(leitorXml.Arquivo, conexao);

            leitorXml.Salvar(_caminhoArquivo);
        }
        #endregion Métodos Públicos
    }
}
