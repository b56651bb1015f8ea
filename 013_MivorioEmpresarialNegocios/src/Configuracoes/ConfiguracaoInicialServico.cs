/*
 * Saves and loads the initial connection settings (company, branch, date range, user, connection
 * name and password) as an XML file at the path given to the constructor. Gravar deletes any
 * existing file and rewrites it line by line, escaping text values and passing the password
 * through CriptografiaServico. Ler returns null when the file is missing and otherwise parses
 * three sections by position. Reading depends on the element order CriarArquivo writes:
 * config_padrao first, UConexao second, OutrosDados third.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Xml;
using Ninject;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ConfiguracaoInicialServico
    {
        private readonly string _caminhoArquivo;
        /// <summary>
        /// One instance is created per service and shared by the write and read paths.
        /// </summary>
        private readonly CriptografiaServico _criptografia;
        public ILeitorArquivo LeitorArquivo { get; set; } = IoC.Kernel.Get<ILeitorArquivo>();
        public ConfiguracaoInicialServico(string caminhoArquivo)
        {
            _caminhoArquivo = caminhoArquivo;
            _criptografia = new CriptografiaServico();
        }

        private void GerarArquivoXml(ConfiguracaoInicial configuracao)
        {
            if (LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                LeitorArquivo.Excluir(_caminhoArquivo);
            }

            CriarArquivo(configuracao);
        }

        private void CriarArquivo(ConfiguracaoInicial configuracao)
        {
            using (var gravador = LeitorArquivo.CriarArquivo(_caminhoArquivo))
            {
                gravador.GravarLinha("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                gravador.GravarLinha("<config>");
                gravador.GravarLinha("  <config_padrao>");
                gravador.GravarLinha($"    <empresa>{configuracao.CodigoEmpresa}</empresa>");
                gravador.GravarLinha($"    <filial>{configuracao.CodigoFilial}</filial>");
                // Dates are written as dd/MM/yyyy under the invariant culture and read back with
                // the same format.
                gravador.GravarLinha("    <dtinicial>" + configuracao.DataInicial.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</dtinicial>");
                gravador.GravarLinha("    <dtfinal>" + configuracao.DataFinal.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</dtfinal>");
                // Text values are XML-escaped before being written.
                gravador.GravarLinha("    <usuario>" + SecurityElement.Escape(configuracao.Usuario) + "</usuario>");
                gravador.GravarLinha("  </config_padrao>");
                gravador.GravarLinha("  <UConexao>");
                gravador.GravarLinha("    <Nome>" + SecurityElement.Escape(configuracao.NomeConexao) + "</Nome>");
                gravador.GravarLinha("  </UConexao>");
                gravador.GravarLinha("  <OutrosDados>");
                // A null password makes CriptografaInformacao return null, which concatenates as
                // nothing, so the file holds an empty Senha element.
                gravador.GravarLinha("    <Senha>" + CriptografaInformacao(configuracao.Senha) + "</Senha>");
                gravador.GravarLinha("  </OutrosDados>");
                gravador.GravarLinha("</config>");
            }
        }

        private ConfiguracaoInicial LerConfiguracaoConexaoInicial(XmlDocument nodoConfiguracao)
        {
            // The three sections are taken by index under the root, so reordering the elements
            // written in CriarArquivo breaks reading.
            XmlNode nodoConfiguracaoConexao = nodoConfiguracao.DocumentElement.ChildNodes.Item(0);
            var informacoesNodoInicial = nodoConfiguracaoConexao.ChildNodes.Cast<XmlNode>().ToList();

            // Finds a child of config_padrao by exact tag name and yields null when none matches;
            // Convert.ToInt16 turns null into 0, so a missing empresa or filial reads as code 0.
            Func<string, string> informacaoInicial = y => informacoesNodoInicial
                .FirstOrDefault(x => x.Name == y)?.InnerText;

            // An empty Senha element comes back from RetornarInformacaoNodoSecundario as an empty
            // string, which DescriptografarSenha maps to null, so a null password saved by
            // CriarArquivo reads back as null.
            return new ConfiguracaoInicial()
            {
                CodigoEmpresa = Convert.ToInt16(informacaoInicial("empresa")),
                CodigoFilial = Convert.ToInt16(informacaoInicial("filial")),
                DataInicial = ConverterData(informacaoInicial("dtinicial")),
                DataFinal = ConverterData(informacaoInicial("dtfinal")),
                Usuario = informacaoInicial("usuario"),
                NomeConexao = RetornarInformacaoNodoSecundario(nodoConfiguracao.DocumentElement.ChildNodes.Item(1), "Nome"),
                Senha = DescriptografarSenha(RetornarInformacaoNodoSecundario(nodoConfiguracao.DocumentElement.ChildNodes.Item(2), "Senha"))
            };
        }

        /// <summary>
        /// Returns an empty string when the section node is absent, because Item returns null past
        /// the end of the list, but returns null when the section exists without the named child.
        /// </summary>
        private string RetornarInformacaoNodoSecundario(XmlNode nomeConexao, string nomeInformacao)
        {
            if (nomeConexao == null)
            {
                return "";
            }

            var informacoesNodoSecundario = nomeConexao.ChildNodes.Cast<XmlNode>().ToList();
            string informacaoSecundario(string y) => informacoesNodoSecundario
                .FirstOrDefault(x => x.Name == y)?.InnerText;

            return informacaoSecundario(nomeInformacao);
        }

        /// <summary>
        /// Tries the exact dd/MM/yyyy form that CriarArquivo writes; anything else falls back to
        /// Convert.ToDateTime under the current culture, which gives DateTime.MinValue for null and
        /// throws for text it cannot parse.
        /// </summary>
        private static DateTime ConverterData(string valor)
        {
            DateTime data;
            return DateTime.TryParseExact(valor, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out data)
                ? data
                : Convert.ToDateTime(valor);
        }

        /// <summary>
        /// Passes true to clsCrypto on the write path; null stays null instead of being passed on.
        /// </summary>
        private string CriptografaInformacao(string informacaoCriptografada)
        {
            return informacaoCriptografada != null ? _criptografia.clsCrypto(informacaoCriptografada, true) : null;
        }

        /// <summary>
        /// Mirrors CriptografaInformacao with false, but treats an empty string like null, so an
        /// empty Senha element reads back as null.
        /// </summary>
        private string DescriptografarSenha(string senhaCriptografada)
        {
            return !string.IsNullOrEmpty(senhaCriptografada) ? _criptografia.clsCrypto(senhaCriptografada, false) : null;
        }

        private ConfiguracaoInicial LerArquivo()
        {
            var leitor = IoC.Kernel.Get<LeitorXml>();
            leitor.Carregar(_caminhoArquivo);
            return LerConfiguracaoConexaoInicial(leitor.Arquivo);
        }

        #region MetodosPúblicos

        public void Gravar(ConfiguracaoInicial configuracao)
        {
            GerarArquivoXml(configuracao);
        }

        public ConfiguracaoInicial Ler()
        {
            if (!LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                return null;
            }

            return LerArquivo();
        }

        #endregion
    }
}
