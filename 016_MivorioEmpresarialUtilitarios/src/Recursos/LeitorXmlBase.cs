/*
 * Base for XML loaders: subclasses fill Arquivo in Carregar and write it back out in Salvar.
 */
using System.Xml;

namespace Mivorio.Empresarial.Utilitarios.Recursos;

public abstract class LeitorXmlBase
{
    public XmlDocument Arquivo { get; protected set; }
    public abstract void Carregar(string nomeArquivo);
    public abstract void Salvar(string nomeArquivo);
}
