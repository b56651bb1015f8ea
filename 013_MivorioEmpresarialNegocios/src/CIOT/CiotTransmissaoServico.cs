/*
 * Drives the remote steps of a CIOT record's transport operation: generating the operation id,
 * transmitting the declaration, cancelling, closing and rectifying. Each public method loads the
 * record through ObterCiotValido and stops if the base service has collected errors. It then
 * builds a request with CiotDfeMapper, runs the matching CiotFactory operation for the record's
 * branch (CodigoFilial), and on success reloads and saves the record with the returned values. The
 * operation id saved by GerarIdOperacao has to exist first, because the other four operations
 * refuse to run while CodigoOperacaoTransporte is blank. Failures are reported through
 * AdicionarErro and Response, not through exceptions.
 */
using AutoMapper;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.CIOT.Mapeamento;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Negocios.Unimake.Ciot;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;

namespace Mivorio.Empresarial.Negocios.CIOT
{
    public class CiotTransmissaoServico : AbstractServico, ICiotTransmissaoServico, IAutoInjecao
    {
        private const string PADRAO_RNTRC = @"^\d{9}$";
        private const string PADRAO_PLACA = @"^[A-Z]{3}[0-9][A-Z0-9][0-9]{2}$";
        private const string PADRAO_NUMERO_EIXOS = @"^[1-4]$";

        private readonly ICiotServico _ciotServico;
        private readonly ICiotContratantesServico _ciotContratantesServico;
        private readonly ICiotVeiculosServico _ciotVeiculosServico;
        private readonly ICiotPagamentosServico _ciotPagamentosServico;
        /// <summary>
        /// Creates the remote operation objects, each bound to the branch code passed in.
        /// </summary>
        private readonly CiotFactory _ciotFactory;
        private readonly CiotDfeMapper _ciotDfeMapper;

        public CiotTransmissaoServico(
            IMapper mapper,
            ICiotServico ciotServico,
            ICiotContratantesServico ciotContratantesServico,
            ICiotVeiculosServico ciotVeiculosServico,
            ICiotPagamentosServico ciotPagamentosServico,
            CiotFactory ciotFactory,
            CiotDfeMapper ciotDfeMapper)
            : base(mapper)
        {
            _ciotServico = ciotServico;
            _ciotContratantesServico = ciotContratantesServico;
            _ciotVeiculosServico = ciotVeiculosServico;
            _ciotPagamentosServico = ciotPagamentosServico;
            _ciotFactory = ciotFactory;
            _ciotDfeMapper = ciotDfeMapper;
        }

        /// <summary>
        /// On success returns the new id. On failure returns an empty string together with an
        /// accumulated error.
        /// </summary>
        public ServicoResposta<string> GerarIdOperacao(long codigoCiot)
        {
            var ciot = ObterCiotValido(codigoCiot);
            if (AnyErros())
                return Response(string.Empty);

            // Only the contracting party's CNPJ/CPF is sent to request the id.
            var dfe = _ciotFactory.CriarGerarIdOperacaoTransporte(ciot.CodigoFilial)
                .Executar(ciot.DescricaoCnpjCpfContratante);

            var idOperacao = dfe.Result.IdOperacaoTransporte;
            // Failure shows up either as a non-null Temp, whose Message becomes the error, or as a
            // blank id, which gets a generic message. The id is saved only when both checks pass.
            if (dfe.Result.Temp != null || string.IsNullOrWhiteSpace(idOperacao))
            {
                AdicionarErro(dfe.Result.Temp != null ? dfe.Result.Temp.Message : "Não foi possível gerar o Id de Operação de Transporte.");
                return Response(string.Empty);
            }

            // The helper reloads the record by code instead of saving the instance loaded above.
            AtualizarCodigoOperacaoTransporte(codigoCiot, idOperacao);

            return Response(idOperacao);
        }

        public ServicoResposta TransmitirDeclaracao(long codigoCiot)
        {
            var ciot = ObterCiotValido(codigoCiot);
            if (AnyErros())
                return Response();

            if (string.IsNullOrWhiteSpace(ciot.CodigoOperacaoTransporte))
            {
                AdicionarErro("É necessário gerar o Id de Operação de Transporte antes de transmitir a declaração.");
                return Response();
            }

            // A null service response yields null here, and that null is passed on to the mapper
            // in place of the list.
            var veiculos = _ciotVeiculosServico.ObterVeiculos(codigoCiot)?.Dados;
            var contratantes = _ciotContratantesServico.ObterContratantes(codigoCiot)?.Dados;
            var pagamentos = _ciotPagamentosServico.ObterPagamentos(codigoCiot)?.Dados;

            var declaracao = _ciotDfeMapper.MapearDeclaracao(ciot, veiculos, contratantes, pagamentos);
            // Set after mapping, so the declaration always carries the stored operation id
            // whatever the mapper assigned.
            declaracao.IdOperacaoTransporte = ciot.CodigoOperacaoTransporte;

            var dfe = _ciotFactory.CriarDeclaracaoOperacaoTransporte(ciot.CodigoFilial).Executar(declaracao);
            // Only result code "110" counts as success. Any other code, including null, becomes an
            // error through ObterMensagemErro, where Temp's details take precedence when present.
            if (dfe.Result.Codigo != "110")
            {
                AdicionarErro(ObterMensagemErro(dfe.Result.Codigo, dfe.Result.Mensagem, dfe.Result.Temp));
                return Response();
            }

            // Saves the returned protocol and marks the record as Processada.
            AtualizarRetornoDeclaracao(codigoCiot, dfe.Result.Protocolo);

            return Response();
        }

        public ServicoResposta Cancelar(long codigoCiot, string justificativa)
        {
            var ciot = ObterCiotValido(codigoCiot);
            if (AnyErros())
                return Response();

            if (string.IsNullOrWhiteSpace(ciot.CodigoOperacaoTransporte))
            {
                AdicionarErro("Não há operação transmitida para cancelar.");
                return Response();
            }

            // Set on the loaded DTO so MapearCancelamento can read it. The justification is saved
            // later by AtualizarCancelamento on a freshly loaded copy.
            ciot.DescricaoJustificativaCancelamento = justificativa;
            var cancelamento = _ciotDfeMapper.MapearCancelamento(ciot);

            var dfe = _ciotFactory.CriarCancelamentoOperacaoTransporte(ciot.CodigoFilial)
                .Executar(cancelamento.CodigoIdentificacaoOperacao, cancelamento.MotivoCancelamento);

            // Success is judged only by Temp being null; no result code is checked here, unlike
            // the declaration.
            if (dfe.Result.Temp != null)
            {
                AdicionarErro(dfe.Result.Temp.Message);
                return Response();
            }

            AtualizarCancelamento(codigoCiot, dfe.Result.DataCancelamento, justificativa);
            return Response();
        }

        public ServicoResposta Encerrar(long codigoCiot)
        {
            var ciot = ObterCiotValido(codigoCiot);
            if (AnyErros())
                return Response();

            if (string.IsNullOrWhiteSpace(ciot.CodigoOperacaoTransporte))
            {
                AdicionarErro("Não há operação transmitida para encerrar.");
                return Response();
            }

            var encerramento = _ciotDfeMapper.MapearEncerramento(ciot);
            var dfe = _ciotFactory.CriarEncerramentoOperacaoTransporte(ciot.CodigoFilial).Executar(encerramento);

            if (dfe.Result.Temp != null)
            {
                AdicionarErro(dfe.Result.Temp.Message);
                return Response();
            }

            // Only the closing date is saved; the status is left unchanged.
            AtualizarEncerramento(codigoCiot, dfe.Result.DataEncerramento);
            return Response();
        }

        public ServicoResposta Retificar(long codigoCiot)
        {
            var ciot = ObterCiotValido(codigoCiot);
            if (AnyErros())
                return Response();

            if (string.IsNullOrWhiteSpace(ciot.CodigoOperacaoTransporte))
            {
                AdicionarErro("Não há operação transmitida para retificar.");
                return Response();
            }

            var retificacao = _ciotDfeMapper.MapearRetificacao(ciot);
            var dfe = _ciotFactory.CriarRetificacaoOperacaoTransporte(ciot.CodigoFilial).Executar(retificacao);

            if (dfe.Result.Temp != null)
            {
                AdicionarErro(dfe.Result.Temp.Message);
                return Response();
            }

            // A successful rectification stores nothing on the record; only errors are reported.
            return Response();
        }

        #region Helpers

        private string FormatarPlaca(string placa) 
            => UtilitarioTexto.RemoverNaoAlfanumericos(placa)?.ToUpperInvariant() ?? string.Empty;

        /// <summary>
        /// Returns null and adds "CIOT não encontrado." when the lookup fails or has no data.
        /// Callers must check AnyErros before using the result, and AnyErros also sees errors added
        /// earlier in the same service.
        /// </summary>
        private CiotDto ObterCiotValido(long codigoCiot)
        {
            var resposta = _ciotServico.ObterPorId(codigoCiot);
            if (!resposta.IsSucesso || resposta.Dados == null)
            {
                AdicionarErro("CIOT não encontrado.");
                return null;
            }

            return resposta.Dados;
        }

        /// <summary>
        /// Each Atualizar helper reloads the record by code, changes only its own fields and saves
        /// it. It reads Dados directly, relying on the record found earlier in the same call.
        /// </summary>
        private void AtualizarCodigoOperacaoTransporte(long codigoCiot, string idOperacaoTransporte)
        {
            var ciot = _ciotServico.ObterPorId(codigoCiot).Dados;
            ciot.CodigoOperacaoTransporte = idOperacaoTransporte;
            _ciotServico.Gravar(ciot);
        }

        private void AtualizarRetornoDeclaracao(long codigoCiot, string protocolo)
        {
            var ciot = _ciotServico.ObterPorId(codigoCiot).Dados;
            ciot.CodigoProtocolo = protocolo;
            ciot.CodigoStatus = EStatusLancamento.Processada;
            _ciotServico.Gravar(ciot);
        }

        private void AtualizarCancelamento(long codigoCiot, DateTime? dataCancelamento, string justificativa)
        {
            var ciot = _ciotServico.ObterPorId(codigoCiot).Dados;
            ciot.DataCancelamento = dataCancelamento;
            ciot.DescricaoJustificativaCancelamento = justificativa;
            // Cancelling stores the returned date, the justification and the Cancelada status in
            // one save.
            ciot.CodigoStatus = EStatusLancamento.Cancelada;
            _ciotServico.Gravar(ciot);
        }

        private void AtualizarEncerramento(long codigoCiot, DateTime? dataEncerramento)
        {
            var ciot = _ciotServico.ObterPorId(codigoCiot).Dados;
            ciot.DataEncerramento = dataEncerramento;
            _ciotServico.Gravar(ciot);
        }

        /// <summary>
        /// Because temp is dynamic, Error and Message are resolved at run time. Without temp, code
        /// "201" and message "x" give "201 - x".
        /// </summary>
        private string ObterMensagemErro(string codigo, string mensagem, dynamic temp) => (temp != null ? $"{temp.Error} - {temp.Message}" : codigo + " - " + mensagem);

        #endregion
    }
}
