using IntegradorTerceiroDocFiscal.Entidades.Interfaces;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico
{
    public class ServicoTecnoSpeedRequisicoesBase
    {
        protected readonly IMetodosServico _requisicoesServico;

        public ServicoTecnoSpeedRequisicoesBase()
        {
            // The environment is fixed to Teste here, whatever the company's configuration says.
            _requisicoesServico = new IntegradorTerceiroDocFiscal.IntegradorDocFiscal().CriarTecnoSpeedServicoRequisicoes(IntegradorTerceiroDocFiscal.Enums.AmbienteEnum.Teste, "<TECNOSPEED_TOKEN>");
        }
    }
}
