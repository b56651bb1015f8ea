/*
 * Persists a single printer code as a small XML file at the path given to the constructor and
 * reads it back. Writes go through the settable LeitorArquivo: any existing file is deleted and
 * CriarArquivo writes a fresh one. Reads load the file through a LeitorXml resolved from the IoC
 * kernel and take the code from the root's first child.
 */
using System;
using Ninject;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ConfiguracaoImpressoraServico
    {
        private readonly string _caminhoArquivo;
        /// <summary>
        /// Resolved from the IoC kernel when the instance is built; it is settable, so it can be
        /// replaced before any read or write.
        /// </summary>
        public ILeitorArquivo LeitorArquivo { get; set; } = IoC.Kernel.Get<ILeitorArquivo>();
        public ConfiguracaoImpressoraServico(string caminhoArquivo)
        {
            _caminhoArquivo = caminhoArquivo;
        }

        private void CriarArquivo(ConfiguracaoImpressora configuracao)
        {
            using (var gravador = LeitorArquivo.CriarArquivo(_caminhoArquivo))
            {
                gravador.GravarLinha("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                gravador.GravarLinha("<pdv>");
                gravador.GravarLinha($"  <codigo>{configuracao.Codigo}</codigo>");
                gravador.GravarLinha("</pdv>");
            }
        }

        private ConfiguracaoImpressora LerArquivo()
        {
            var leitor = IoC.Kernel.Get<LeitorXml>();
            leitor.Carregar(_caminhoArquivo);
            return LerConfiguracaoImpressora(leitor.Arquivo);
        }

        private ConfiguracaoImpressora LerConfiguracaoImpressora(System.Xml.XmlDocument nodoConfiguracao)
        {
            // Reads by position, not by tag name: the text of the root's first child, whatever it
            // is, goes to Convert.ToInt16, so a value like 40000 or an empty element makes the
            // conversion throw.
            var nodoConfiguracaoConexao = nodoConfiguracao.DocumentElement.ChildNodes.Item(0).InnerText;
            return new ConfiguracaoImpressora()
            {
                Codigo = Convert.ToInt16(nodoConfiguracaoConexao),
            };
        }

        #region Metodos Publicos

        /// <summary>
        /// Returns null rather than a default object when the file is absent, so callers must
        /// handle null.
        /// </summary>
        public ConfiguracaoImpressora RetornarConfiguracao()
        {
            if (!LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                return null;
            }

            return LerArquivo();
        }

        public void GravarConfiguracao(ConfiguracaoImpressora configuracao)
        {
            if (LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                LeitorArquivo.Excluir(_caminhoArquivo);
            }

            CriarArquivo(configuracao);
        }

        #endregion
    }
}
