/*
 * Feeds ParsearXml a consultation reply built by Retorno, which always carries an authorized
 * protocol for the same key, followed by any procEventoNFe elements given. The tests check three
 * things: the protocol fields of a plain authorization, that a registered cancellation turns the
 * status to 101 with the event's protocol and reason, and that a correction letter (110110)
 * neither cancels the invoice nor masks a cancellation (110111) that comes after it.
 */
using System;
using Mivorio.Empresarial.Negocios.Faturamento.NotaVenda;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class RetornoConsultaNfeConversaoTestes
    {
        /// <summary>
        /// The same key is written into every chNFe, both in the reply and in each event.
        /// </summary>
        private const string Chave = "42260312345678000195550010000012341123456780";

        /// <summary>
        /// Events are appended after protNFe and before the root element closes, so an empty string
        /// gives a reply with no events.
        /// </summary>
        private static string Retorno(string eventos) =>
            "<retConsSitNFe versao=\"4.00\"><tpAmb>2</tpAmb><verAplic>SVRS</verAplic><cStat>100</cStat>" +
            "<xMotivo>Autorizado o uso da NF-e</xMotivo><cUF>42</cUF><chNFe>" + Chave + "</chNFe>" +
            "<protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chNFe>" + Chave + "</chNFe><dhRecbto>2026-03-05T10:15:00-03:00</dhRecbto>" +
            "<nProt>342260000012345</nProt><digVal>AQID</digVal><cStat>100</cStat><xMotivo>Autorizado</xMotivo></infProt></protNFe>" +
            eventos + "</retConsSitNFe>";

        [Fact]
        public void LeProtocoloDeNotaAutorizada()
        {
            var consulta = RetornoConsultaNfeConversaoServico.ParsearXml(Retorno(""));

            Assert.True(consulta.EstaAutorizada());
            Assert.Equal(Chave, consulta.ChaveNfe);
            Assert.Equal("342260000012345", consulta.NumeroProtocolo);
            Assert.Equal("2", consulta.TpAmb);
            Assert.Equal("AQID", consulta.DigVal);
            // dhRecbto carries a -03:00 offset, and the expected value is that instant converted
            // to the machine's local time, so the check holds in any time zone.
            Assert.Equal(new DateTimeOffset(2026, 3, 5, 10, 15, 0, TimeSpan.FromHours(-3)).LocalDateTime, consulta.DtProtocolo);
        }

        [Fact]
        public void EventoDeCancelamentoRegistradoTornaAStatus101ComJustificativa()
        {
            // A full cancellation event with detEvento and xJust. Its detEvento nProt repeats the
            // authorization protocol, while retEvento holds the event's own protocol
            // 342260000099999.
            var evento = "<procEventoNFe versao=\"1.00\"><evento versao=\"1.00\"><infEvento><chNFe>" + Chave + "</chNFe><tpEvento>110111</tpEvento>" +
                         "<detEvento versao=\"1.00\"><descEvento>Cancelamento</descEvento><nProt>342260000012345</nProt><xJust>Pedido digitado em duplicidade</xJust></detEvento>" +
                         "</infEvento></evento><retEvento versao=\"1.00\"><infEvento><cStat>135</cStat><xMotivo>Evento registrado</xMotivo>" +
                         "<xEvento>Cancelamento</xEvento><nProt>342260000099999</nProt></infEvento></retEvento></procEventoNFe>";

            var consulta = RetornoConsultaNfeConversaoServico.ParsearXml(Retorno(evento));

            Assert.False(consulta.EstaAutorizada());
            Assert.Equal("101", consulta.CodigoStatus);
            // The protocol that is kept comes from retEvento, not from detEvento's copy of the
            // authorization number.
            Assert.Equal("342260000099999", consulta.NumeroProtocolo);
            // The expected reason is "Cancelamento", then " - ", then the xJust text.
            Assert.Equal("Cancelamento - Pedido digitado em duplicidade", consulta.Motivo);
        }

        /// <summary>
        /// A minimal event with no detEvento, so it carries no justification, only a type, a
        /// description and a protocol.
        /// </summary>
        private static string Evento(string tpEvento, string xEvento, string nProt) =>
            "<procEventoNFe versao=\"1.00\"><evento versao=\"1.00\"><infEvento><chNFe>" + Chave + "</chNFe><tpEvento>" + tpEvento + "</tpEvento>" +
            "</infEvento></evento><retEvento versao=\"1.00\"><infEvento><cStat>135</cStat><xMotivo>Evento registrado</xMotivo>" +
            "<xEvento>" + xEvento + "</xEvento><nProt>" + nProt + "</nProt></infEvento></retEvento></procEventoNFe>";

        [Fact]
        public void CartaDeCorrecaoNaoCancelaENaoEscondeOCancelamentoSeguinte()
        {
            var soCarta = RetornoConsultaNfeConversaoServico.ParsearXml(Retorno(Evento("110110", "Carta de Correcao", "342260000011111")));

            Assert.True(soCarta.EstaAutorizada());
            Assert.False(soCarta.EstaCancelada());

            // The correction letter comes first, so the cancellation is the later event in the
            // reply.
            var cartaECancelamento = RetornoConsultaNfeConversaoServico.ParsearXml(Retorno(
                Evento("110110", "Carta de Correcao", "342260000011111") + Evento("110111", "Cancelamento", "342260000099999")));

            Assert.True(cartaECancelamento.EstaCancelada());
            Assert.Equal("101", cartaECancelamento.CodigoStatus);
            Assert.Equal("342260000099999", cartaECancelamento.NumeroProtocolo);
        }
    }
}
