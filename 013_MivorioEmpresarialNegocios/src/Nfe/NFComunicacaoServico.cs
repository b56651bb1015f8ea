/*
 * Sets up a partial service class that holds one company and branch pair, a database context and
 * the lookup services and repositories built over it. The constructor builds all dependencies and
 * loads the system default configuration once, so every later call on the instance sees that
 * snapshot. The instance also carries decimal totals and tax data as mutable state.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Padroes;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Nfe
{
    public partial class NFComunicacaoServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly BuscaFilialServico _buscaFilialServico;
        private readonly BuscaFaturamentoServico _buscaFaturamentoServico;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        private readonly DadosAssinanteRepositorio _dadosAssinanteRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly ContabilidadeRepositorio _contabilidadeRepositorio;
        private readonly BuscarConfiguracaoPadraoSistemaServico _configuracaoPadraoSistemaServico;
        private ConfiguracoesPadraoSistema _configuracaoPadraoSistema;
        /// <summary>
        /// Element names are qualified by combining them with this namespace through XNamespace. It
        /// is not readonly, so the instance can replace it.
        /// </summary>
        XNamespace nameSpace = "http://www.portalfiscal.inf.br/nfcom";
        /// <summary>
        /// These totals start at zero and the constructor never resets them, so values written to
        /// them stay on the instance for as long as it is reused.
        /// </summary>
        private decimal totalProdutos = 0;
        private decimal totalBaseIcms = 0;
        private decimal totalIcms = 0;
        private decimal totalICMSDesonerado = 0;
        private decimal totalFCP = 0;
        private decimal totalCofins = 0;
        private decimal totalPis = 0;
        private decimal totalPisRetido = 0;
        private decimal totalCofinsRetido = 0;
        private decimal totalCsllRetido = 0;
        private decimal totalIRRFRetido = 0;
        private decimal totalFuntel = 0;
        private decimal totalFust = 0;
        /// <summary>
        /// Declared as dynamic, so member access on these fields is resolved at runtime and a
        /// missing member throws then, not at compile time.
        /// </summary>
        private dynamic dadosIbsEstadual;
        private dynamic dadosIbsMunicipal;
        private dynamic dadosCbs;

        public NFComunicacaoServico(int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            // The services and repository built below from _contexto share this one context
            // resolved from the container.
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _buscaFilialServico = new BuscaFilialServico(_contexto);
            _buscaFaturamentoServico = new BuscaFaturamentoServico(_contexto);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
            _dadosAssinanteRepositorio = new DadosAssinanteRepositorio(_contexto);
            // These two repositories use the shared base repository instance instead of _contexto,
            // so their work does not go through that context.
            _materialRepositorio = new MaterialRepositorio(DBO.RepositorioBaseEmpresarial.ObterInstancia);
            _contabilidadeRepositorio = new ContabilidadeRepositorio(DBO.RepositorioBaseEmpresarial.ObterInstancia);
            _configuracaoPadraoSistemaServico = new BuscarConfiguracaoPadraoSistemaServico(_contexto);
            // The configuration is read only here, so changes made after construction are not seen
            // by this instance.
            _configuracaoPadraoSistema = _configuracaoPadraoSistemaServico.BuscarConfiguracaoPadraoSistema();
        }
    }
}
