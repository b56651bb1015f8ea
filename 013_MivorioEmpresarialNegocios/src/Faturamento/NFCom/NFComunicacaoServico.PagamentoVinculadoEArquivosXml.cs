/*
 * Builds the linked-payment block (pgtoVinc) for an NFCom and manages the NFCom XML files written
 * under the application folder. A linked-payment block is built either from an invoice, read by
 * launch code, or from an other-notes record, reading payments, installments and payment forms
 * through _buscaFaturamentoServico and the receiving CNPJ through _buscaEntidadeServico.
 * GerarXmlNFCom chooses the folder and file name, picks the envio or cancelamento builder by
 * operacao and formChamou, and saves the document. It then reads the saved bytes back and stores
 * them in the XML column that matches the note table and operation. GerarXmlConsultaNfcom
 * serializes a status query to its own file and does not return its path; CaminhoNomeArquivoXml
 * gives that name for "Consulta".
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using System.Web.Services;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        #region método GerarPagamentoVinculado

        /// <summary>
        /// Returns null when no payment form of the invoice asks to be linked to the note.
        /// Otherwise returns pgtoVinc with one pgto per qualifying installment, or one per
        /// qualifying payment that has no installments. If every linked form has
        /// NumeroFormaPagamentoNfe 1, the returned pgtoVinc has no children.
        /// </summary>
        private XElement GerarPagamentoVinculado(int cdLancamento)
        {
            //Verifica se a forma de pagamento possui o campo 'Vincular pagamento com a nota?' igual a sim
            if (!VerificarPreencherPagamentoVinculado(cdLancamento))
                return null; //Se for por aqui, não gera a tag pagamento vinculado

            // nPag numbers the pgto children from 1 across all payments and installments together.
            // With two payments, the first having three installments and the second none, nPag
            // runs 1, 2, 3 and then 4.
            var numIncrementa = 1;
            var tagNFComPgtoVinc = new List<XElement>();
            var notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(cdLancamento);
            var notaFormaPgto = _buscaFaturamentoServico.ObterFormaPagamentoNota(cdLancamento);
            // Both CNPJs are read once and repeated in every pgto. The PSP base comes from the
            // note's own payment form, and the receiver from the payment intermediary and branch.
            // A missing intermediary code is sent as 0.
            var cnpjBasePSP = _buscaFaturamentoServico.ObterCnpjBasePsp(notaFiscal.CodigoFormaPagamento);
            var cnpjReceb = _buscaEntidadeServico.ObterCnpjRecebedor(notaFiscal.CodigoIntermediadorPagamento.GetValueOrDefault(), notaFiscal.CodigoFilial);

            foreach (var pagamento in notaFormaPgto)
            {
                //Finaliza a tag de pagamento verificando se existe pagamento vinculado, e se o o Indicador de pagamento é diferente 1 'Pagamento à Vista'
                var formaPgto = _buscaFaturamentoServico.ObterFinanceiroFormaPagamento(pagamento.CodigoFormaPagamento);
                // A payment is written only when its NFe payment number differs from 1 and its
                // form has the link flag set. All other payments are skipped and take no nPag.
                if (formaPgto.NumeroFormaPagamentoNfe != 1 && formaPgto.BoolVincularPagamento)
                {
                    // The note's installments are filtered to those belonging to this payment, by
                    // CodigoPagamento against the payment's Codigo.
                    var parcelas = _buscaFaturamentoServico.ObterParcelasNotaFiscal(cdLancamento).Where(p => p.CodigoPagamento == pagamento.Codigo).ToList();
                    if (parcelas.Any()) //Caso na nota exista mais de uma parcela para o pagemento em questão, a TAG PGTO deverá ser duplicado para cada parcela
                    {
                        foreach (var parcela in parcelas)
                        {
                            // Each installment's pgto carries the installment's own transaction
                            // id, not the payment's.
                            tagNFComPgtoVinc.Add(new XElement(nameSpace + "pgto",
                                          new XAttribute("nPag", numIncrementa),
                                   new XAttribute("idTransacao", parcela.IdTransacaoPagamentoParcela),
                                   new XElement(nameSpace + "tpMeioPgto", formaPgto.NumeroFormaPagamentoNfe),
                                   new XElement(nameSpace + "CNPJReceb", cnpjReceb),
                                   new XElement(nameSpace + "CNPJBasePSP", cnpjBasePSP)));

                            numIncrementa++;
                        }
                    }
                    else
                    {
                        tagNFComPgtoVinc.Add(new XElement(nameSpace + "pgto",
                                                                                          new XAttribute("nPag", numIncrementa),
                                                           new XAttribute("idTransacao", pagamento.IdTransacaoPagamento),
                                                           new XElement(nameSpace + "tpMeioPgto", formaPgto.NumeroFormaPagamentoNfe),
                                                           new XElement(nameSpace + "CNPJReceb", cnpjReceb),
                                                           new XElement(nameSpace + "CNPJBasePSP", cnpjBasePSP)));
                        numIncrementa++;
                    }
                }
            }

            // ToArray passes the pgto elements as child content. An empty list yields an empty
            // pgtoVinc element rather than null.
            return new XElement(nameSpace + "pgtoVinc", tagNFComPgtoVinc.ToArray());
        }

        /// <summary>
        /// Follows the same numbering and per-installment expansion as GerarPagamentoVinculado, but
        /// reads payments and installments of the other-notes record. Here a payment qualifies on
        /// NumeroFormaPagamentoNfe alone.
        /// </summary>
        private XElement GerarPagamentoVinculadoOutrasNotas(OutrasNotasEmitidas nota)
        {
            //Verifica se a forma de pagamento possui o campo 'Vincular pagamento com a nota?' igual a sim
            if (!VerificarPreencherPagamentoVinculado(nota.Codigo))
                return null; //Se for por aqui, não gera a tag pagamento vinculado

            var numIncrementa = 1;
            var tagNFComPgtoVinc = new List<XElement>();
            var notaFormaPgto = _buscaFaturamentoServico.ObterFormaPagamentoOutrasNotas(nota.Codigo);
            var cnpjBasePSP = _buscaFaturamentoServico.ObterCnpjBasePsp(nota.CodigoFormaPagamento);
            var cnpjReceb = _buscaEntidadeServico.ObterCnpjRecebedor(nota.CodigoIntermediadorPagamento.GetValueOrDefault(), nota.CodigoFilial);
            _buscaFaturamentoServico.ObterFinanceiroFormaPagamento(nota.CodigoFormaPagamento);

            foreach (var pagamento in notaFormaPgto)
            {
                //Finaliza a tag de pagamento verificando se existe pagamento vinculado, e se o o Indicador de pagamento é diferente 1 'Pagamento à Vista'
                var formaPgto = _buscaFaturamentoServico.ObterFinanceiroFormaPagamento(pagamento.CodigoFormaPagamento);
                // Unlike the invoice version, the form's link flag is not tested per payment.
                // Every payment whose NFe payment number is not 1 is written once the gate at the
                // top has passed.
                if (formaPgto.NumeroFormaPagamentoNfe != 1)
                {
                    // Installments come from the other-notes table. Their transaction id is read
                    // from IdTransacaoPagamento.
                    var parcelas = _buscaFaturamentoServico.ObterParcelasOutrasNotas(nota.Codigo).Where(p => p.CodigoPagamento == pagamento.Codigo).ToList();
                    if (parcelas.Any()) //Caso na nota exista mais de uma parcela para o pagemento em questão, a TAG PGTO deverá ser duplicado para cada parcela
                    {
                        foreach (var parcela in parcelas)
                        {
                            tagNFComPgtoVinc.Add(new XElement(nameSpace + "pgto",
                                          new XAttribute("nPag", numIncrementa),
                                   new XAttribute("idTransacao", parcela.IdTransacaoPagamento),
                                   new XElement(nameSpace + "tpMeioPgto", formaPgto.NumeroFormaPagamentoNfe),
                                   new XElement(nameSpace + "CNPJReceb", cnpjReceb),
                                   new XElement(nameSpace + "CNPJBasePSP", cnpjBasePSP)));

                            numIncrementa++;
                        }
                    }
                    else
                    {
                        tagNFComPgtoVinc.Add(new XElement(nameSpace + "pgto",
                                                                                          new XAttribute("nPag", numIncrementa),
                                                           new XAttribute("idTransacao", pagamento.IdTransacaoPagamento),
                                                           new XElement(nameSpace + "tpMeioPgto", formaPgto.NumeroFormaPagamentoNfe),
                                                           new XElement(nameSpace + "CNPJReceb", cnpjReceb),
                                                           new XElement(nameSpace + "CNPJBasePSP", cnpjBasePSP)));
                        numIncrementa++;
                    }
                }
            }

            return new XElement(nameSpace + "pgtoVinc", tagNFComPgtoVinc.ToArray());
        }

        #endregion

        #region método GerarXmlNFCom

        /// <summary>
        /// Writes the envio or cancelamento XML to disk and copies its bytes into the database. It
        /// returns the full path even when no document was built.
        /// </summary>
        public string GerarXmlNFCom(string chaveNFe, int codigoLancamento, string operacao, int ambiente, string horaServidor, List<NotaFiscalReferenciada> notasReferenciadas = null, string formChamou = "", string motivoCancelamento = "")
        {
            // Cancellations go to NFCom\Canceladas under the startup folder. Every other operation
            // goes to NFCom\Geradas.
            var pastaGerados = operacao == "Cancelamento" ? "Canceladas" : "Geradas";
            var caminhoXml = Path.Combine(Application.StartupPath, "NFCom", pastaGerados);
            var nomeArquivo = CaminhoNomeArquivoXml(chaveNFe, operacao);
            var caminhoNomeArquivo = Path.Combine(caminhoXml, nomeArquivo);

            // The folder must exist before Save, which does not create missing directories.
            if (!Directory.Exists(caminhoXml)) Directory.CreateDirectory(caminhoXml);

            XDocument xmlNFCom = null;

            // An empty formChamou selects the invoice builders, and any other value the
            // other-notes builders. notasReferenciadas reaches only the other-notes envio.
            if (operacao == "Envio")
                xmlNFCom = string.IsNullOrEmpty(formChamou) ? this.GerarXmlEnvioNFCom(chaveNFe, codigoLancamento, ambiente, horaServidor) : GerarXmlEnvioNFComOutrasNotas(chaveNFe, codigoLancamento, ambiente, horaServidor, notasReferenciadas); 
            else if (operacao == "Cancelamento")
                xmlNFCom = string.IsNullOrEmpty(formChamou) ? this.GerarXmlCancelamentoNFCom(chaveNFe, codigoLancamento, motivoCancelamento, ambiente) : this.GerarXmlCancelamentoNFComOutrasNotas(chaveNFe, codigoLancamento, motivoCancelamento, ambiente);

            // Any operacao other than "Envio" or "Cancelamento" leaves the document null, so
            // nothing is saved here.
            if (xmlNFCom != null)
                xmlNFCom.Save(caminhoNomeArquivo);
            // Reads the saved file back as bytes from caminhoNomeArquivo and stores them on the note.
            this.ConverteByteAtualizaXmlBanco(codigoLancamento, caminhoNomeArquivo, operacao, formChamou);

            return caminhoNomeArquivo;
        }


        /// <summary>
        /// Validates the key and environment, then writes a consSitNFCom file into the NFCom folder
        /// itself, not into Geradas or Canceladas.
        /// </summary>
        public void GerarXmlConsultaNfcom(string chave, int ambiente)
        {
            if (string.IsNullOrEmpty(chave))
                throw new ArgumentNullException("chave", "Chave não pode ser nula ou vazia");

            TAmb tpAmb;
            // The environment number is mapped to a TAmb member by name. For example, ambiente 2
            // is parsed as "Item2", and a number with no matching member throws.
            if (!Enum.TryParse(string.Format("Item{0}", ambiente), out tpAmb))
                throw new ArgumentException(string.Format("Ambiente inválido: {0}", ambiente), "ambiente");

            var caminhoXml = Path.Combine(Application.StartupPath, "NFCom");
            // CreateDirectory does nothing when the folder already exists, so no Exists check is
            // needed.
            Directory.CreateDirectory(caminhoXml);
            var nomeArquivo = CaminhoNomeArquivoXml(chave, "Consulta");
            var caminhoNomeArquivo = Path.Combine(caminhoXml, nomeArquivo);

            #region CONSULTA

            var consSitNFCom = new TConsSitNFCom();
            consSitNFCom.tpAmb = tpAmb;
            consSitNFCom.chNFCom = chave;

            consSitNFCom.versao = "1.00";
            var settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                Indent = true,
                OmitXmlDeclaration = false
            };

            // Mapping the empty prefix to nameSpace writes the elements in the default namespace
            // with no prefix. Passing explicit namespaces also keeps XmlSerializer from adding its
            // own xsi and xsd declarations.
            var ns = new XmlSerializerNamespaces();
            ns.Add("", nameSpace.ToString());

            // The writer is disposed before the method returns, so the file is complete and closed
            // once the call ends.
            using (var writer = XmlWriter.Create(caminhoNomeArquivo, settings))
            {
                var serializer = new XmlSerializer(typeof(TConsSitNFCom));
                serializer.Serialize(writer, consSitNFCom, ns);
            }

            #endregion
        }

        /// <summary>
        /// Returns only the file name, not a path. For example, key K with "Envio" gives
        /// NFCom_Envio_K-nfe.xml.
        /// </summary>
        public string CaminhoNomeArquivoXml(string chaveNFe, string operacao)
        {
            var nomeArquivo = string.Empty;

            if (operacao == "Cancelamento")
                nomeArquivo = "NFCom_Cancl_" + chaveNFe + "-nfe.xml";
            else if (operacao == "Envio")
                nomeArquivo = "NFCom_Envio_" + chaveNFe + "-nfe.xml";
            else if (operacao == "Consulta")
                nomeArquivo = "consSitNFCom_" + chaveNFe + ".xml";

            // An unrecognized operation returns an empty string, so Path.Combine in the callers
            // yields just the folder path.
            return nomeArquivo;
        }

        /// <summary>
        /// Stores the XML bytes for a note, taken from xmlVirtual when it is given and otherwise
        /// from the file at caminhoXml.
        /// </summary>
        public void ConverteByteAtualizaXmlBanco(int codigoLancamento, string caminhoXml, string operacao, string formChamou, XmlNode xmlVirtual = null)
        {
            // When an in-memory node is supplied, caminhoXml is ignored. OuterXml is encoded as
            // UTF-8, and UTF8Encoding.GetBytes adds no byte-order mark.
            if (xmlVirtual != null)
            {
                UTF8Encoding encodingUtf = new UTF8Encoding();
                byte[] arr = encodingUtf.GetBytes(xmlVirtual.OuterXml);
                AtualizarXmlBanco(codigoLancamento, operacao, formChamou, arr);
                return;
            }

            using (FileStream fs = new FileStream(caminhoXml, FileMode.Open, FileAccess.Read))
            {
                using (var reader = new BinaryReader(fs))
                {
                    // The whole file is read in one call, including any byte-order mark written by
                    // Save. The int cast limits this to files under 2 GB.
                    byte[] arr = reader.ReadBytes((int)fs.Length);
                    AtualizarXmlBanco(codigoLancamento, operacao, formChamou, arr);
                }
            }
        }

        /// <summary>
        /// As the XML is built: an empty formChamou is the invoice (TBL_NOTAS_FATURAMENTO), any other
        /// the other note (TBL_NOTAS_EMITIDAS). The NFCom goes to IM_XML, its cancellation to
        /// IM_XML_CANCELAMENTO, so the cancellation does not overwrite the NFCom.
        /// </summary>
        private void AtualizarXmlBanco(int codigoLancamento, string operacao, string formChamou, byte[] xml)
        {
            // Sql.Property lets LinqToDB pick the target column by name at run time, so one Set
            // call serves both columns.
            var coluna = operacao == "Cancelamento" ? "IM_XML_CANCELAMENTO" : "IM_XML";

            // The update matches rows by Codigo only. A code that matches no row changes nothing,
            // and the affected-row count is not checked.
            if (string.IsNullOrEmpty(formChamou))
                _contexto.ObterTabela<NotaFiscal>().Where(x => x.Codigo == codigoLancamento).Set(x => Sql.Property<byte[]>(x, coluna), xml).Update();
            else
                _contexto.ObterTabela<OutrasNotasEmitidas>().Where(x => x.Codigo == codigoLancamento).Set(x => Sql.Property<byte[]>(x, coluna), xml).Update();
        }

        /// <summary>
        /// Returns true when at least one payment form used on the note has BoolVincularPagamento
        /// set. A note with no payments gives an empty code list and therefore false.
        /// </summary>
        public bool VerificarPreencherPagamentoVinculado(int codigoLancamento)
        {
            var codigoFormasPagamento = _buscaFaturamentoServico.ObterFormaPagamentoNota(codigoLancamento).Select(x => x.CodigoFormaPagamento).ToList();

            // Contains over the code list becomes an IN filter, so repeated form codes on the note
            // do not change the result.
            return _contexto.BuscarTodosRegistros<FinanceiroFormaPagamento>(x => codigoFormasPagamento.Contains(x.CodigoFormaPagamento)).Any(x => x.BoolVincularPagamento);
        }
        #endregion
    }
}
