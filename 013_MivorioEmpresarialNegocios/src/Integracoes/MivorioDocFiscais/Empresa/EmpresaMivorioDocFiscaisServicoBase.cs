/*
 * Sets up the shared state for NFS-e company operations of one company and branch. It resolves a
 * database context from the Ninject kernel, wraps the shared base repository in an
 * NfseRepositorio, reads that pair's NFS-e configuration once, and creates an API client.
 * Subclasses use the protected fields.
 */
using System;
using Ninject;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Empresa
{
    public class EmpresaMivorioDocFiscaisServicoBase
    {
        #region Propriedades
        protected readonly Int32 _codigoEmpresa;
        protected readonly Int32 _codigoFilial;

        protected ConfiguracaoNfse _configuracaoNfse;
        protected readonly Mivorio.Empresarial.MivorioDocFiscais.Interfaces.IApiMivorioDocFiscais _requisicoesApi;
        private readonly Mivorio.Empresarial.BD.BancoContextoBase _contexto;
        protected readonly NfseRepositorio _repositorioNfse;
        #endregion

        public EmpresaMivorioDocFiscaisServicoBase(Int32 codigoEmpresa, Int32 codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            _contexto = IoC.Kernel.Get<Mivorio.Empresarial.BD.BancoContexto>();
            _repositorioNfse = new NfseRepositorio(Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia);
            
            // The repository is assigned just above, so it already exists when this lookup runs.
            // The result is read once per instance and is not refreshed.
            _configuracaoNfse = _repositorioNfse.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);

            // The client is built without arguments here, while the NFS-e base passes provider
            // authentication data to it.
            _requisicoesApi = new Mivorio.Empresarial.MivorioDocFiscais.Api.ApiMivorioDocFiscais();
        }
    }
}
