/*
 * Wraps the TecnoSpeed service-request client that the base class builds, passing each call
 * straight through. Emitir sends a whole service DTO, while Consultar and Alterar take only a
 * service id string.
 */
using IntegradorTerceiroDocFiscal.DTos;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Servico;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico
{
    public class ServicoTecnoSpeedRequisicoes : ServicoTecnoSpeedRequisicoesBase
    {
        public ServicoTecnoSpeedRequisicoes(IntegradorTerceiroDocFiscal.Enums.AmbienteEnum ambienteEnum) : base(ambienteEnum) { }

        public RetornoDTo Emitir(ServicoDTo servico)
        {
            return _requisicoesServico.Emitir(servico);
        }

        /// <summary>
        /// Consultar forwards to the client's Consultar method.
        /// </summary>
        public RetornoDTo Consultar(string idServico)
        {
            return _requisicoesServico.Consultar(idServico);
        }

        /// <summary>
        /// Only the id is passed, with no new data, and the client's RetornoDTo comes back
        /// unchanged.
        /// </summary>
        public RetornoDTo Alterar(string idServico)
        {
            return _requisicoesServico.Alterar(idServico);
        }
    }
}
