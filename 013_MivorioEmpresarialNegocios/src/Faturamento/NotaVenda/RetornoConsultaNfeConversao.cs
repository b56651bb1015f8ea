/*
 * Turns the XML reply of an NF-e status query into a ConsultaNfe read model. The static service
 * checks the path or text and deserializes it with XmlSerializer into TRetConsSitNFe.
 * ConsultaNfe.CriarDe then copies the fields it exposes, and a registered cancellation event may
 * override the status, reason and protocol. Errors reach callers as ArgumentException,
 * FileNotFoundException or InvalidOperationException.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Mivorio.Empresarial.Negocios.Faturamento.NotaVenda.EstruturasSchemasNfe;

namespace Mivorio.Empresarial.Negocios.Faturamento.NotaVenda
{
    public static class RetornoConsultaNfeConversaoServico
    {
        public static ConsultaNfe ParsearArquivo(string caminhoArquivo)
        {
            if (string.IsNullOrWhiteSpace(caminhoArquivo))
            {
                throw new ArgumentException("Caminho do arquivo não pode ser vazio", nameof(caminhoArquivo));
            }

            if (!File.Exists(caminhoArquivo))
            {
                throw new FileNotFoundException($"Arquivo não encontrado: {caminhoArquivo}");
            }

            string xml = File.ReadAllText(caminhoArquivo);
            return ParsearXml(xml);
        }

        public static ConsultaNfe ParsearXml(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                throw new ArgumentException("XML não pode ser vazio", nameof(xml));
            }

            try
            {
                // The root element must be named retConsSitNFe in no namespace, overriding any
                // root mapping declared on the type; a root with another name or namespace makes
                // Deserialize throw.
                var serializer = new XmlSerializer(typeof(TRetConsSitNFe), 
                    new XmlRootAttribute("retConsSitNFe") { Namespace = "" });

                using (StringReader reader = new StringReader(xml))
                {
                    var retorno = serializer.Deserialize(reader) as TRetConsSitNFe;

                    if (retorno == null)
                    {
                        throw new InvalidOperationException("Falha ao deserializar XML da consulta NFe");
                    }

                    return ConsultaNfe.CriarDe(retorno);
                }
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Erro ao processar XML da consulta NFe", ex);
            }
        }
    }

    /// <summary>
    /// Read-only view of one query reply. It is created only through CriarDe, and its setters are
    /// private.
    /// </summary>
    public class ConsultaNfe
    {
        private ConsultaNfe(TRetConsSitNFe retorno)
        {
            // ChaveNfe, CodigoStatus and VerAplic are copied as they are and may be null. Motivo
            // and NumeroProtocolo fall back to empty strings.
            ChaveNfe = retorno.chNFe;
            CodigoStatus = retorno.cStat;
            Motivo = retorno.xMotivo ?? string.Empty;
            NumeroProtocolo = retorno.protNFe?.infProt?.nProt ?? string.Empty;
            TpAmb = ObterValorXmlEnum(retorno.tpAmb);
            VerAplic = retorno.verAplic;
            // Without a protocol, DtProtocolo falls back to the current local time, so it is not
            // always a date taken from the reply.
            DtProtocolo = retorno?.protNFe?.infProt?.dhRecbto ?? DateTime.Now;
            // The digest bytes become Base64 text, or an empty string when no protocol digest is
            // present.
            DigVal = Convert.ToBase64String(retorno?.protNFe?.infProt?.digVal ?? Array.Empty<byte>());
            // Runs last because it can overwrite CodigoStatus, Motivo and NumeroProtocolo set
            // above.
            ProcessarEventoCancelamento(retorno);
        }

        /// <summary>
        /// Returns the name given by the enum member's XmlEnum attribute, which is the value used
        /// in the XML. The member name is the fallback when no such attribute exists.
        /// </summary>
        private string ObterValorXmlEnum(TAmb tpAmb)
        {
            return typeof(TAmb).GetField(tpAmb.ToString())
                .GetCustomAttributes(typeof(XmlEnumAttribute), false)
                .Cast<XmlEnumAttribute>()
                .FirstOrDefault()?.Name ?? tpAmb.ToString();
        }

        public string ChaveNfe { get; private set; }
        public string CodigoStatus { get; private set; }
        public string Motivo { get; private set; }
        public string NumeroProtocolo { get; private set; }
        public string TpAmb { get; private set; }
        public string VerAplic { get; private set; }
        public DateTime DtProtocolo { get; private set; }
        public string DigVal { get; private set; }

        public static ConsultaNfe CriarDe(TRetConsSitNFe retorno)
        {
            return new ConsultaNfe(retorno);
        }

        /// <summary>
        /// Status 100 means authorized and 101 means cancelled; the cancellation event logic below
        /// can replace the status read from the reply.
        /// </summary>
        public bool EstaAutorizada() => CodigoStatus == "100";
        public bool EstaCancelada() => CodigoStatus == "101";

        /// <summary>
        /// Appends the cancellation justification to Motivo with " - ", skipping blank parts.
        /// Example: "Cancelamento" and "X" give "Cancelamento - X".
        /// </summary>
        private void AdicionarJustificativaCancelamento(TProcEvento procEvento)
        {
            var detEvento = procEvento?.evento?.infEvento?.detEvento;
            if (detEvento?.Any == null) return;

            // XmlNode.Value is null for element nodes, so text is appended only when the first
            // child of Any is a text-like node.
            var textoAnyElement = detEvento.Any.FirstChild?.Value;
            if (!string.IsNullOrWhiteSpace(textoAnyElement))
            {
                Motivo = string.Join(" - ", new[] { Motivo, textoAnyElement }
                    .Where(s => !string.IsNullOrWhiteSpace(s)));
            }
        }

        private void ProcessarEventoCancelamento(TRetConsSitNFe retorno)
        {
            // Only the first registered cancellation event is inspected; other events are ignored.
            var procEvento = retorno.procEventoNFe?.FirstOrDefault(p =>
                p?.retEvento?.infEvento?.cStat == "135" &&
                string.Equals(p.retEvento.infEvento.xEvento, "Cancelamento", StringComparison.Ordinal));
            // With no registered cancellation event, the values read from the reply stay as they
            // are.
            if (procEvento?.retEvento?.infEvento == null) return;

            var infEvento = procEvento.retEvento.infEvento;

            if (infEvento.cStat != "135") return;

            // A registered event titled exactly Cancelamento turns the status into 101. The lookup
            // above finds only such events, so the 135 branch is not reached.
            if (infEvento.cStat == "135" &&
                string.Equals(infEvento.xEvento, "Cancelamento", StringComparison.Ordinal))
            {
                CodigoStatus = "101";
            }
            else
            {
                CodigoStatus = "135";
            }

            // Motivo becomes the event title, else the event's reason, else the earlier value. The
            // justification is appended to it afterwards.
            Motivo = infEvento.xEvento ?? infEvento.xMotivo ?? Motivo;
            NumeroProtocolo = infEvento.nProt ?? NumeroProtocolo;

            AdicionarJustificativaCancelamento(procEvento);
        }
    }
}
