using Mivorio.Empresarial.Negocios.Faturamento.NFCom;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The NFCom services load the QR code addresses from the assembly's embedded nfcomUrls.xml
    /// when they are built; a UF with no address of its own takes the environment's Default.
    /// </summary>
    public class NFComQrCodeServicoTestes
    {
        [Fact]
        public void UfSemEnderecoProprioUsaODefaultDoAmbiente()
        {
            var chave = "42260112345678000190620010000001231000001234";

            var url = new NFComQrCodeServico(null).ObterUrl(chave, 2, "sc");

            Assert.Equal("https://dfe-portal.svrs.rs.gov.br/Nfcom/QRCode?chNFCom=" + chave + "&tpAmb=2", url);
        }
    }
}
