/*
 * Contract for handing out the NFS-e service and the company service of this integration, with one
 * accessor each.
 */
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Empresa;
using Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Nfse;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Interfaces
{
    public interface IMetodosMivorioDocFiscais
    {
        NfseMivorioDocFiscaisServico NfseServico();
        EmpresaMivorioDocFiscaisServico EmpresaServico();
    }
}
