/*
 * Sends DCe documents to the tax authority through the Unimake DFe library and turns each response
 * into a RetornoIteracaoDceDTo. The constructor builds a single Configuracao from the certificate
 * and environment, and both EnviarDCe and CancelarDCe reuse it. EnviarDCe runs a synchronous
 * authorization and CancelarDCe sends an event. Each then hands the executed service object to a
 * private mapper. The mapper reads nested, optional result nodes and substitutes zero, empty or
 * null for any that are missing.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.DCe;
using Unimake.Business.DFe.Xml.DCe;
using Mivorio.Empresarial.Negocios.Unimake.Nfe.DTo;

namespace Mivorio.Empresarial.Negocios.Unimake.Nfe
{
    public class DCe
    {
        private Configuracao _configuracao;

        /// <summary>
        /// The integer environment is cast straight to TipoAmbiente, so callers must pass a value
        /// that exists in that enum.
        /// </summary>
        public DCe(X509Certificate2 certificadoDigital, int ambiente)
        {
            _configuracao = new Configuracao()
            {
                TipoDFe = TipoDFe.DCe,
                TipoEmissao = TipoEmissao.Normal,
                Servico = global::Unimake.Business.DFe.Servicos.Servico.DCeAutorizacao,
                TipoAmbiente = (TipoAmbiente)ambiente,
                CertificadoDigital = certificadoDigital,
            };
        }

        public RetornoIteracaoDceDTo EnviarDCe(string xmlConteudo)
        {

            var autorizacao = new AutorizacaoSinc(xmlConteudo, _configuracao);
            autorizacao.Executar();

            return PopulaRetornoIteracaoDce(autorizacao);
        }

        public RetornoIteracaoDceDTo CancelarDCe(string xmlConteudo)
        {
            var evento = new RecepcaoEvento(xmlConteudo, _configuracao);
            evento.Executar();

            return PopulaRetornoEvento(evento);
        }

        /// <summary>
        /// Maps an event response. Every field comes from Result.InfEvento, and a missing node
        /// gives CStat 0 and an empty XMotivo.
        /// </summary>
        private RetornoIteracaoDceDTo PopulaRetornoEvento(RecepcaoEvento evento)
        {
            var infEvento = evento.Result?.InfEvento;
            int cStat = infEvento?.CStat ?? 0;
            // Only status 135 or 101 counts as a generated protocol. For any other status
            // XmlDistribuicao stays empty.
            bool protocoloGerado = cStat == 135 || cStat == 101;

            // DhRecbto is parsed from DhRegEventoField with DateTime.Parse. A blank value gives
            // null, but a malformed one throws instead of falling back.
            return new RetornoIteracaoDceDTo()
            {
                CStat = cStat,
                XMotivo = infEvento?.XMotivo ?? string.Empty,
                ChDCe = infEvento?.ChDCe,
                NProt = infEvento?.NProt,
                DhRecbto = string.IsNullOrWhiteSpace(infEvento?.DhRegEventoField) ? null : DateTime.Parse(infEvento.DhRegEventoField),
                TpAmb = (int?)infEvento?.TpAmb ?? 0,
                VerAplic = infEvento?.VerAplic,
                XmlAssinado = evento.ConteudoXMLAssinado?.OuterXml,
                XmlDistribuicao = protocoloGerado && evento.Result != null ? evento.Result.GerarXML().OuterXml : string.Empty
            };
        }

        private RetornoIteracaoDceDTo PopulaRetornoIteracaoDce(AutorizacaoSinc autorizacao)
        {
            // The protocol comes from Result first. If Result has none, it comes from the first
            // RetConsSitDCe entry.
            var infProtRet = autorizacao.Result?.ProtDCe ?? autorizacao.RetConsSitDCe?.FirstOrDefault()?.ProtDCe;
            // Status priority is the protocol's CStat, then the first consultation's, then
            // Result's own, then 0. For example, a batch rejection with no protocol yields
            // Result.CStat.
            int cStat = infProtRet?.InfProt?.CStat ?? autorizacao.RetConsSitDCe?.FirstOrDefault()?.CStat ?? autorizacao.Result?.CStat ?? 0;
            string xMotivo = infProtRet?.InfProt?.XMotivo ?? autorizacao.RetConsSitDCe?.FirstOrDefault()?.XMotivo ?? autorizacao.Result?.XMotivo ?? string.Empty;
            string chDCe = infProtRet?.InfProt?.ChDCe;
            string nProt = infProtRet?.InfProt?.NProt;
            var tpAmb = infProtRet?.InfProt?.TpAmb;
            // When there is no protocol date, the current local time as text is used, so DhRecbto
            // is normally filled.
            string dhRecbto = infProtRet?.InfProt?.DhRecbtoField ?? DateTime.Now.ToString();
            string digVal = infProtRet?.InfProt?.DigVal;
            string verAplic = infProtRet?.InfProt?.VerAplic;
            
            DateTime? dhRecbtoDate = null;
            // TryParse leaves dhRecbtoDate null for text it cannot read, rather than throwing.
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDate))
            {
                dhRecbtoDate = parsedDate;
            }

            // Distribution XML is produced only for status 100 with a key present in
            // DCeProcResults. Otherwise it is an empty string.
            var xmlDistribuicao = cStat == 100 && chDCe != null && autorizacao.DCeProcResults.ContainsKey(chDCe)
                ? autorizacao.DCeProcResults[chDCe].GerarXML().OuterXml
                : string.Empty;

            return new RetornoIteracaoDceDTo()
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChDCe = chDCe,
                NProt = nProt,
                TpAmb = (int)(tpAmb ?? 0),
                DhRecbto = dhRecbtoDate,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic
            };
        }
    }
}
