using System;
using System.Linq;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Negocios.CIOT.Interfaces;
using Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot
{
    /// <summary>
    /// Loads the branch configuration and creates one operation object per call. Nothing is cached
    /// between calls.
    /// </summary>
    public class CiotFactory
    {
        private readonly ICiotConfiguracoesServico _ciotConfiguracoesServico;

        public CiotFactory(ICiotConfiguracoesServico ciotConfiguracoesServico)
        {
            _ciotConfiguracoesServico = ciotConfiguracoesServico;
        }

        /// <summary>
        /// Throws unless the service returns success together with data, so an operation is never
        /// built without configuration.
        /// </summary>
        private CiotConfiguracoesDto ObterConfiguracoes(int codigoFilial)
        {
            var resultadoConfiguracoes = _ciotConfiguracoesServico.ObterPorFilial(codigoFilial);

            if (resultadoConfiguracoes == null || !resultadoConfiguracoes.IsSucesso || resultadoConfiguracoes.Dados == null)
            {
                // Joins all error messages with "; ". If the service gives no errors, a generic
                // text is used.
                var erroMsg = resultadoConfiguracoes?.Erros != null && resultadoConfiguracoes.Erros.Any()
                    ? string.Join("; ", resultadoConfiguracoes.Erros.Select(e => e.MensagemErro))
                    : "Motivo desconhecido.";

                throw new InvalidOperationException(
                    $"Configurações de CIOT não encontradas para a filial {codigoFilial}. Detalhes: {erroMsg}"
                );
            }

            return resultadoConfiguracoes.Dados;
        }

        /// <summary>
        /// Operação para que o Embarcador/Contratante ou Prestador
        /// solicite ID da Operação do Transporte.
        /// </summary>
        public GerarIdOperacaoTransporteCiot CriarGerarIdOperacaoTransporte(int codigoFilial)
        {
            // Throws InvalidOperationException when the branch has no usable configuration.
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new GerarIdOperacaoTransporteCiot(configuracoesDto);
        }

        /// <summary>
        /// Operação para prestador solicitar a abertura de um CIOT
        /// para Operação de Transporte Segura.
        /// </summary>
        public DeclaracaoOperacaoTransporteCiot CriarDeclaracaoOperacaoTransporte(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new DeclaracaoOperacaoTransporteCiot(configuracoesDto);
        }

        /// <summary>
        /// Operação para Prestador consulta situação do seu CIOT.
        /// </summary>
        public ConsultarCIOTGeradoCiot CriarConsultarCIOTGerado(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new ConsultarCIOTGeradoCiot(configuracoesDto);
        }

        /// <summary>
        /// Consulta sobre as pendências do transportador na gestão e no recolhimento da Carga Fracionada,
        /// evidenciando à contratante, se ele está apto (e quais as condições para isso) ou não realizar a contratação de Operação segura.
        /// </summary>
        public ConsultarExcecaoCiot CriarConsultarExcecao(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new ConsultarExcecaoCiot(configuracoesDto);
        }

        /// <summary>
        /// Permite que os Embarcadores / Contratantes consultem a lista de veículos do Transportador,
        /// que se encontram aptos para realizar a operação de transporte em cada data e tipo de carga informados na lista.
        /// </summary>
        public ConsultarFrotaTransportadorCiot CriarConsultarFrotaTransportador(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new ConsultarFrotaTransportadorCiot(configuracoesDto);
        }

        /// <summary>
        /// Permite que processos de Contratação, Pagamento e
        /// Liquidação quanto Consulta à situação cadastral do Contratado.
        /// </summary>
        public ConsultarSituacaoTransportadorCiot CriarConsultarSituacaoTransportador(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new ConsultarSituacaoTransportadorCiot(configuracoesDto);
        }

        /// <summary>
        /// Operação para Prestador solicitar encerramento da Operação de Transporte.
        /// </summary>
        public EncerramentoOperacaoTransporteCiot CriarEncerramentoOperacaoTransporte(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new EncerramentoOperacaoTransporteCiot(configuracoesDto);
        }

        /// <summary>
        /// Operação para Prestador ou Contratante cancelar a Operação de Transporte.
        /// </summary>
        public CancelamentoOperacaoTransporteCiot CriarCancelamentoOperacaoTransporte(int codigoFilial)
        {
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new CancelamentoOperacaoTransporteCiot(configuracoesDto);
        }

        /// <summary>
        /// Operação para Prestador retificar dados informados e já registrados no CIOT.
        /// Apenas os campos Data final da viagem, CIOTs filhos, Distância, Rota, Versão do schema, Inscrição para recolhimento do CGS, Responsável para recolho de CGS podem ser retificados.
        /// </summary>
        public RetificacaoOperacaoTransporteCiot CriarRetificacaoOperacaoTransporte(int codigoFilial)
        {
            // The factory does not restrict which fields can be sent. The library and the remote
            // service decide that.
            var configuracoesDto = ObterConfiguracoes(codigoFilial);
            return new RetificacaoOperacaoTransporteCiot(configuracoesDto);
        }
    }
}
