/*
 * Builds the public query URL for an NFCom from an embedded XML table keyed by environment and
 * issuer state. For non-normal emission it appends a certificate signature of the access key. It
 * then renders the URL as a QR code image and stores the bytes with the DANFE record for that key.
 * The XML is loaded once in the constructor and reused by each call.
 */
namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom;

using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Danfe;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.QRCode;
using Mivorio.Empresarial.Utilitarios.Seguranca;

public class NFComQrCodeServico
{
    private readonly XDocument _doc;
    private DanfeRepositorio _danfeRepositorio;

    public NFComQrCodeServico(IRepositorioBase repositorioBase)
    {
        _doc = CarregaNFComUrls();
        _danfeRepositorio = new DanfeRepositorio(repositorioBase);
    }

    /// <summary>
    /// Recupera a URL do qrCode de acordo com o XML de configuração de acordo com o ambiente e com a UF do emitente
    /// </summary>
    public string ObterUrl(string chave, int ambiente, string emitenteUf)
    {
        // The value 2 selects the test environment, and any other value selects production.
        var ambienteTexto = ambiente == 2 ? "Homologacao" : "Producao";

        var url = _doc.Root?
            .Element("QrCode")
            .Element(ambienteTexto)
            .Element(emitenteUf.ToUpperInvariant())?.Value;

        // States without their own entry fall back to the Default URL for the environment.
        if (url == null)
        {
            url = _doc.Root?
                .Element("QrCode")
                .Element(ambienteTexto)
                .Element("Default").Value;
        }

        // Example: key K with environment 1 gives the base URL followed by ?chNFCom=K&tpAmb=1.
        return url + string.Format("?chNFCom={0}&tpAmb={1}", chave, ambiente);
    }

    public void GerarQrCodeDanfe(string chaveAcesso, int ambiente, ETipoEmissaoDFe tipoEmissao, string emitenteUf, X509Certificate2 certificadoDigital = null)
    {
        var url = ObterUrl(chaveAcesso, ambiente, emitenteUf);

        if (tipoEmissao != ETipoEmissaoDFe.Normal)
        {
            if (certificadoDigital == null)
            {
                throw new ArgumentNullException($"{nameof(certificadoDigital)}");
            }

            var assinatura = UtilitarioAssinaturaDigital.AssinarTextoSha1Base64(chaveAcesso, certificadoDigital);

            // Base64 output can contain +, / and =, so it is escaped to keep the query string
            // parseable.
            url += $"&sign={Uri.EscapeDataString(assinatura)}";
        }

        var qrCodeBytes = UtilitarioImagem.GerarQRCodeBytes(url, 400, ENivelCorrecaoQrCode.M, "UTF-8");
        _danfeRepositorio.AtualizarQrCodeDanfe(chaveAcesso, qrCodeBytes);
    }

    private XDocument CarregaNFComUrls()
    {
        var assembly = Assembly.GetExecutingAssembly();
        // This name must match the project's default namespace plus the file's folder path,
        // because that is how embedded resource names are formed.
        var resourceName = "Mivorio.Empresarial.Negocios.Faturamento.NFCom.Recursos.nfcomUrls.xml";

        using var stream = assembly.GetManifestResourceStream(resourceName);
        using var reader = new StreamReader(stream);

        return XDocument.Load(stream);
    }
}
