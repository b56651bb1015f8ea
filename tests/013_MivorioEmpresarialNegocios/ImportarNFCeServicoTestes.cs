/*
 * Tests ImportarNFCeServico.LerXml on an nfeProc from Nfce, which holds one cash payment and one
 * card payment. When the note number is present, the reader fills NFCe and one Pagamentos entry
 * per detPag, with card fields only where a card group exists. Without the number, the key is
 * still read but no payment is.
 */
using System.Xml.Linq;
using Mivorio.Empresarial.Negocios.Importacoes.NFCe;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class ImportarNFCeServicoTestes
    {
        /// <summary>
        /// The XML's Id puts "NFe" before this key, and the tests expect nChave without that
        /// prefix.
        /// </summary>
        private const string Chave = "42260312345678000195650010000012341123456780";

        /// <summary>
        /// The nNF argument is the whole element or an empty string, so the second test leaves the
        /// element out.
        /// </summary>
        private static XDocument Nfce(string nNF) => XDocument.Parse(
            "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe" + Chave + "\">" +
            "<ide><cNF>12345678</cNF><mod>65</mod><serie>1</serie>" + nNF + "</ide>" +
            "<pag><detPag><tPag>01</tPag><vPag>10.00</vPag></detPag>" +
            "<detPag><tPag>03</tPag><vPag>25.50</vPag><card><tpIntegra>1</tpIntegra><CNPJ>01027058000191</CNPJ><tBand>01</tBand><cAut>A1B2</cAut></card></detPag></pag>" +
            "</infNFe></NFe></nfeProc>");

        [Fact]
        public void LeChaveNumeroEPagamentosComDadosDoCartaoSoNoPagamentoComCartao()
        {
            var servico = new ImportarNFCeServico();
            servico.LerXml(Nfce("<nNF>1234</nNF>"));

            Assert.Equal(Chave, servico.NFCe.nChave);
            Assert.Equal("1234", servico.NFCe.nNF);
            Assert.Equal(2, servico.Pagamentos.Count);
            Assert.Equal("01", servico.Pagamentos[0].tPag);
            Assert.Equal("10.00", servico.Pagamentos[0].vPag);
            // The first detPag has no card group, so its card fields stay null.
            Assert.Null(servico.Pagamentos[0].tBand);
            Assert.Equal("03", servico.Pagamentos[1].tPag);
            Assert.Equal("01027058000191", servico.Pagamentos[1].CNPJ);
            Assert.Equal("A1B2", servico.Pagamentos[1].cAut);
            // Each payment carries the note's key.
            Assert.Equal(Chave, servico.Pagamentos[1].nChave);
        }

        [Fact]
        public void SemNumeroDaNotaNaoLePagamentos()
        {
            var servico = new ImportarNFCeServico();
            servico.LerXml(Nfce(""));

            Assert.Equal(Chave, servico.NFCe.nChave);
            // The key is read even though the payments are skipped.
            Assert.Empty(servico.Pagamentos);
        }
    }
}
