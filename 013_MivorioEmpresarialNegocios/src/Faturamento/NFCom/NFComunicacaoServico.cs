/*
 * Sets up a service for one company and branch. It resolves a database context from the Ninject
 * kernel and builds the search services, repositories and QR code service it relies on. The
 * constructor also reads the system default configuration once, so an instance works with the
 * settings as they stood when it was built. Running totals and tax data live on the instance, so
 * each new instance starts them at zero, null or false.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Padroes;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly RepositorioEmpresarial _repositorio;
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
        private NFComQrCodeServico _nfcomQrCodeServico;
        /// <summary>
        /// XML namespace used to qualify element names through XNamespace; it is an instance field,
        /// not a static one.
        /// </summary>
        XNamespace nameSpace = "http://www.portalfiscal.inf.br/nfcom";

        /// <summary>
        /// Decimal accumulators, each starting at zero; as instance fields they belong to one
        /// service object and are not shared between instances.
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
        /// Untyped slots that stay null until assigned, so any code reading them must handle null.
        /// </summary>
        private object dadosIbsEstadual = null;
        private object dadosIbsMunicipal = null;
        private object dadosCbs = null;
        private bool utilizaTagsComprasGovernamentais = false;


        public NFComunicacaoServico(int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            // The context resolved here is passed to the search services, the subscriber data
            // repository and the configuration service, so they share one context; the material,
            // accounting and QR code objects instead take
            // RepositorioBaseEmpresarial.ObterInstancia.
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _repositorio = new RepositorioEmpresarial();

            _buscaFilialServico = new BuscaFilialServico(_contexto);
            _buscaFaturamentoServico = new BuscaFaturamentoServico(_contexto);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);

            _dadosAssinanteRepositorio = new DadosAssinanteRepositorio(_contexto);

            _materialRepositorio = new MaterialRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
            _contabilidadeRepositorio = new ContabilidadeRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
            _configuracaoPadraoSistemaServico = new BuscarConfiguracaoPadraoSistemaServico(_contexto);


            _configuracaoPadraoSistema = _configuracaoPadraoSistemaServico.BuscarConfiguracaoPadraoSistema();

            _nfcomQrCodeServico = new NFComQrCodeServico(RepositorioBaseEmpresarial.ObterInstancia);
        }
    }
}
