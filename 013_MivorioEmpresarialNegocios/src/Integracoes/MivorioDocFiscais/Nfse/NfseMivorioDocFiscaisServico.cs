/*
 * Issues a service invoice for a codigoLancamento by filling a NotaFiscalServico with the
 * inherited PopularNotaFiscalServico and sending it through _requisicoesApi.
 */
using Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Nfse
{
    public class NfseMivorioDocFiscaisServico : NfseMivorioDocFiscaisServicoBase
    {
        public NfseMivorioDocFiscaisServico(int codigoEmpresa, int codigoFilial)
            : base(codigoEmpresa, codigoFilial)
        {

        }

        public async Task<NotaFiscalServico> EmitirNotaFiscal(int codigoLancamento)
        {
            // The invoice is built before the request is made, so an exception while building it
            // means the API is never called.
            return await _requisicoesApi.EmitirNotaFiscal(PopularNotaFiscalServico(codigoLancamento));
        }

    }
}
