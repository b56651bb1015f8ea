/*
 * Stores two yes/no flags, Permitir and SalvarSenha, in a small XML file with a Multipla_Conexao
 * root, at the path given to the constructor. Booleans are written as the words Sim or Não and
 * read back by comparing with Sim. A missing file makes Ler return a default OutrasConfiguracoes,
 * and Gravar deletes and rewrites the file.
 */
using System;
using System.Linq;
using System.Xml;
using Ninject;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class OutrasConfiguracoesServico
    {
        private readonly string _caminhoArquivoOutras;
        /// <summary>
        /// Resolved from the IoC kernel once per instance; unlike the LeitorArquivo property in the
        /// other services, it cannot be replaced after construction.
        /// </summary>
        private readonly ILeitorArquivo _leitorArquivo = IoC.Kernel.Get<ILeitorArquivo>();

        public OutrasConfiguracoesServico(string caminhoArquivoOutras)
        {
            _caminhoArquivoOutras = caminhoArquivoOutras;
        }

        private OutrasConfiguracoes LerArquivo()
        {
            var leitor = IoC.Kernel.Get<LeitorXml>();
            leitor.Carregar(_caminhoArquivoOutras);
            return LerConfiguracaoOutras(leitor.Arquivo);
        }
        private OutrasConfiguracoes LerConfiguracaoOutras(XmlDocument nodoConfiguracao)
        {
            // LastChild skips the XML declaration and lands on the Multipla_Conexao root.
            var informacoesNodo = nodoConfiguracao.LastChild.ChildNodes.Cast<XmlNode>().ToList();

            Func<string, string> informacaoInicial = y => informacoesNodo
                .FirstOrDefault(x => x.Name == y)?.InnerText;

            // Only the exact text Sim counts as true; Não, a missing tag, which gives null, or any
            // other spelling or casing all read as false.
            return new OutrasConfiguracoes
            {
                Permitir = informacaoInicial("permitir") == "Sim",
                SalvarSenha = informacaoInicial("salvar_senha") == "Sim"
            };
        }

        private void GerarArquivoXml(OutrasConfiguracoes configuracao)
        {
            if (_leitorArquivo.VerificarExistencia(_caminhoArquivoOutras))
            {
                _leitorArquivo.Excluir(_caminhoArquivoOutras);
            }

            CriarArquivo(configuracao);
        }

        private void CriarArquivo(OutrasConfiguracoes configuracao)
        {
            // These literals must stay in step with the Sim comparison in LerConfiguracaoOutras.
            var permitir = configuracao.Permitir ? "Sim" : "Não";
            var salvarSenha = configuracao.SalvarSenha ? "Sim" : "Não";

            using (var gravador = _leitorArquivo.CriarArquivo(_caminhoArquivoOutras))
            {
                gravador.GravarLinha("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                gravador.GravarLinha("<Multipla_Conexao>");
                gravador.GravarLinha("  <permitir>" + permitir + "</permitir>");
                gravador.GravarLinha("  <salvar_senha>" + salvarSenha + "</salvar_senha>");
                gravador.GravarLinha("</Multipla_Conexao>");
            }
        }

        #region MetodosPublicos

        public OutrasConfiguracoes Ler()
        {
            if (!_leitorArquivo.VerificarExistencia(_caminhoArquivoOutras))
            {
                return new OutrasConfiguracoes();
            }

            return LerArquivo();
        }


        public void Gravar(OutrasConfiguracoes configuracao)
        {
            GerarArquivoXml(configuracao);
        }


        #endregion
    }
}
