/*
 * Saves and loads a zoom level as an XML file at the path given to the constructor. It uses
 * System.IO and XmlDocument directly instead of the LeitorArquivo and LeitorXml helpers the other
 * services use. A missing file yields a default ConfigracacaoVisualizacao instead of null, and
 * saving deletes and rewrites the whole file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Mivorio.Empresarial.Entities.Configuracoes;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class ConfiguracaoVizualizacaoServico
    {
        private readonly string _caminhoArquivoVizualizacao;

        public ConfiguracaoVizualizacaoServico(string caminhoArquivoVizualizacao)
        {
            _caminhoArquivoVizualizacao = caminhoArquivoVizualizacao;
        }

        private ConfigracacaoVisualizacao LerArquivo()
        {
            // With XmlResolver set to null, loading does not fetch external resources, such as a
            // DTD, that the file refers to.
            var xmlDoc = new XmlDocument { XmlResolver = null };
            xmlDoc.Load(_caminhoArquivoVizualizacao);
            return LerConfiguracaoVizualizacao(xmlDoc);
        }

        private ConfigracacaoVisualizacao LerConfiguracaoVizualizacao(XmlDocument nodoConfiguracao)
        {
            // The document's LastChild is the root element, because the XML declaration comes
            // first. Its children are searched by tag name, and a missing zoom tag gives null,
            // which Convert.ToInt16 turns into 0.
            var informacoesNodo = nodoConfiguracao.LastChild.ChildNodes.Cast<XmlNode>().ToList();

            Func<string, string> informacaoInicial = y => informacoesNodo
                .FirstOrDefault(x => x.Name == y)?.InnerText;

            return new ConfigracacaoVisualizacao
            {
                Zoom = Convert.ToInt16(informacaoInicial("zoom"))
            };
        }

        private void GerarArquivoXml(ConfigracacaoVisualizacao configuracao)
        {
            if (File.Exists(_caminhoArquivoVizualizacao))
            {
                File.Delete(_caminhoArquivoVizualizacao);
            }

            CriarArquivo(configuracao);
        }

        private void CriarArquivo(ConfigracacaoVisualizacao configuracao)
        {
            using (StreamWriter gravarArquivo = File.CreateText(_caminhoArquivoVizualizacao))
            {
                gravarArquivo.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                gravarArquivo.WriteLine("<Visualizacao>");
                gravarArquivo.WriteLine($"  <zoom>{configuracao.Zoom}</zoom>");
                gravarArquivo.WriteLine("</Visualizacao>");
            }
        }

        #region Metodos Publicos

        public void GravarConfiguracao(ConfigracacaoVisualizacao configuracao)
        {
            GerarArquivoXml(configuracao);
        }

        public ConfigracacaoVisualizacao LerArquivoConfiguracoes()
        {
            if (!File.Exists(_caminhoArquivoVizualizacao))
            {
                return new ConfigracacaoVisualizacao();
            }

            return LerArquivo();
        }

        #endregion
    }
}
