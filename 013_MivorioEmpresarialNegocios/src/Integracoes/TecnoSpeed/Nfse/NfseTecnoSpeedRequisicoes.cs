/*
 * Runs the service invoice (NFS-e) lifecycle through the TecnoSpeed API for one company branch. It
 * issues, queries, downloads XML and PDF, and requests cancellation. Each public method reloads
 * the invoice record by its launch code, calls the request client inherited from the base class,
 * and saves the result through the billing service, so callers pass only that code. Issuing always
 * ends with a query. A concluded query triggers both downloads, while a rejected one throws. Every
 * provider call uses the record's IdRetornoTecnoSpeed as its key.
 */
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Nfse;
using IntegradorTerceiroDocFiscal.Enums;
using Newtonsoft.Json;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Dtos.Nfse;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse.Servicos;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse
{
    public class NfseTecnoSpeedRequisicoes : NfseTecnoSpeedRequisicoesBase
    {
        public NfseTecnoSpeedRequisicoes(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto, AmbienteEnum ambienteEnum) : base(repositorioBase, codigoEmpresa, codigoFilial, contexto, ambienteEnum)
        {
        }

        /// <summary>
        /// Builds the payload from the invoice, the taker data for its entity and its service
        /// lines, and stores the JSON sent on the record. It then saves the record as adjusted from
        /// the emission response. faturamentoAgrupado only reaches TratarRetornoEmissao.
        /// </summary>
        public void EmitirNotaFiscal(int codigoLancamento, bool faturamentoAgrupado = false)
        {
            var _notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            var dados = PopularNfseDTo(_notaFiscal, _buscaEntidadeServico.BuscarDadosTomadorTecnoSpeed(_notaFiscal.CodigoEntidade), _repositorioNfse.BuscarServicosNfse(_notaFiscal.Codigo, false, false));
            _notaFiscal.JsonEnvioNfse = JsonConvert.SerializeObject(dados);
            _buscaFaturamentoServico.AtualizarNotaFiscal(TratarRetornoEmissao(_notaFiscal, _requisicoesNfse.Emitir(dados), faturamentoAgrupado));
            // ConsultarNotaFiscal reloads the record, so it works from what was just saved above.
            ConsultarNotaFiscal(codigoLancamento);
        }
        public void ConsultarNotaFiscal(int codigoLancamento)
        {
            var _notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            var retorno = _requisicoesNfse.Consultar(_notaFiscal.IdRetornoTecnoSpeed);
            // The query result is saved before the status is checked, so a rejection is persisted
            // before the exception below is thrown.
            _buscaFaturamentoServico.AtualizarNotaFiscal(TratarRetornoConsulta(_notaFiscal, retorno));
            var retornoConsultaNfseDTo = JsonConvert.DeserializeObject<RetornoConsultaNfseDTo>(retorno.Dados.ToString());
            // Downloads run only when RetornoNfse is present and Status equals "CONCLUIDO"
            // exactly. Any other status returns without error.
            if (retornoConsultaNfseDTo.RetornoNfse != null && retornoConsultaNfseDTo.Status == "CONCLUIDO")
            {
                BaixarXml(codigoLancamento);
                // Passes an empty session id and keeps abrirArquivo false, so the PDF is written
                // but not opened.
                BaixarPdf(codigoLancamento, string.Empty);
            }
            if (retornoConsultaNfseDTo.RetornoNfse != null && retornoConsultaNfseDTo.Status == "REJEITADO")
                throw new Exception(retornoConsultaNfseDTo.RetornoNfse.MensagemRetorno);
        }
        public byte[] BaixarPdf(int codigoLancamento, string idSessao, bool abrirArquivo = false)
        {
            var _notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            var retorno = _requisicoesNfse.BaixarPdf(_notaFiscal.IdRetornoTecnoSpeed);
            var root = AppDomain.CurrentDomain.BaseDirectory + "RelatoriosPDF";
            // For example, Codigo 15 and provider id "abc" give NFSE_15_abc.pdf under
            // RelatoriosPDF in the application base directory.
            var nmArquivoPdf = string.Format("NFSE_{0}_{1}.pdf", _notaFiscal.Codigo, _notaFiscal.IdRetornoTecnoSpeed);
            using (System.IO.Stream fs = new FileStream(Path.Combine(root, nmArquivoPdf), FileMode.OpenOrCreate))
            {
                fs.Write(retorno.Dados, 0, retorno.Dados.Length);
            }
            // The file is opened only on request, and the downloaded bytes are returned either
            // way.
            if (abrirArquivo)
                Process.Start(Path.Combine(root, nmArquivoPdf));
            return retorno.Dados;
        }
        public string BaixarXml(int codigoLancamento)
        {
            try
            {
                var _notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
                var retorno = _requisicoesNfse.BaixarXml(_notaFiscal.IdRetornoTecnoSpeed);
                // Success is decided by this substring in the provider message, and any other
                // message is thrown as the error text.
                if (!retorno.Mensagem.Contains("Operação Realizada Com Sucesso!"))
                    throw new Exception(retorno.Mensagem);

                // The XML is stored on the record as UTF-8 bytes before any file is written.
                _notaFiscal.XmlResposta = Encoding.UTF8.GetBytes(retorno.Dados);
                _buscaFaturamentoServico.AtualizarNotaFiscal(_notaFiscal);
                var root = System.AppDomain.CurrentDomain.BaseDirectory + "Arquivos";
                // The file name joins the branch's unformatted CPF/CNPJ and the document number,
                // and is returned to the caller.
                var chave = "RPS_" + _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa).NumeroCPFCNPJSemFormatacao + "_" + _notaFiscal.NumeroDocumento + ".xml";
                System.IO.Directory.CreateDirectory(root);
                System.IO.File.Create(Path.Combine(root, chave)).Dispose();
                File.WriteAllText(Path.Combine(root, chave), retorno.Dados);
                return chave;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void CancelarNotaFiscal(int codigoLancamento)
        {
            var _notaFiscal = _buscaFaturamentoServico.ObterNotaFiscal(codigoLancamento);
            // The city rule is checked before any provider request, so a refusal leaves the record
            // untouched.
            if (!CidadePermiteCancelamento())
                throw new Exception("Conforme Regras do município, esta cidade não permite o cancelamento por Webservice ou API. Cancele Primeiro no Portal da Prefeitura e Posteriorente no Sistema!");

            _buscaFaturamentoServico.AtualizarNotaFiscal(TratarRetornoCancelamento(_notaFiscal, _requisicoesNfse.SolicitarCancelamentoNota(_notaFiscal.IdRetornoTecnoSpeed, null)));
        }
    }
}
