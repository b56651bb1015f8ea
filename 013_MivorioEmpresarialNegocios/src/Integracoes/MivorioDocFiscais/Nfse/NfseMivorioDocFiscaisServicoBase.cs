/*
 * Sets up the shared state for NFS-e operations of one company and branch. It holds a database
 * context from the Ninject kernel, the shared base repository, and an API client built from
 * ObterDadosAutenticacaoPrestador(). It also holds lookup services for billing, entity, branch and
 * material records, plus an NfseRepositorio. The NFS-e configuration is loaded last. The class is
 * partial, and subclasses work through the protected fields.
 */
using System;
using Ninject;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Cadastros;

namespace Mivorio.Empresarial.Negocios.Integracoes.MivorioDocFiscais.Nfse
{
    public partial class NfseMivorioDocFiscaisServicoBase
    {
        #region Propriedades
        protected readonly Int32 _codigoEmpresa;
        protected readonly Int32 _codigoFilial;

        protected ConfiguracaoNfse _configuracaoNfse;
        protected readonly Mivorio.Empresarial.MivorioDocFiscais.Interfaces.IApiMivorioDocFiscais _requisicoesApi;
        private readonly Mivorio.Empresarial.BD.BancoContextoBase _contexto;
        private readonly Mivorio.Empresarial.DBO.IRepositorioBase _repositorioBase;
        protected readonly BuscaFaturamentoServico _buscaFaturamentoServico;
        protected readonly BuscaEntidadeServico _buscaEntidadeServico;
        protected readonly BuscaFilialServico _buscaFilialServico;
        protected readonly BuscaMaterialServico _buscaMaterialServico;
        protected readonly NfseRepositorio _repositorioNfse;
        #endregion

        public NfseMivorioDocFiscaisServicoBase(Int32 codigoEmpresa, Int32 codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            _contexto = IoC.Kernel.Get<Mivorio.Empresarial.BD.BancoContexto>();
            _repositorioBase = Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia;

            // ObterDadosAutenticacaoPrestador runs before the lookup services, _repositorioNfse
            // and _configuracaoNfse are assigned. Any of those it reads are still null at this
            // point.
            _requisicoesApi = new Mivorio.Empresarial.MivorioDocFiscais.Api.ApiMivorioDocFiscais(ObterDadosAutenticacaoPrestador());

            _buscaFaturamentoServico = new BuscaFaturamentoServico(_contexto);
            _buscaFilialServico = new BuscaFilialServico(_contexto);
            _buscaMaterialServico = new BuscaMaterialServico(_contexto);
            // Reuses the base repository instance already stored in _repositorioBase.
            _repositorioNfse = new NfseRepositorio(_repositorioBase);

            _buscaFaturamentoServico = new BuscaFaturamentoServico(_contexto);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);

            // This runs last, once _repositorioNfse exists. The field is not readonly, so
            // subclasses can replace it.
            _configuracaoNfse = _repositorioNfse.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);
        }

        /// <summary>
        /// Creates a new NotaFiscalServico on every call and returns it.
        /// </summary>
        protected Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico.NotaFiscalServico PopularNotaFiscalServico(Int32 codigoLancamento)
        {
            var notaFiscalServico = new Mivorio.Empresarial.MivorioDocFiscais.Entidades.NotaFiscalServico.NotaFiscalServico();



            return notaFiscalServico;
        }
    }
}
