/*
 * Sends NF-e and NFCom documents and queries NF-e status through the Unimake DFe services, then
 * maps each service result into the project's return DTOs. The constructor builds one Configuracao
 * holding the certificate, schema version, environment and emission type, and every service call
 * reuses it. Sending an NF-e runs the authorization first. If a receipt number comes back, the
 * code polls the receipt query, sleeping between calls, until the status is no longer 105 or the
 * attempt limit is passed. The private Popula methods choose the protocol from the direct result
 * or from the follow-up query, filling gaps with fallback values.
 */
using Mivorio.Empresarial.Negocios.Unimake.Nfe.DTo;
using System.Threading;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Xml.NFe;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using Unimake.Business.DFe.Servicos.NFe;
using NFComServicos = Unimake.Business.DFe.Servicos.NFCom;

namespace Mivorio.Empresarial.Negocios.Unimake.Nfe
{
    public class NFe
    {
        /// <summary>
        /// Upper bound checked with &lt;= in the polling loop, so a status that stays at 105 runs
        /// the receipt query and sleep four times (tentativa 0, 1, 2, 3) before the loop stops.
        /// </summary>
        private const int NUMEROMAXIMOTENTATIVAS = 3;
        /// <summary>
        /// Shared by every service call. SetVersao changes only _versao, not SchemaVersao here, so
        /// requests built afterwards can carry a different version than this configuration.
        /// </summary>
        private Configuracao _configuracao;
        private string _versao;

        /// <summary>
        /// Inicializa a classe Nfe e NFComunicacao com o Certificado Digital e Versão da mensagem
        /// </summary>
        /// <param name="certificadoDigital">Certificado digital A1 (deve estar instalado no repositório de certificados digitais do Windows)</param>
        /// <param name="versao">Versão da mensagem a ser enviada ao web service</param>
        /// <param name="ambiente">Tipo de ambiente a ser conectado (Homologação / Produção)</param>
        /// <param name="tipoEmissao">Enumerador do Tipo de emissão da NF-e</param>
        public NFe(X509Certificate2 certificadoDigital, string versao, string ambiente, TipoEmissao tipoEmissao)
        {
            _versao = versao;
            // int.Parse throws on non-numeric input, and the cast to TipoAmbiente does no range
            // check.
            _configuracao = new Configuracao
            {
                SchemaVersao = _versao,
                CertificadoDigital = certificadoDigital,
                TipoAmbiente = (TipoAmbiente)int.Parse(ambiente),
                TipoEmissao = tipoEmissao
            };
        }
        /// <summary>
        /// Same as the first constructor, but it also sets TipoDFe on the configuration.
        /// </summary>
        public NFe(X509Certificate2 certificadoDigital, string versao, string ambiente, TipoEmissao tipoEmissao, TipoDFe tipoDFe)
        {
            _versao = versao;
            _configuracao = new Configuracao
            {
                TipoDFe = tipoDFe,
                SchemaVersao = _versao,
                CertificadoDigital = certificadoDigital,
                TipoAmbiente = (TipoAmbiente)int.Parse(ambiente),
                TipoEmissao = tipoEmissao
            };
        }

        /// <summary>
        /// Seta a versão do XSD
        /// </summary>
        public void SetVersao(string versao)
        {
            _versao = versao;
        }

        /// <summary>
        /// Obtém a versão do XSD
        /// </summary>
        public string GetVersao()
        {
            return _versao;
        }

        /// <summary>
        /// Runs synchronously: it blocks the calling thread during Thread.Sleep and returns only
        /// after polling ends.
        /// </summary>
        public RetornoIteracaoNFeDTo EnviarNFeAsync(string xml)
        {
            var autorizacao = new Autorizacao(xml, _configuracao);
            autorizacao.Executar();
            var response = autorizacao.Result;

            // No receipt info means the reply came back without a batch receipt, or with none at
            // all, so it is mapped as it is with nothing to poll.
            if (response?.InfRec == null)
                return PopulaRetornoIteracaoNFe(autorizacao);

            var tentativa = 0;
            // TMed is the wait time in seconds reported by the service. It falls back to 5 when
            // missing or not numeric. For example, "2" becomes 2000 ms after the multiply.
            if (!int.TryParse(autorizacao.Result.InfRec.TMed, out var periodoEsperaTentativas))
                periodoEsperaTentativas = 5;
            periodoEsperaTentativas *= 1000;

            do
            {
                autorizacao.RetConsReciNFe = ObterRetConsReciNFe(autorizacao.Result.InfRec.NRec);
                // Waits when no protocol has arrived yet or the batch is still being processed
                // (105). A reply with no protocols but another status sleeps once and then leaves
                // the loop.
                if ((autorizacao.RetConsReciNFe?.ProtNFe.Count ?? 0) == 0 || autorizacao.RetConsReciNFe.CStat == 105)
                {
                    Thread.Sleep(periodoEsperaTentativas);
                    tentativa++;
                }
            } while (tentativa <= NUMEROMAXIMOTENTATIVAS && autorizacao.RetConsReciNFe.CStat == 105);

            return PopulaRetornoIteracaoNFe(autorizacao);
        }
        /// <summary>
        /// NFCom authorization is synchronous, so the reply is mapped right away with no receipt
        /// polling.
        /// </summary>
        public RetornoIteracaoNFComDTo EnviarNFComAsync(string xml)
        {
            var autorizacao = new NFComServicos.AutorizacaoSinc(xml, _configuracao);
            autorizacao.Executar();
            var response = autorizacao.Result;

            return PopulaRetornoIteracaoNFCom(autorizacao);
        }

        /// <summary>
        /// Consulta a situação de um documento fiscal eletrônico (modelo 55, 59, 65)
        /// </summary>
        /// <param name="xml">Arquivo xml com a nota emitida</param>
        /// <param name="numeroNota">Número da chave de acesso da nota fiscal</param>
        /// <returns>Retorno da consulta com as informações da consulta</returns>
        public RetornoIteracaoNFeDTo ConsultarSituacao(string xml, string numeroNota)
        {
            // Stays empty unless a consulted protocol reports status 100.
            string xmlDistribuicao = string.Empty;
            // The Autorizacao is built only to reach its signed XML and its processed-document
            // results. It is never executed here.
            var enviNFe = new EnviNFe().LoadFromXML(xml);
            var autorizacao = new Autorizacao(enviNFe, _configuracao);

            var consultaProtocolo = new ConsultaProtocolo(PopulaConsultaSituacaoNFe(numeroNota), _configuracao);
            consultaProtocolo.Executar();

            // Adding the query result to the Autorizacao's list allows the lookup below to find a
            // processed document for that access key.
            autorizacao.RetConsSitNFes.Add(consultaProtocolo.Result);
            // The variable is overwritten for each entry, so the last entry in the list decides
            // the outcome. Authorized (100) entries are looked up by access key through the
            // indexer.
            autorizacao.RetConsSitNFes.ForEach(retConsSitNFe => xmlDistribuicao = retConsSitNFe.ProtNFe?.InfProt?.CStat == 100 ? autorizacao.NfeProcResults[retConsSitNFe.ProtNFe.InfProt.ChNFe].GerarXML().OuterXml : "");

            var result = consultaProtocolo.Result;

            // DateTime.Parse throws when the receipt date is missing or unparseable, unlike the
            // TryParse used by the Popula methods.
            return new RetornoIteracaoNFeDTo()
            {
                CStat = result.CStat,
                XMotivo = result.XMotivo,
                XmlDistribuicao = xmlDistribuicao,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                ChNFe = result.ChNFe,
                NProt = result.ProtNFe?.InfProt?.NProt,
                DhRecbto = DateTime.Parse(result.DhRecbtoField)
            };
        }

        /// <summary>
        /// Popula os dados de retorno da execução do método autorizacao
        /// </summary>
        /// <param name="autorizacao">Retorno populado pela execução </param>
        /// <returns>Retorno da execução com as informações populadas</returns>
        private RetornoIteracaoNFeDTo PopulaRetornoIteracaoNFe(Autorizacao autorizacao)
        {
            // A synchronous result carries the protocol directly. Otherwise the first protocol
            // from the receipt query is used.
            var protocolo = autorizacao.Result?.ProtNFe ?? autorizacao.RetConsReciNFe?.ProtNFe?.FirstOrDefault();
            // Takes the first non-null value in the order protocol, receipt query, authorization
            // result, then 0. For example, a receipt status of 104 with a protocol status of 100
            // yields 100.
            var cStat = protocolo?.InfProt.CStat ?? autorizacao.RetConsReciNFe?.CStat ?? autorizacao.Result?.CStat ?? 0;
            var xMotivo = protocolo?.InfProt.XMotivo ?? autorizacao.RetConsReciNFe?.XMotivo ?? autorizacao.Result?.XMotivo ?? string.Empty;
            var chNFe = protocolo?.InfProt.ChNFe;
            var nProt = protocolo?.InfProt.NProt;
            // Empty when no receipt query was made.
            var nRec = autorizacao.RetConsReciNFe?.NRec ?? string.Empty;
            var tpAmb = protocolo?.InfProt.TpAmb;
            // Uses the same fallback order as cStat, so the batch receipt time stands in when
            // there is no protocol.
            var dhRecbto = protocolo?.InfProt.DhRecbtoField ?? autorizacao.RetConsReciNFe?.DhRecbtoField ?? autorizacao.Result?.DhRecbtoField;
            var digVal = protocolo?.InfProt.DigVal;
            var verAplic = protocolo?.InfProt.VerAplic;
            var id = protocolo?.InfProt.Id;
            var cUF = autorizacao.Result?.CUF ?? autorizacao.RetConsReciNFe?.CUF;

            // Remains null when the date is absent or cannot be parsed, and no exception is
            // raised.
            DateTime? dtRecbto = null;
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDate))
            {
                dtRecbto = parsedDate;
            }
            // The distribution XML is produced only for authorized documents (100) whose key
            // exists in NfeProcResults. Otherwise it is empty.
            var xmlDistribuicao = cStat == 100 && chNFe != null && autorizacao.NfeProcResults.ContainsKey(chNFe) ? autorizacao.NfeProcResults[chNFe].GerarXML().OuterXml : string.Empty;

            return new RetornoIteracaoNFeDTo
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChNFe = chNFe,
                NProt = nProt,
                NRec = nRec,
                TpAmb = tpAmb ?? TipoAmbiente.Homologacao,
                DhRecbto = dtRecbto,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic,
                Id = id,
                CodigoUf = cUF
            };
        }
        private RetornoIteracaoNFComDTo PopulaRetornoIteracaoNFCom(NFComServicos.AutorizacaoSinc autorizacao)
        {
            // Falls back to the first protocol in RetConsSitNFCom when the direct result has none.
            var protocolo = autorizacao.Result?.ProtNFCom ?? autorizacao.RetConsSitNFCom?.FirstOrDefault()?.ProtNFCom;
            var cStat = protocolo?.InfProt.CStat ?? autorizacao.RetConsSitNFCom?.FirstOrDefault()?.CStat ?? autorizacao.Result?.CStat ?? 0;
            var xMotivo = protocolo?.InfProt.XMotivo ?? autorizacao.RetConsSitNFCom?.FirstOrDefault()?.XMotivo ?? autorizacao.Result?.XMotivo ?? string.Empty;
            var chNFCom = protocolo?.InfProt.ChNFCom;
            var nProt = protocolo?.InfProt.NProt;
            // NFCom authorization returns no receipt number, so NRec is always empty.
            var nRec = string.Empty;
            var tpAmb = protocolo?.InfProt.TpAmb;
            // Uses the current local time as text when there is no protocol, so DhRecbto is
            // normally filled.
            var dhRecbto = protocolo?.InfProt.DhRecbtoField ?? DateTime.Now.ToString();
            var digVal = protocolo?.InfProt.DigVal;
            var verAplic = protocolo?.InfProt.VerAplic;
            // Matches the runtime type name of the result, ignoring case, against the
            // TipoRetornoNFe names. ResEvento is used when nothing matches.
            var tipoRetorno = Enum.TryParse(autorizacao.Result.GetType().Name, true, out TipoRetornoNFe tipoRetornoNfeDto) ? tipoRetornoNfeDto : TipoRetornoNFe.ResEvento;

            DateTime? dtRecbto = null;
            if (!string.IsNullOrEmpty(dhRecbto) && DateTime.TryParse(dhRecbto, out var parsedDate))
            {
                dtRecbto = parsedDate;
            }
            // Same rule as for NF-e: it needs status 100 and the access key present in
            // NFComProcResults.
            var xmlDistribuicao = cStat == 100 && chNFCom != null && autorizacao.NFComProcResults.ContainsKey(chNFCom) ? autorizacao.NFComProcResults[chNFCom].GerarXML().OuterXml : string.Empty;
            return new RetornoIteracaoNFComDTo
            {
                CStat = cStat,
                XMotivo = xMotivo,
                ChNFe = chNFCom,
                NProt = nProt,
                NRec = nRec,
                TpAmb = tpAmb ?? TipoAmbiente.Homologacao,
                DhRecbto = dtRecbto,
                XmlAssinado = autorizacao.ConteudoXMLAssinado.OuterXml,
                XmlDistribuicao = xmlDistribuicao,
                DigVal = digVal,
                VerAplic = verAplic,
                TipoRetorno = tipoRetorno
            };
        }

        /// <summary>
        /// Configura o objeto de retorno para a situação da nota
        /// </summary>
        private ConsSitNFe PopulaConsultaSituacaoNFe(string chNFe)
        {
            // Uses _versao rather than the configuration's SchemaVersao, so any value set by
            // SetVersao applies here.
            return new ConsSitNFe
            {
                Versao = _versao,
                TpAmb = _configuracao.TipoAmbiente,
                ChNFe = chNFe
            };
        }


        /// <summary>
        /// Faz a consulta do Recibo do XML da NFe após o envio 
        /// </summary>
        /// <param name="nRec">Recibo para transmissão da NF-e</param>
        /// <returns>Retorno da consulta com as informações da consulta</returns>
        private RetConsReciNFe ObterRetConsReciNFe(string nRec)
        {
            // Makes one receipt query per call. Retry and waiting are handled by the loop in
            // EnviarNFeAsync.
            var retAutorizacao = new RetAutorizacao(PopulaConsutaReciboNFe(nRec), _configuracao);
            retAutorizacao.Executar();

            return retAutorizacao.Result;
        }

        /// <summary>
        /// Configura o objeto de retorno para a consulta do recibo da NFe
        /// </summary>
        /// <param name="nRec">Recibo para transmissão da NF-e</param>
        private ConsReciNFe PopulaConsutaReciboNFe(string nRec)
        {
            // Takes its version from _versao and its environment from the shared configuration,
            // just like the status query.
            var consultaReciboNfe = new ConsReciNFe
            {
                Versao = _versao,
                TpAmb = _configuracao.TipoAmbiente,
                NRec = nRec
            };

            return consultaReciboNfe;
        }
    }
}
