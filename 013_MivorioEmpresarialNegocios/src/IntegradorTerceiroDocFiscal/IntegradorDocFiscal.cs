/*
 * Each factory method builds its own ClienteTecnoSpeed for the given environment and token and
 * wraps it in the matching request class. Nothing is kept on this class between calls.
 */
using IntegradorTerceiroDocFiscal.Entidades.Interfaces;
using IntegradorTerceiroDocFiscal.Enums;
using IntegradorTerceiroDocFiscal.TecnoSpeed;

namespace IntegradorTerceiroDocFiscal
{
    /// <summary>
    /// Makes the clients of the service-invoice provider's web service, each bound to one
    /// environment and token.
    /// </summary>
    public class IntegradorDocFiscal
    {
        /// <summary>
        /// The result is typed as the interface, so callers depend on IMetodosServico rather than
        /// on RequisicoesServico.
        /// </summary>
        public IMetodosServico CriarTecnoSpeedServicoRequisicoes(AmbienteEnum ambiente, string token)
        {
            return new RequisicoesServico(new ClienteTecnoSpeed(ambiente, token));
        }

        public IMetodosEmpresa CriarTecnoSpeedEmpresaRequisicao(AmbienteEnum ambiente, string token)
        {
            return new RequisicoesEmpresa(new ClienteTecnoSpeed(ambiente, token));
        }

        public IMetodosTomador CriarTecnoSpeedTomadorRequisicoes(AmbienteEnum ambiente, string token)
        {
            return new RequisicoesTomador(new ClienteTecnoSpeed(ambiente, token));
        }
    }
}
