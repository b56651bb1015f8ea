using Mivorio.Empresarial.MivorioDocFiscais.Entidades.Autenticacao;
using Mivorio.Empresarial.Negocios.Cadastros;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Nfse
{
    public partial class NfseMivorioDocFiscaisServicoBase
    {
        /// <summary>
        /// The branch's entity is the service provider: its unformatted CNPJ identifies it to the
        /// API. It runs in the constructor before the search services and the settings are loaded,
        /// so it reads the branch through a search service of its own.
        /// </summary>
        private DadosAutenticacaoPrestador ObterDadosAutenticacaoPrestador()
        {
            return new DadosAutenticacaoPrestador
            {
                CpfCnpj = new BuscaEntidadeServico(_contexto).BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa).NumeroCPFCNPJSemFormatacao
            };
        }
    }
}
