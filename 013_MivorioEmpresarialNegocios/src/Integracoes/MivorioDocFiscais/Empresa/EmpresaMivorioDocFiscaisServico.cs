/*
 * Exposes client insertion for the company and branch codes given to the base constructor, handing
 * all the work to _requisicoesApi.
 */
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Empresa
{
    public class EmpresaMivorioDocFiscaisServico : EmpresaMivorioDocFiscaisServicoBase
    {
        public EmpresaMivorioDocFiscaisServico(int codigoEmpresa, int codigoFilial)
            : base(codigoEmpresa, codigoFilial)
        {
        }

        /// <summary>
        /// This method is protected, so only subclasses can call it, and it returns the API's
        /// result unchanged.
        /// </summary>
        protected async Task<Mivorio.Empresarial.MivorioDocFiscais.Entidades.Cliente.Cliente> InserirCliente(string nomeCliente, string inscricaoFederal)
        {
            return await _requisicoesApi.InserirCliente(nomeCliente, inscricaoFederal);
        }
    }
}
