using System.Xml.Linq;

namespace Mivorio.Empresarial.Entities.Importacoes.Interfaces
{
    /// <summary>
    /// Reader of an imported fiscal document's XML (NF-e, NFC-e, NFS-e).
    /// </summary>
    public interface IImportarDocumentoFiscal
    {
        void LerXml(XDocument arquivoXml);
    }
}
