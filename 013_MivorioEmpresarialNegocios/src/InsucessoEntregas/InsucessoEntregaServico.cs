/*
 * Builds the XML for delivery-failure events on NF-e or CT-e documents and for their
 * cancellations, writes it to disk and stores its bytes in the database. The public
 * GerarXmlInsucessoEntrega picks the NF-e or CT-e builder by the runtime type of the event, saves
 * the document under a folder named from the origin, then passes the file path to
 * ConverteByteAtualizaXmlBanco. The helper methods map the same four event types to an event code,
 * a description, a database column and a file name. The company, branch and origin given to the
 * constructor fix the issuer data and folder for every call.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.InsucessoEntrega;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.InsucessoEntregas;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.InsucessoEntregas
{
    public class InsucessoEntregaServico
    {
        /// <summary>
        /// One context is resolved from the IoC kernel in the constructor and shared by the
        /// repository and the branch lookup service, so both work on the same database session.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private readonly InsucessoEntregaRepositorio _insucessoEntregaRepositorio;
        private readonly BuscaFilialServico _buscaFilialServico;
        /// <summary>
        /// Company and branch codes are used only to look up the issuer's CNPJ and the IBGE state
        /// code of the branch while the XML is built.
        /// </summary>
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        /// <summary>
        /// The origin's description names the working folder, the schema and the file-name prefix,
        /// so a service instance serves a single origin.
        /// </summary>
        private readonly EOrigemInsucessoEntrega _origem;


        public InsucessoEntregaServico(int codigoEmpresa, int codigoFilial, EOrigemInsucessoEntrega origem)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _origem = origem;
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _insucessoEntregaRepositorio = new InsucessoEntregaRepositorio(_contexto);
            _buscaFilialServico = new BuscaFilialServico(_contexto);
        }        

        #region Monta XMLs 

        /// <summary>
        /// Builds an NF-e envEvento document: one lot holding one event, whose detEvento carries
        /// the fields specific to the event type after the common descEvento, cOrgaoAutor and
        /// verAplic.
        /// </summary>
        private XDocument GerarXmlEnvioInsucessoEntrega(InsucessoEntregaBase evento)
        {
            var detEvento = new List<XElement>();
            XNamespace ns = "http://www.portalfiscal.inf.br/nfe";
            // A cancellation carries only the protocol of the event it cancels; a failure
            // transmission carries attempt time, reason, optional justification and hash, in that
            // element order.
            if (evento is CancelaInsucessoEntregaNFe)
            {
                detEvento.Add(new XElement(ns + "nProtEvento", ((CancelaInsucessoEntregaNFe)evento).NumeroProtocoloEvento));
            }
            else if (evento is InsucessoEntregaTransmissao)
            {
                detEvento.Add(new XElement(ns + "dhTentativaEntrega", ((InsucessoEntregaTransmissao)evento).DataHoraTentativaEntrega.ToString("yyyy-MM-ddTHH:mm:sszzz")));
                detEvento.Add(new XElement(ns + "tpMotivo", ((InsucessoEntregaTransmissao)evento).TipoMotivo));

                // The justification element is written only when the reason is Outros; a null
                // justification becomes an empty element rather than being omitted.
                if(((InsucessoEntregaTransmissao)evento).TipoMotivo == (int)EMotivoInsucessoEntrega.Outros)
                {
                    detEvento.Add(new XElement(ns + "xJustMotivo", ((InsucessoEntregaTransmissao)evento).JustificativaMotivo ?? ""));
                }

                detEvento.Add(new XElement(ns + "hashTentativaEntrega", ((InsucessoEntregaTransmissao)evento).HashTentativaEntrega));
            }

            var tipoEvento = ObterTipoEvento(evento);
            var descEvento = ObterDescricaoEvento(evento);
            // verAplic is the first 20 characters of the bare schema name, taken from
            // ObterSchemaXsd with apenasNomeXsd set to true.
            var versaoAplicativo = ObterSchemaXsd(evento, true).Substring(0, 20);

            var _dadosFilialPrincipal = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
            var codigoIbgeCUfAutor = _buscaFilialServico.BuscarCodigoIbgeUfEntidadeFilial(_codigoFilial, _codigoEmpresa);

            return new XDocument(
                new[]
                {
                    new XElement(
                        ns + "envEvento",
                        new XAttribute("versao", "1.00"),
                        new XElement(ns + "idLote", evento.CodigoLote),
                        new XElement(
                            ns + "evento",
                            new XAttribute("versao", "1.00"),
                            new XElement(
                                ns + "infEvento",
                                new XAttribute("Id", $"ID{tipoEvento}{evento.ChaveNFe}{evento.NumeroSequenciaEvento:00}"),
                                new XElement(ns + "cOrgao", 92),
                                new XElement(ns + "tpAmb", evento.TipoAmbiente),
                                new XElement(ns + "CNPJ", _dadosFilialPrincipal.NumeroCPFCNPJSemFormatacao),
                                new XElement(ns + "chNFe", evento.ChaveNFe),
                                new XElement(ns + "dhEvento", evento.DataHoraEvento.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                                new XElement(ns + "tpEvento", tipoEvento),
                                new XElement(ns + "nSeqEvento", evento.NumeroSequenciaEvento),
                                new XElement(ns + "verEvento", evento.VersaoEvento),
                                new XElement(
                                    ns + "detEvento",
                                    new XAttribute("versao", evento.VersaoEvento),
                                    new XElement(ns + "descEvento", descEvento),
                                    new XElement(ns + "cOrgaoAutor", codigoIbgeCUfAutor),
                                    new XElement(ns + "verAplic", versaoAplicativo),
                                    detEvento.ToArray()))))
                });
        }

        /// <summary>
        /// Builds a CT-e eventoCTe document; the event-specific group (evIECTe or evCancIECTe) is
        /// wrapped inside detEvento, and the CT-e key comes from the event subtype rather than from
        /// the base class.
        /// </summary>
        private XDocument GerarXmlEnvioInsucessoEntregaCTe(InsucessoEntregaBase evento)
        {
            var detEvento = new List<XElement>();
            XNamespace ns = "http://www.portalfiscal.inf.br/cte";
            // Stays empty when the event is neither CT-e subtype, so the Id and chCTe would carry
            // no key.
            string chaveCTe = "";

            var tipoEvento = ObterTipoEvento(evento);
            var descEvento = ObterDescricaoEvento(evento);
            var _dadosFilialPrincipal = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
            var codigoIbgeCUfAutor = _buscaFilialServico.BuscarCodigoIbgeUfEntidadeFilial(_codigoFilial, _codigoEmpresa);

            if(evento is TransmiteInsucessoEntregaCte)
            {
                var insucessoEntregaCte = (TransmiteInsucessoEntregaCte)evento;
                chaveCTe = insucessoEntregaCte.ChaveCTe;
                detEvento.Add
                (
                  new XElement
                  (
                     ns + "evIECTe",
                     new XElement(ns + "descEvento", descEvento),
                     new XElement(ns + "nProt", insucessoEntregaCte.NumeroProtocoloCTe),
                     new XElement(ns + "dhTentativaEntrega", insucessoEntregaCte.DataHoraTentativaEntrega.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                     new XElement(ns + "tpMotivo", insucessoEntregaCte.TipoMotivo),
                     insucessoEntregaCte.TipoMotivo == (int)EMotivoInsucessoEntrega.Outros ? new XElement(ns + "xJustMotivo", insucessoEntregaCte.JustificativaMotivo ?? "") : null,
                     new XElement(ns + "hashTentativaEntrega", insucessoEntregaCte.HashTentativaEntrega),
                     new XElement(ns + "infEntrega", new XElement(ns + "chNFe", evento.ChaveNFe))
                  )
                );
            }
            else if (evento is CancelaInsucessoEntregaCTe)
            {
                var cancelaInsucessoEntregaCte = (CancelaInsucessoEntregaCTe)evento;
                chaveCTe = cancelaInsucessoEntregaCte.ChaveCTe;
                detEvento.Add
                (
                    new XElement
                    (
                        ns + "evCancIECTe",
                        new XElement(ns + "descEvento", descEvento),
                        new XElement(ns + "nProt", cancelaInsucessoEntregaCte.NumeroProtocoloCTe),
                        new XElement(ns + "nProtIE", cancelaInsucessoEntregaCte.NumeroProtocoloCTeCancelamento)
                    )
                );
            }

            return new XDocument(
                new[]
                {
                    new XElement(
                        ns + "eventoCTe",
                        new XAttribute("versao", "4.00"),
                        new XElement(
                            ns + "infEvento",
                            new XAttribute("Id", $"ID{tipoEvento}{chaveCTe}{evento.NumeroSequenciaEvento:000}"),
                            new XElement(ns + "cOrgao", codigoIbgeCUfAutor),
                            new XElement(ns + "tpAmb", evento.TipoAmbiente),
                            new XElement(ns + "CNPJ", _dadosFilialPrincipal.NumeroCPFCNPJSemFormatacao),
                            new XElement(ns + "chCTe", chaveCTe),
                            new XElement(ns + "dhEvento", evento.DataHoraEvento.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                            new XElement(ns + "tpEvento", tipoEvento),
                            new XElement(ns + "nSeqEvento", evento.NumeroSequenciaEvento),
                            new XElement(ns + "detEvento",
                                new XAttribute("versaoEvento", "4.00"),
                                detEvento.ToArray()))
                    )
                });
        }

        #endregion

        #region Metodos Auxiliares

        /// <summary>
        /// Maps the event subtype to its event code; the checks run in order and the first match
        /// wins, and an unknown type yields an empty string.
        /// </summary>
        private string ObterTipoEvento(InsucessoEntregaBase operacao)
        {
            if (operacao is CancelaInsucessoEntregaNFe)
            {
                return "110193";
            }
            else if (operacao is TransmiteInsucessoEntregaCte)
            {
                return "110190";
            }
            else if (operacao is CancelaInsucessoEntregaCTe)
            {
                return "110191";
            }
            else if(operacao is InsucessoEntregaTransmissao)
            {
                return "110192";
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives the descEvento text for each subtype in the same order as ObterTipoEvento; an
        /// unknown type yields an empty string.
        /// </summary>
        private string ObterDescricaoEvento(InsucessoEntregaBase operacao)
        {
            if (operacao is CancelaInsucessoEntregaNFe)
            {
                return "Cancelamento Insucesso na Entrega da NF-e";
            }
            else if (operacao is TransmiteInsucessoEntregaCte)
            {
                return "Insucesso na Entrega do CT-e";
            }
            else if (operacao is CancelaInsucessoEntregaCTe)
            {
                return "Cancelamento do Insucesso de Entrega do CT-e";
            }
            else if (operacao is InsucessoEntregaTransmissao)
            {
                return "Insucesso na Entrega da NF-e";
            }

            return string.Empty;
        }

        /// <summary>
        /// Chooses the database column that receives the XML bytes: cancellations and sends each
        /// have one column for the XML sent and another for the web service response, chosen by
        /// retornoWebservice.
        /// </summary>
        private string CampoBancoGravarXml(InsucessoEntregaBase operacao, bool retornoWebservice = false)
        {
            if (operacao is CancelaInsucessoEntregaNFe || operacao is CancelaInsucessoEntregaCTe)
            {
                if (!retornoWebservice)
                {
                    return "IM_XML_CANCELAMENTO";
                }
                else
                {
                    return "IM_XML_RETORNO_CANCELAMENTO";
                }
            }
            else if (operacao is TransmiteInsucessoEntregaCte || operacao is InsucessoEntregaTransmissao)
            {
                if (!retornoWebservice)
                {
                    return "IM_XML_ENVIO";
                }
                else
                {
                    return "IM_XML_RETORNO_ENVIO";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the file name from the origin description, an operation marker and the key plus
        /// the sequence padded to three digits; for sequence 7 a send becomes
        /// "&lt;origin&gt;_Envio_&lt;key&gt;007.xml".
        /// </summary>
        public string CaminhoNomeArquivoXml(string chaveNFe, int sequencialInsucesso, InsucessoEntregaBase operacao, bool apenasNomeArquivo = false)
        {
            string pastaOrigem = _origem.ObterDescricao();

            string tempNomeNota = $"{chaveNFe}{sequencialInsucesso:000}";

            string nomeArquivoXml = string.Empty;

            if (operacao is CancelaInsucessoEntregaNFe || operacao is CancelaInsucessoEntregaCTe)
            {
                nomeArquivoXml = $"{pastaOrigem}_Cancl_{tempNomeNota}";
            }
            else if (operacao is TransmiteInsucessoEntregaCte || operacao is InsucessoEntregaTransmissao)
            {
                nomeArquivoXml = $"{pastaOrigem}_Envio_{tempNomeNota}";
            }

            // The extension is left off only when apenasNomeArquivo is true.
            return !apenasNomeArquivo ? nomeArquivoXml + ".xml" : nomeArquivoXml;
        }

        /// <summary>
        /// Returns the full path of the saved file; the same path is read back to fill the database
        /// column, so saving must come before ConverteByteAtualizaXmlBanco.
        /// </summary>
        public string GerarXmlInsucessoEntrega(string chaveNFe, int sequencialInsucesso, int codigoIdentificador, InsucessoEntregaBase dadosGerarXml)
        {
            try
            {
                // The folder sits under the application's startup directory, for example
                // StartupPath\<origin>\InsucessoEntrega\, and is created on first use.
                string pastaDestino = Application.StartupPath + "\\" + _origem.ObterDescricao() + "\\InsucessoEntrega\\";

                if (!Directory.Exists(pastaDestino))
                {
                    Directory.CreateDirectory(pastaDestino);
                }

                pastaDestino += CaminhoNomeArquivoXml(chaveNFe, sequencialInsucesso, dadosGerarXml);

                XDocument xmlGerado = null;

                if (dadosGerarXml is TransmiteInsucessoEntregaCte || dadosGerarXml is CancelaInsucessoEntregaCTe)
                {
                    xmlGerado = GerarXmlEnvioInsucessoEntregaCTe(dadosGerarXml);
                }
                else if (dadosGerarXml is CancelaInsucessoEntregaNFe || dadosGerarXml is InsucessoEntregaTransmissao)
                {
                    xmlGerado = GerarXmlEnvioInsucessoEntrega(dadosGerarXml);
                }

                xmlGerado.Save(pastaDestino);

                // Called without xmlVirtual and with retornoWebservice false, so the bytes come
                // from the saved file and go to the send or cancellation column.
                ConverteByteAtualizaXmlBanco(codigoIdentificador, pastaDestino, dadosGerarXml);

                return pastaDestino;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Stores XML bytes for the record given by codigoIdentificador; when xmlVirtual is given,
        /// its OuterXml is encoded as UTF-8 and caminhoXml is not read, otherwise the whole file at
        /// caminhoXml is read.
        /// </summary>
        public void ConverteByteAtualizaXmlBanco(int codigoIdentificador, string caminhoXml, InsucessoEntregaBase entidadeXml, XmlNode xmlVirtual = null, bool retornoWebservice = false)
        {
            try
            {
                byte[] dadosArquivo;

                if (xmlVirtual != null)
                {
                    dadosArquivo = Encoding.UTF8.GetBytes(xmlVirtual.OuterXml);
                }
                else
                {
                    using (FileStream arquivo = new FileStream(caminhoXml, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader binaryReader = new BinaryReader(arquivo))
                        {
                            dadosArquivo = binaryReader.ReadBytes((int)arquivo.Length);
                        }
                    }
                }

                // retornoWebservice selects between the sent-XML and response columns through
                // CampoBancoGravarXml.
                _insucessoEntregaRepositorio.AtualizarXml(codigoIdentificador, dadosArquivo, CampoBancoGravarXml(entidadeXml, retornoWebservice));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns either the bare schema name, such as evento&lt;origin&gt;_v4, or its full path
        /// under the Schemas folder with ".00.xsd" appended.
        /// </summary>
        public string ObterSchemaXsd(InsucessoEntregaBase operacao, bool apenasNomeXsd = false)
        {
            string pastaOrigem = _origem.ObterDescricao();

            string nomeXsd = string.Empty;

            if (operacao is TransmiteInsucessoEntregaCte || operacao is CancelaInsucessoEntregaCTe)
            {
                nomeXsd = "evento" + pastaOrigem + "_v4";
            }
            else if (operacao is CancelaInsucessoEntregaNFe || operacao is InsucessoEntregaTransmissao)
            {
                nomeXsd = "evento" + pastaOrigem + "_v4";
            }

            return !apenasNomeXsd ? Application.StartupPath + "\\" + pastaOrigem + "\\Schemas\\" + nomeXsd + ".00.xsd" : nomeXsd;
        }

        #endregion
    }
}
