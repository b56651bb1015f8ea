/*
 * Tests ImportarNFComServico.ObterNFComImportar on a folder. Each test instance gets a new
 * temporary folder, which Dispose deletes with its files. The first test puts one NFCom XML next
 * to a text file and expects a single note with its header, parties, item and totals. The second
 * test rewrites the XML to drop infAdic and to add ICMS groups to the item and an IBS/CBS group to
 * the totals, then checks the extra values.
 */
using System;
using System.IO;
using Mivorio.Empresarial.Negocios.Importacoes.NFCom;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class ImportarNFComServicoTestes : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test writes into a folder of
        /// its own.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "nfcom-" + Guid.NewGuid().ToString("N"));

        public ImportarNFComServicoTestes() => Directory.CreateDirectory(_pasta);

        /// <summary>
        /// The true argument also deletes the files the test wrote.
        /// </summary>
        public void Dispose() => Directory.Delete(_pasta, true);

        private const string Xml =
            "<nfcomProc xmlns=\"http://www.portalfiscal.inf.br/nfcom\"><NFCom><infNFCom Id=\"NFCom42260312345678000195620010000001231123456789\">" +
            "<ide><cNF>1234567</cNF><serie>1</serie><nNF>123</nNF><dhEmi>2026-03-05T10:15:00-03:00</dhEmi></ide>" +
            "<emit><CNPJ>12345678000195</CNPJ><xNome>Provedor</xNome><IE>123</IE><CRT>3</CRT><enderEmit><xMun>Chapeco</xMun><UF>SC</UF></enderEmit></emit>" +
            "<dest><xNome>Cliente</xNome><CPF>12345678909</CPF><enderDest><UF>PR</UF></enderDest></dest>" +
            "<det nItem=\"1\"><prod><cProd>10</cProd><xProd>Internet</xProd><uMed>1</uMed><CFOP>5307</CFOP><qFaturada>1.0000</qFaturada>" +
            "<vItem>99.90</vItem><vProd>99.90</vProd></prod><imposto><PIS><vBC>99.90</vBC><pPIS>0.65</pPIS><vPIS>0.65</vPIS></PIS></imposto></det>" +
            "<total><vProd>99.90</vProd><ICMSTot><vBC>0.00</vBC><vICMS>0.00</vICMS></ICMSTot><vPIS>0.65</vPIS><vNF>99.90</vNF></total>" +
            "<infAdic><infCpl>Linha 1</infCpl><infCpl>Linha 2</infCpl></infAdic>" +
            "</infNFCom></NFCom></nfcomProc>";

        [Fact]
        public void LeAsNFComDaPastaComCabecalhoItensETotais()
        {
            var arquivo = Path.Combine(_pasta, "nota.xml");
            File.WriteAllText(arquivo, Xml);
            // Only one note is expected, so this non-XML file must yield none.
            File.WriteAllText(Path.Combine(_pasta, "leia-me.txt"), "não é xml");

            var notas = new ImportarNFComServico().ObterNFComImportar(_pasta);

            var nota = Assert.Single(notas);
            // The full path of the file it was read from.
            Assert.Equal(arquivo, nota.CaminhoArquivo);
            // The Id attribute without its "NFCom" prefix.
            Assert.Equal("42260312345678000195620010000001231123456789", nota.ChaveAcesso);
            Assert.Equal("123", nota.NumeroDocumento);
            // The two infCpl lines are joined with ", ".
            Assert.Equal("Linha 1, Linha 2", nota.Observacao);
            Assert.Equal(3, nota.Emitente.CRT);
            Assert.Equal("SC", nota.Emitente.UF);
            Assert.Equal("12345678909", nota.Destinatario.CPF);
            var item = Assert.Single(nota.Itens);
            Assert.Equal("Internet", item.DescricaoProduto);
            Assert.Equal(99.90m, item.ValorTotal);
            // The item has no vDesc, so the discount stays null.
            Assert.Null(item.ValorDesconto);
            // Taken from pPIS.
            Assert.Equal(0.65m, item.Impostos.AliquotaPIS);
            Assert.Equal(99.90m, nota.Total.ValorTotalNota);
            Assert.Equal(0.65m, nota.Total.ValorPIS);
        }

        [Fact]
        public void LeNFComSemInfAdicComIcmsDaUfDestinoECbsTotal()
        {
            // If a search text did not match Xml exactly, Replace would leave it unchanged, and
            // the asserts below would fail.
            var xml = Xml
                .Replace("<infAdic><infCpl>Linha 1</infCpl><infCpl>Linha 2</infCpl></infAdic>", "")
                .Replace("<imposto>", "<imposto><ICMS00><CST>00</CST><vBC>99.90</vBC><pICMS>12.00</pICMS><vICMS>11.99</vICMS></ICMS00>" +
                         "<ICMSUFDest><vBCUFDest>99.90</vBCUFDest><vFCPUFDest>1.00</vFCPUFDest><vICMSUFDest>7.99</vICMSUFDest><vICMSUFEmi>0.00</vICMSUFEmi></ICMSUFDest>")
                .Replace("<vNF>99.90</vNF>", "<vNF>99.90</vNF><IBSCBSTot><vBCIBSCBS>99.90</vBCIBSCBS><gIBS><gIBSUF><vDif>0.00</vDif><vIBSUF>0.10</vIBSUF></gIBSUF>" +
                         "<gIBSMun><vDif>0.00</vDif><vIBSMun>0.00</vIBSMun></gIBSMun><vIBS>0.10</vIBS></gIBS><gCBS><vDif>0.00</vDif><vCBS>0.90</vCBS></gCBS></IBSCBSTot>");
            File.WriteAllText(Path.Combine(_pasta, "nota.xml"), xml);

            var nota = Assert.Single(new ImportarNFComServico().ObterNFComImportar(_pasta));

            // Without infAdic the observation is an empty string, not null.
            Assert.Equal("", nota.Observacao);
            var item = Assert.Single(nota.Itens);
            // vICMS of ICMS00, then vICMSUFDest and vFCPUFDest of ICMSUFDest.
            Assert.Equal(11.99m, item.Impostos.ValorICMS);
            Assert.Equal(7.99m, item.Impostos.ValorICMSUfDestino);
            Assert.Equal(1.00m, item.Impostos.ValorFCPUfDestino);
            // Taken from vCBS inside gCBS.
            Assert.Equal(0.90m, nota.Total.ValorCBS);
        }
    }
}
