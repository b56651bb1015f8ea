/*
 * Sends CT-e documents for synchronous authorization through the Unimake DFe library and turns
 * each response into a RetornoIteracaoCTeDTo. A constructor builds one Configuracao from the
 * certificate, schema version, environment and emission type, and all three send methods reuse it.
 * Each send method wraps the XML in the matching authorization service (standard, simplified or
 * CTeOS), calls Executar, then passes the service to its own reader. The readers share one
 * fallback order: the protocol in the direct result, then the first status-query entry, then the
 * result's own fields.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CTe;
using Unimake.Business.DFe.Servicos.CTeOS;
using Unimake.Business.DFe.Xml.CTe;
using Unimake.Business.DFe.Xml.CTeSimp;

namespace Mivorio.Empresarial.Negocios.Unimake.Cte
{
    public class EmissaoCTe
    {
        private const int NUMEROMAXIMOTENTATIVAS = 3;
        /// <summary>
        /// Set only by a constructor, and every send method passes this same instance to its
        /// service, so one EmissaoCTe serves one certificate, version and environment.
        /// </summary>
        private Configuracao _configuracao;
        private string _versao;

        /// <summary>
        /// Inicia o objeto Cte.
        /// Usado nos envios de lote e consulta situação do lote.
        /// </summary>
        /// <param name="certificadoDigital">Certificado digital.</param>
        /// <param name="versao">Versão do XML.</param>
        /// <param name="ambiente">Ambiente que será realizado o envio.</param>
        /// <param name="tipoEmissao">Tipo de emissão.</param>
        public EmissaoCTe(X509Certificate2 certificadoDigital, string versao, string ambiente, TipoEmissao tipoEmissao)
        {
            _versao = versao;

            // The ambiente string must hold the numeric value of TipoAmbiente: int.Parse throws
            // FormatException on non-numeric text, and a number with no matching member is still
            // cast without error. The document kind is fixed to CTe here.
            _configuracao = new Configuracao()
            {
                TipoDFe = TipoDFe.CTe,
                SchemaVersao = _versao,
                CertificadoDigital = certificadoDigital,
                TipoAmbiente = (TipoAmbiente)int.Parse(ambiente),
                TipoEmissao = tipoEmissao
            };
        }

        /// <summary>
        /// Inicia o objeto Cte.
        /// Usado nos envios de lote e consulta situação do lote.
        /// </summary>
        /// <param name="certificadoDigital">Certificado digital.</param>
        /// <param name="versao">Versão do XML.</param>
        /// <param name="ambiente">Ambiente que será realizado o envio.</param>
        /// <param name="tipoEmissao">Tipo de emissão.</param>
        public EmissaoCTe(X509Certificate2 certificadoDigital, string versao, string ambiente, TipoEmissao tipoEmissao, TipoDFe tipoDFe)
        {
            _versao = versao;

            // Same setup as the constructor above, except that the caller picks the document kind
            // so it can match the send method used.
            _configuracao = new Configuracao()
            {
                TipoDFe = tipoDFe,
                SchemaVersao = _versao,
                CertificadoDigital = certificadoDigital,
                TipoAmbiente = (TipoAmbiente)int.Parse(ambiente),
                TipoEmissao = tipoEmissao
            };
        }

        /// <summary>
        /// Enviar CTe de forma síncrona.
        /// </summary>
        /// <param name="xml">XML transmissão.</param>
        /// <returns></returns>
        public RetornoIteracaoCTeDTo EnviarCTeSync(string xml)
        {
            // Executar runs the request and fills the service's result properties; the reader must
            // come after it because it reads only what Executar produced.
            var autorizacao = new AutorizacaoSinc(xml, _configuracao);
            autorizacao.Executar();

            return PopulaRetornoIteracaoCTe(autorizacao);
        }

        /// <summary>
        /// Enviar CTe Simp de forma síncrona.
        /// </summary>
        /// <param name="xml">XML transmissão.</param>
        /// <returns></returns>
        public RetornoIteracaoCTeDTo EnviarCTeSimpSync(string xml)
        {
            // Same flow with the simplified-document service, whose results
            // PopulaRetornoIteracaoCTeSimp reads.
            var autorizacao = new AutorizacaoSimp(xml, _configuracao);
            autorizacao.Executar();

            return PopulaRetornoIteracaoCTeSimp(autorizacao);
        }

        /// <summary>
        /// Enviar CTe OS de forma síncrona.
        /// </summary>
        /// <param name="xml">XML transmissão.</param>
        /// <returns></returns>
        public RetornoIteracaoCTeDTo EnviarCTeOsSync(string xml)
        {
            // Qualified in full so the CTeOS authorization service is named unambiguously among
            // the imported namespaces.
            var autorizacao = new global::Unimake.Business.DFe.Servicos.CTeOS.Autorizacao(xml, _configuracao);
            autorizacao.Executar();

            return PopulaRetornoIteracaoCTeOs(autorizacao);
        }

        private RetornoIteracaoCTeDTo PopulaRetornoIteracaoCTeSimp(AutorizacaoSimp autorizacao)
        {
            // The protocol comes from the direct result when it has one, otherwise from the first
            // status-query entry; if both are missing, protCTe is null and the later fields fall
            // back.
            var protCTe = autorizacao.Result?.ProtCTe ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.ProtCTe;

            // Status order: protocol, then first status-query entry, then the result itself, then
            // 0. Example: with no protocol, no status-query list and a result whose CStat is 225,
            // cStat is 225; with everything null it is 0.
            int cStat = protCTe?.InfProt.CStat
                        ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.CStat
                        ?? autorizacao.Result?.CStat
                        ?? 0;

            // The reason text follows the same order and ends in string.Empty, so XMotivo is never
            // null.
            var xMotivo = protCTe?.InfProt.XMotivo
                ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.XMotivo
                ?? autorizacao.Result?.XMotivo
                ?? string.Empty;

            var chCte = protCTe?.InfProt.ChCTe;
            var nProt = protCTe?.InfProt.NProt;
            var nRec = string.Empty;
            // Without a protocol the environment comes from the result; if both are missing, the
            // DTO gets (TipoAmbiente)0 below.
            var tpAmb = protCTe?.InfProt.TpAmb ?? autorizacao.Result?.TpAmb;
            // Without a protocol, the reception time is the current local time as text, which
            // TryParse turns back into a DateTime at whole-second precision. A protocol date that
            // fails to parse leaves DhRecbto null.
            var dhRecbto = protCTe?.InfProt.DhRecbtoField ?? DateTime.Now.ToString();
            var digVal = protCTe?.InfProt.DigVal;
            var verAplic = protCTe?.InfProt.VerAplic ?? autorizacao.Result.VerAplic;
            // The runtime class name of Result is matched, ignoring case, against TipoRetornoCTe
            // members; a name with no matching member gives Desconhecido.
            var tipoRetorno = Enum.TryParse(autorizacao.Result.GetType().Name, true, out TipoRetornoCTe tipo) ? tipo : TipoRetornoCTe.Desconhecido;

            DateTime? dataRecbto = null;
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDataRecbto))
                dataRecbto = parsedDataRecbto;

            // The distribution XML is built only when cStat is 100, a key exists and
            // CteSimpProcResults has an entry for that key. Example: cStat 100 with a key missing
            // from the dictionary still yields an empty string.
            var xmlDistribuicao = cStat == 100 && chCte != null && autorizacao.CteSimpProcResults.ContainsKey(chCte)
                ? autorizacao.CteSimpProcResults[chCte].GerarXML().OuterXml
                : string.Empty;

            // ChNFe carries the CT-e key, and NRec is always empty in this reader.
            return new RetornoIteracaoCTeDTo
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChNFe = chCte,
                NProt = nProt,
                NRec = nRec,
                TpAmb = tpAmb ?? 0,
                DhRecbto = dataRecbto,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic,
                TipoRetorno = tipoRetorno
            };
        }

        private RetornoIteracaoCTeDTo PopulaRetornoIteracaoCTe(AutorizacaoSinc autorizacao)
        {
            // Standard CT-e reader: it follows the same fallback order as the simplified one, but
            // reads the RetConsSitCTe list and takes processed documents from CteProcResults.
            var protCTe = autorizacao.Result?.ProtCTe ?? autorizacao.RetConsSitCTe?.FirstOrDefault()?.ProtCTe;

            var cStat = protCTe?.InfProt.CStat
                        ?? autorizacao.RetConsSitCTe?.FirstOrDefault()?.CStat
                        ?? autorizacao.Result?.CStat
                        ?? 0;

            var xMotivo = protCTe?.InfProt.XMotivo
                ?? autorizacao.RetConsSitCTe?.FirstOrDefault()?.XMotivo
                ?? autorizacao.Result?.XMotivo
                ?? string.Empty;

            var chCte = protCTe?.InfProt.ChCTe;
            var nProt = protCTe?.InfProt.NProt;
            var nRec = string.Empty;
            var tpAmb = protCTe?.InfProt.TpAmb ?? autorizacao.Result?.TpAmb;
            var dhRecbto = protCTe?.InfProt.DhRecbtoField ?? DateTime.Now.ToString();
            var digVal = protCTe?.InfProt.DigVal;
            var verAplic = protCTe?.InfProt.VerAplic ?? autorizacao.Result.VerAplic;
            Enum.TryParse(autorizacao.Result.GetType().Name, true, out TipoRetornoCTe tipo);

            DateTime? dataRecbto = null;
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDataRecbto))
                dataRecbto = parsedDataRecbto;

            var xmlDistribuicao = cStat == 100 && chCte != null && autorizacao.CteProcResults.ContainsKey(chCte)
                ? autorizacao.CteProcResults[chCte].GerarXML().OuterXml
                : string.Empty;

            return new RetornoIteracaoCTeDTo()
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChNFe = chCte,
                NProt = nProt,
                NRec = nRec,
                TpAmb = tpAmb ?? 0,
                DhRecbto = dataRecbto,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic
            };
        }

        /// <summary>
        /// Reader for the service-order kind. The distribution XML comes from the processed
        /// CTeOS entry.
        /// </summary>
        private RetornoIteracaoCTeDTo PopulaRetornoIteracaoCTeOs(global::Unimake.Business.DFe.Servicos.CTeOS.Autorizacao autorizacao)
        {
            // Same fallback order as the simplified reader, applied to the CTeOS service's
            // RetConsSitCTes list.
            var protCTe = autorizacao.Result?.ProtCTe ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.ProtCTe;

            int cStat = protCTe?.InfProt.CStat
                        ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.CStat
                        ?? autorizacao.Result?.CStat
                        ?? 0;

            var xMotivo = protCTe?.InfProt.XMotivo
                ?? autorizacao.RetConsSitCTes?.FirstOrDefault()?.XMotivo
                ?? autorizacao.Result?.XMotivo
                ?? string.Empty;

            var chCte = protCTe?.InfProt.ChCTe;
            var nProt = protCTe?.InfProt.NProt;
            var nRec = string.Empty;
            var tpAmb = protCTe?.InfProt.TpAmb ?? autorizacao.Result?.TpAmb;
            var dhRecbto = protCTe?.InfProt.DhRecbtoField ?? DateTime.Now.ToString();
            var digVal = protCTe?.InfProt.DigVal;
            var verAplic = protCTe?.InfProt.VerAplic ?? autorizacao.Result.VerAplic;
            var tipoRetorno = Enum.TryParse(autorizacao.Result.GetType().Name, true, out TipoRetornoCTe tipo) ? tipo : TipoRetornoCTe.Desconhecido;

            DateTime? dataRecbto = null;
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDataRecbto))
                dataRecbto = parsedDataRecbto;

            // Same condition as the other readers: status 100 plus a key found among the processed
            // entries.
            var xmlDistribuicao = cStat == 100 && chCte != null && autorizacao.CteOSProcResults.ContainsKey(chCte)
                ? autorizacao.CteOSProcResults[chCte].GerarXML().OuterXml
                : string.Empty;

            return new RetornoIteracaoCTeDTo
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChNFe = chCte,
                NProt = nProt,
                NRec = nRec,
                TpAmb = tpAmb ?? 0,
                DhRecbto = dataRecbto,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic,
                TipoRetorno = tipoRetorno
            };
        }
    }
}
