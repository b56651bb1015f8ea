/*
 * Builds the service-request client once per instance and exposes it to derived classes through a
 * protected readonly field. The client is made by the integrator's factory from the given
 * environment and a fixed token string.
 */
using IntegradorTerceiroDocFiscal.Entidades.Interfaces;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico
{
    public class ServicoTecnoSpeedRequisicoesBase
    {
        protected readonly IMetodosServico _requisicoesServico;

        public ServicoTecnoSpeedRequisicoesBase(IntegradorTerceiroDocFiscal.Enums.AmbienteEnum ambienteEnum)
        {
            _requisicoesServico = new IntegradorTerceiroDocFiscal.IntegradorDocFiscal().CriarTecnoSpeedServicoRequisicoes(ambienteEnum, "<TECNOSPEED_TOKEN>");
        }
    }
}
