/*
 * Tests ImportarNFSe.LerXml on an ABRASF CompNfse built by Abrasf. When a Numero is present, NFSe
 * gets the number, Id, verification code, values and provider name. Without it, NFSe stays null.
 */
using System.Xml.Linq;
using Mivorio.Empresarial.Negocios.Importacoes.NFSe;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class ImportarNFSeTestes
    {
        /// <summary>
        /// The numero argument is the whole Numero element or an empty string.
        /// </summary>
        private static XDocument Abrasf(string numero) => XDocument.Parse(
            "<CompNfse xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Nfse><InfNfse Id=\"N77\">" + numero +
            "<CodigoVerificacao>ABC123</CodigoVerificacao>" +
            "<ValoresNfse><BaseCalculo>100.00</BaseCalculo><Aliquota>2.00</Aliquota><ValorIss>2.00</ValorIss><ValorLiquidoNfse>98.00</ValorLiquidoNfse></ValoresNfse>" +
            "<PrestadorServico><RazaoSocial>Prestadora Ltda</RazaoSocial></PrestadorServico>" +
            "</InfNfse></Nfse></CompNfse>");

        [Fact]
        public void LeNumeroValoresEPrestadorDaNotaAbrasf()
        {
            var servico = new ImportarNFSe();
            servico.LerXml(Abrasf("<Numero>77</Numero>"));

            Assert.Equal("77", servico.NFSe.Numero);
            // nChave is the InfNfse Id attribute unchanged.
            Assert.Equal("N77", servico.NFSe.nChave);
            Assert.Equal("ABC123", servico.NFSe.CodigoVerificacao);
            // Values stay strings in the same form as in the XML.
            Assert.Equal("2.00", servico.NFSe.ValorIss);
            Assert.Equal("98.00", servico.NFSe.ValorLiquido);
            Assert.Equal("Prestadora Ltda", servico.NFSe.Prestador.RazaoSocial);
        }

        [Fact]
        public void NotaSemNumeroEDescartada()
        {
            var servico = new ImportarNFSe();
            servico.LerXml(Abrasf(""));

            // A note without Numero is dropped.
            Assert.Null(servico.NFSe);
        }
    }
}
