/*
 * Loads and saves an XmlDocument by file name, and Carregar must run first because Salvar writes
 * the loaded Arquivo.
 */
using System.Xml;

namespace Mivorio.Empresarial.Utilitarios.Recursos;

public class LeitorXml : LeitorXmlBase
{
    public override void Carregar(string nomeArquivo)
    {
        // With a null XmlResolver, Load fetches no external DTDs or entities that the file
        // references.
        Arquivo = new XmlDocument
        {
            XmlResolver = null,
        };
        Arquivo.Load(nomeArquivo);
    }

    public override void Salvar(string nomeArquivo)
    {
        Arquivo.Save(nomeArquivo);
    }
}
