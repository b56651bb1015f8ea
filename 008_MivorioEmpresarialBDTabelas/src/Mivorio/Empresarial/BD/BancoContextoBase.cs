/*
 * Presents the application's database tables as linq2db ITable<T> properties on one abstract
 * context, so callers build queries such as Entidades.Where(...) on an instance of a derived
 * context. Each table property forwards to ObterTabela<T>() in BancoContextoBaseMetodos. The row
 * type in the property's declared ITable<T> is always the same T that is passed to that call. The
 * class stores no fields, so every read of a property makes its call again, and any reuse or
 * caching is decided in the base methods. Two properties are not tables: NovoBancoContexto
 * forwards to ObterNovaConexao and StringConexao forwards to ObterStringConexao. The using aliases
 * below bind the listed short names to BD.Tabelas classes. Under C# lookup rules, an alias wins
 * over a like-named type that a using namespace directive imports.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.BD.Tabelas.Arquivos;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.BD.Tabelas.ConfiguracaoNfse;
using Mivorio.Empresarial.BD.Tabelas.Cte;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Industria;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
using Mivorio.Empresarial.BD.Tabelas.Exportacoes;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Configuracoes;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Ordem_de_Servico;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.PreVenda;
using Mivorio.Empresarial.BD.Tabelas.Pdv;
using Mivorio.Empresarial.BD.Tabelas.Filiais;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Formularios;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.Nfe.Configuracoes;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Entities.Materiais;

// The same names stand in part 011 (Entities) too: the properties below are this part's linq2db tables.
using Carteira = Mivorio.Empresarial.BD.Tabelas.Finaceiro.Carteira;
using TituloPagar = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagar;
using TituloPagarBaixa = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagarBaixa;
using TituloPagarParcela = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagarParcela;
using PagamentoNotaFiscal = Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal.PagamentoNotaFiscal;
using ConfiguracoesFinanceiro = Mivorio.Empresarial.BD.Tabelas.Finaceiro.ConfiguracoesFinanceiro;
using ContaContabilEntidade = Mivorio.Empresarial.BD.Tabelas.ContaContabilEntidade;
using ContaCorrente = Mivorio.Empresarial.BD.Tabelas.Finaceiro.ContaCorrente;
using TituloReceber = Mivorio.Empresarial.BD.Tabelas.TituloReceber;
using TituloReceberBaixa = Mivorio.Empresarial.BD.Tabelas.TituloReceberBaixa;
using TituloReceberParcela = Mivorio.Empresarial.BD.Tabelas.TituloReceberParcela;
using ContaCorrenteLancamentoDiario = Mivorio.Empresarial.BD.Tabelas.ContaCorrenteLancamentoDiario;
using LancamentoContabil = Mivorio.Empresarial.BD.Tabelas.LancamentoContabil;
using Material = Mivorio.Empresarial.BD.Tabelas.Material;
using MaterialAlmoxarifado = Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialAlmoxarifado;
using MaterialEcommerceImagem = Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros.MaterialEcommerceImagem;
using MaterialKardexEstoqueAlmoxarifado = Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialKardexEstoqueAlmoxarifado;
using MaterialKardexEstoqueLote = Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialKardexEstoqueLote;
using Lote = Mivorio.Empresarial.BD.Tabelas.Materiais.Lote;
using LotePadraoFilialMaterial = Mivorio.Empresarial.BD.Tabelas.Materiais.LotePadraoFilialMaterial;
using MaterialPromocao = Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialPromocao;
using MaterialUnidade = Mivorio.Empresarial.BD.Tabelas.MaterialUnidade;
using MaterialClassificacaoItem = Mivorio.Empresarial.BD.Tabelas.MaterialClassificacaoItem;
using MaterialClassificacao = Mivorio.Empresarial.BD.Tabelas.MaterialClassificacao;
using MaterialConsumo = Mivorio.Empresarial.BD.Tabelas.Materiais.MaterialConsumo;
using MaterialEstoqueAlmoxarifado = Mivorio.Empresarial.BD.Tabelas.Estoque.MaterialEstoqueAlmoxarifado;
using AnaliseCreditoContas = Mivorio.Empresarial.BD.Tabelas.AnaliseCreditoContas;
using Armamento = Mivorio.Empresarial.BD.Tabelas.Armamento.Armamento;
using NotaFiscalServico = Mivorio.Empresarial.BD.Tabelas.NotaFiscalServico;
using NotaFiscal = Mivorio.Empresarial.BD.Tabelas.NotaFiscal;
using OutrasNotasItensNumeroSerie = Mivorio.Empresarial.BD.Tabelas.OutrasNotasItensNumeroSerie;

namespace Mivorio.Empresarial.BD
{
    /// <summary>
    /// Because this class is abstract, it is never created directly. A derived context supplies the
    /// instance whose ObterTabela, ObterNovaConexao and ObterStringConexao these properties call.
    /// The properties mostly follow alphabetical order by property name, and a group of payment,
    /// Dce and referenced-note tables is appended after Usuarios. Several pairs of properties pass
    /// the same row type to ObterTabela, so a query through either member of a pair starts from the
    /// same ITable&lt;T&gt; type.
    /// </summary>
    public abstract class BancoContextoBase : BancoContextoBaseMetodos
    {
        /// <summary>
        /// No getter here builds a table itself. It returns whatever ObterTabela&lt;T&gt;() gives
        /// for its row type. A query composed on the result, for example
        /// AcessosAlmoxarifados.Where(...).ToList(), runs against the database only when it is
        /// enumerated or executed, and not when the property is read.
        /// </summary>
        public ITable<AcessosAlmoxarifado> AcessosAlmoxarifados
        {
            get { return ObterTabela<AcessosAlmoxarifado>(); }
        }
        public ITable<AcessosGrupoAlmoxarifado> AcessosGrupoAlmoxarifados
        {
            get { return ObterTabela<AcessosGrupoAlmoxarifado>(); }
        }
        /// <summary>
        /// The row type is written with its full namespace, so this property is bound to the
        /// BD.Tabelas.Materiais class whatever the other using directives import. A property may
        /// share its type's name, and inside the generic argument the name is read as the type.
        /// </summary>
        public ITable<Mivorio.Empresarial.BD.Tabelas.Materiais.AliquotaUfDifalFcp> AliquotaUfDifalFcp
        {
            get { return ObterTabela<Mivorio.Empresarial.BD.Tabelas.Materiais.AliquotaUfDifalFcp>(); }
        }
        public ITable<AnaliseCredito> AnaliseCredito
        {
            get { return ObterTabela<AnaliseCredito>(); }
        }
        /// <summary>
        /// AnaliseCreditoContas resolves through its alias to the class in the root BD.Tabelas
        /// namespace. AnaliseCredito on the line above has no alias and resolves through the
        /// namespace imports.
        /// </summary>
        public  ITable<AnaliseCreditoContas> AnaliseCreditoContas
        {
            get { return ObterTabela<AnaliseCreditoContas>(); }
        }
        /// <summary>
        /// The alias binds Armamento to the class of that name inside the Tabelas.Armamento
        /// namespace, so the property is typed by that class and not by any other Armamento
        /// reachable through the imports.
        /// </summary>
        public ITable<Armamento> Armamentos
        {
            get { return ObterTabela<Armamento>(); }
        }
        public ITable<AtividadeFederal> AtividadeFederais
        {
            get { return ObterTabela<AtividadeFederal>(); }
        }
        /// <summary>
        /// The property name and the row type differ here. BancoBacen returns rows of DadosBacen,
        /// so a search by type name finds this member only under DadosBacen.
        /// </summary>
        public ITable<DadosBacen> BancoBacen
        {
            get { return ObterTabela<DadosBacen>(); }
        }

        public ITable<BibliotecaDocumentos> BibliotecaDocumentos
        {
            get { return ObterTabela<BibliotecaDocumentos>(); }
        }
        public ITable<BoletoConvenio> BoletosConvenios
        {
            get { return ObterTabela<BoletoConvenio>(); }
        }

        /// <summary>
        /// Carteira resolves through its alias to the Finaceiro namespace class, so Carteiras is a
        /// table of that class.
        /// </summary>
        public ITable<Carteira> Carteiras
        {
            get { return ObterTabela<Carteira>(); }
        }
        public  ITable<Categoria> Categorias
        {
            get { return ObterTabela<Categoria>(); }
        }
        public  ITable<CategoriaMaterialIntegracoesApi> CategoriasMateriaisIntegracoesApi
        {
            get { return ObterTabela<CategoriaMaterialIntegracoesApi>(); }
        }
        /// <summary>
        /// CentroCustosDesdobrados asks ObterTabela for CustosDesdobrados, which is the same row
        /// type that the CustosDesdobrados property further down asks for. Queries written through
        /// either name start from the same ITable&lt;CustosDesdobrados&gt; type.
        /// </summary>
        public  ITable<CustosDesdobrados> CentroCustosDesdobrados
        {
            get { return ObterTabela<CustosDesdobrados>(); }
        }
        public ITable<ChequeRecebido> ChequeRecebidos
        {
            get { return ObterTabela<ChequeRecebido>(); }
        }
        public  ITable<Cidade> Cidades
        {
            get { return ObterTabela<Cidade>(); }
        }
        public  ITable<ClienteSegmentoIntegracaoApi> ClienteSegmentosIntegracaoApi
        {
            get { return ObterTabela<ClienteSegmentoIntegracaoApi>(); }
        }
        public  ITable<ClientesInscricoesProdutor> ClientesInscricoesProdutor
        {
            get { return ObterTabela<ClientesInscricoesProdutor>(); }
        }
        public ITable<Cme> Cmes
        {
            get { return ObterTabela<Cme>(); }
        }
        /// <summary>
        /// ConfiguracaoExportacaoContabil and ConfiguracoesExportacaoContabil, a few properties
        /// below, both call ObterTabela&lt;ConfiguracaoExportacaoContabil&gt;(). Changing the row
        /// type of one leaves the other untouched.
        /// </summary>
        public ITable<ConfiguracaoExportacaoContabil> ConfiguracaoExportacaoContabil
        {
            get { return ObterTabela<ConfiguracaoExportacaoContabil>(); }
        }
        public  ITable<ConfiguracaoOrdemProducao> ConfiguracaoOrdemProducao
        {
            get { return ObterTabela<ConfiguracaoOrdemProducao>(); }
        }
        /// <summary>
        /// ConfiguracaoSped is typed by ConfiguracaoEmpresaSped, so its property name drops the
        /// word Empresa that appears in the row type.
        /// </summary>
        public  ITable<ConfiguracaoEmpresaSped> ConfiguracaoSped
        {
            get { return ObterTabela<ConfiguracaoEmpresaSped>(); }
        }
        public ITable<ConfiguracaoCompra> ConfiguracoesCompras
        {
            get { return ObterTabela<ConfiguracaoCompra>(); }
        }
        public  ITable<ConfiguracaoCompraPermissaoGrupo> ConfiguracoesComprasPermissoesGrupos
        {
            get { return ObterTabela<ConfiguracaoCompraPermissaoGrupo>(); }
        }
        public  ITable<ConfiguracoesCte> ConfiguracoesCte
        {
            get { return ObterTabela<ConfiguracoesCte>(); }
        }
        public  ITable<ConfiguracaoEmail> ConfiguracoesEmails
        {
            get { return ObterTabela<ConfiguracaoEmail>(); }
        }
        public ITable<ConfiguracaoExportacaoContabil> ConfiguracoesExportacaoContabil
        {
            get { return ObterTabela<ConfiguracaoExportacaoContabil>(); }
        }
        public ITable<ConfiguracaoFaturamento> ConfiguracoesFaturamento
        {
            get { return ObterTabela<ConfiguracaoFaturamento>(); }
        }
        /// <summary>
        /// ConfiguracoesFinanceiro names both the property and its aliased row type, and the row
        /// type is the Finaceiro namespace class.
        /// </summary>
        public  ITable<ConfiguracoesFinanceiro> ConfiguracoesFinanceiro
        {
            get { return ObterTabela<ConfiguracoesFinanceiro>(); }
        }
        public  ITable<ConfiguracaoOrcamento> ConfiguracoesOrcamentos
        {
            get { return ObterTabela<ConfiguracaoOrcamento>(); }
        }
        public ITable<ConfiguracoesPadraoSistema> ConfiguracoesPadroesSistema
        {
            get { return ObterTabela<ConfiguracoesPadraoSistema>(); }
        }
        public ITable<ConfiguracaoPedido> ConfiguracoesPedidos
        {
            get { return ObterTabela<ConfiguracaoPedido>(); }
        }
        /// <summary>
        /// ConfiguracoesPreVenda returns rows of ConfiguracoPdvPreVenda, and callers use the
        /// property name as written here.
        /// </summary>
        public ITable<ConfiguracoPdvPreVenda> ConfiguracoesPreVenda
        {
            get { return ObterTabela<ConfiguracoPdvPreVenda>(); }
        }
        public ITable<ConfiguracoesServerApp> ConfiguracoesServerApp
        {
            get { return ObterTabela<ConfiguracoesServerApp>(); }
        }
        /// <summary>
        /// ContaContabilEntidade is aliased to the root BD.Tabelas class. The property carries the
        /// same name, which C# allows.
        /// </summary>
        public ITable<ContaContabilEntidade> ContaContabilEntidade
        {
            get { return ObterTabela<ContaContabilEntidade>(); }
        }
        /// <summary>
        /// ContasCorrente yields rows of the aliased ContaCorrente class from the Finaceiro
        /// namespace.
        /// </summary>
        public ITable<ContaCorrente> ContasCorrente
        {
            get { return ObterTabela<ContaCorrente>(); }
        }

        public  ITable<ContratoNotaServicoFaturado> ContratoServicoNotasFaturadas
        {
            get { return ObterTabela<ContratoNotaServicoFaturado>(); }
        }

        public  ITable<ContratoGestao> ContratosGestoes
        {
            get { return ObterTabela<ContratoGestao>(); }
        }
        /// <summary>
        /// The row type is spelled out with its namespace, so ContratoValoresFixos stays bound to
        /// the Faturamento.Contratos class. The neighbouring ContratoValorVariavel is named without
        /// a namespace.
        /// </summary>
        public  ITable<Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos.ContratoValorFixo> ContratoValoresFixos
        {
            get { return ObterTabela<Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos.ContratoValorFixo>(); }
        }
        public  ITable<ContratoValorVariavel> ContratoValoresVariaveis
        {
            get { return ObterTabela<ContratoValorVariavel>(); }
        }
        public  ITable<CotacaoMoeda> CotacaoMoedas
        {
            get { return ObterTabela<CotacaoMoeda>(); }
        }
        /// <summary>
        /// CTEFrete and CTEFreteParcelas, the next property, both call
        /// ObterTabela&lt;CTEFreteParcelas&gt;(). The two properties therefore return the same
        /// ITable type.
        /// </summary>
        public ITable<CTEFreteParcelas> CTEFrete
        {
            get { return ObterTabela<CTEFreteParcelas>(); }
        }
        public  ITable<CTEFreteParcelas> CTEFreteParcelas
        {
            get { return ObterTabela<CTEFreteParcelas>(); }
        }
        /// <summary>
        /// CTETransporteConhecimentoFrete is typed by CTETransportesConhecimentoFrete. The names
        /// differ by one letter, and callers must use the property spelling.
        /// </summary>
        public  ITable<CTETransportesConhecimentoFrete> CTETransporteConhecimentoFrete
        {
            get { return ObterTabela<CTETransportesConhecimentoFrete>(); }
        }
        public  ITable<CustoCentroCusto> CustosCentroCustos
        {
            get { return ObterTabela<CustoCentroCusto>(); }
        }
        /// <summary>
        /// This property passes the same CustosDesdobrados type to ObterTabela as
        /// CentroCustosDesdobrados above.
        /// </summary>
        public  ITable<CustosDesdobrados> CustosDesdobrados
        {
            get { return ObterTabela<CustosDesdobrados>(); }
        }
        public  ITable<CustoOrcado> CustosOrcados
        {
            get { return ObterTabela<CustoOrcado>(); }
        }
        public  ITable<DadosAdicionais> DadosAdicionais
        {
            get { return ObterTabela<DadosAdicionais>(); }
        }
        public  ITable<DadosBalancete> DadosBalancetes
        {
            get { return ObterTabela<DadosBalancete>(); }
        }
        public  ITable<DadosConsultaEstoqueKardex> DadosConsultasEstoquesKardex
        {
            get { return ObterTabela<DadosConsultaEstoqueKardex>(); }
        }
        public ITable<DadosEmpresaFiliais> DadosEmpresaFiliais
        {
            get { return ObterTabela<DadosEmpresaFiliais>(); }
        }
        /// <summary>
        /// DadosFianceiroDdaRemessas returns rows of DadosFinanceiroDdaRemessa. Code that reaches
        /// this table by its property uses the name exactly as declared here.
        /// </summary>
        public ITable<DadosFinanceiroDdaRemessa> DadosFianceiroDdaRemessas
        {
            get { return ObterTabela<DadosFinanceiroDdaRemessa>(); }
        }
        public  ITable<DadosMaterialEstoque> DadosMateriaisEstoque
        {
            get { return ObterTabela<DadosMaterialEstoque>(); }
        }
        public ITable<DadosMaterial> DadosMaterial
        {
            get { return ObterTabela<DadosMaterial>(); }
        }
        public  ITable<DadosMaterialCmeEmpresa> DadosMaterialCmeEmpresa
        {
            get { return ObterTabela<DadosMaterialCmeEmpresa>(); }
        }
        public  ITable<DadosMaterialSubgrupo> DadosMaterialSubgrupo
        {
            get { return ObterTabela<DadosMaterialSubgrupo>(); }
        }
        public ITable<DadosOrcamentoItensControleEntrega> DadosOrcamentoItensControleEntrega
        {
            get { return ObterTabela<DadosOrcamentoItensControleEntrega>(); }
        }
        /// <summary>
        /// The two DadosTempBalancete properties each forward to their own row type, just like the
        /// non-Temp DadosBalancetes table above.
        /// </summary>
        public  ITable<DadosTempBalancete> DadosTempBalancetes
        {
            get { return ObterTabela<DadosTempBalancete>(); }
        }
        public  ITable<DadosTempBalanceteSaldoAnterior> DadosTempBalanceteSaldoAnteriors
        {
            get { return ObterTabela<DadosTempBalanceteSaldoAnterior>(); }
        }
        public  ITable<DeclaracaoImportacao> DeclaracaoImportacao
        {
            get { return ObterTabela<DeclaracaoImportacao>(); }
        }
        public ITable<Departamento> Departamentos
        {
            get { return ObterTabela<Departamento>(); }
        }
        public ITable<DepartamentoDetalhamento> DepartamentosDetalhamentos
        {
            get { return ObterTabela<DepartamentoDetalhamento>(); }
        }
        /// <summary>
        /// The three DuplicatasParcelasAReceber properties return the aliased TituloReceber,
        /// TituloReceberBaixa and TituloReceberParcela classes from the root BD.Tabelas namespace.
        /// The matching TituloPagar classes further down come from the Finaceiro namespace instead.
        /// </summary>
        public  ITable<TituloReceber> DuplicatasParcelasAReceber
        {
            get { return ObterTabela<TituloReceber>(); }
        }
        public  ITable<TituloReceberBaixa> DuplicatasParcelasAReceberBaixa
        {
            get { return ObterTabela<TituloReceberBaixa>(); }
        }
        public  ITable<TituloReceberParcela> DuplicatasParcelasAReceberParcela
        {
            get { return ObterTabela<TituloReceberParcela>(); }
        }
        public  ITable<EmpresaFluxogramaFaturamento> EmpresaFluxogramasFaturamento
        {
            get { return ObterTabela<EmpresaFluxogramaFaturamento>(); }
        }
        /// <summary>
        /// Empresas and EmpresasEcommerceLogErros below are independent properties. Each calls
        /// ObterTabela with its own row type.
        /// </summary>
        public ITable<Empresa> Empresas
        {
            get { return ObterTabela<Empresa>(); }
        }
        public  ITable<EmpresaEcommerceLogErro> EmpresasEcommerceLogErros
        {
            get { return ObterTabela<EmpresaEcommerceLogErro>(); }
        }
        public  ITable<EnderecoObra> EnderecoObra
        {
            get { return ObterTabela<EnderecoObra>(); }
        }
        public  ITable<EnderecoEntrega> EnderecosEntrega
        {
            get { return ObterTabela<EnderecoEntrega>(); }
        }
        public  ITable<EntidadeContato> EntidadeContatos
        {
            get { return ObterTabela<EntidadeContato>(); }
        }
        public  ITable<EntidadeDadosAssinante> EntidadeDadosAssinantes
        {
            get { return ObterTabela<EntidadeDadosAssinante>(); }
        }
        public  ITable<EntidadeDependentes> EntidadeDependentes
        {
            get { return ObterTabela<EntidadeDependentes>(); }
        }
        public ITable<EntidadeFormaPagamento> EntidadeFormasPagamento
        {
            get { return ObterTabela<EntidadeFormaPagamento>(); }
        }
        public  ITable<EntidadeFuncionariosSalarios> EntidadeFuncionariosSalarios
        {
            get { return ObterTabela<EntidadeFuncionariosSalarios>(); }
        }
        public  ITable<EntidadeIntegracaoApi> EntidadeIntegracoesApi
        {
            get { return ObterTabela<EntidadeIntegracaoApi>(); }
        }
        /// <summary>
        /// Entidades returns the Entidade rows. The many Entidade* properties around it each
        /// forward to their own row class and share nothing in this file.
        /// </summary>
        public  ITable<Entidade> Entidades
        {
            get { return ObterTabela<Entidade>(); }
        }
        public ITable<EntidadeClassificacao> EntidadesClassificacao
        {
            get { return ObterTabela<EntidadeClassificacao>(); }
        }
        public  ITable<EntidadeTabelasPreco> EntidadeTabelasPreco
        {
            get { return ObterTabela<EntidadeTabelasPreco>(); }
        }
        /// <summary>
        /// EntidadeTabelasPrecosLiberadas is typed by EntidadeTabelaPrecosLiberadasApi, so the
        /// property name leaves out the Api suffix that the row type carries.
        /// </summary>
        public ITable<EntidadeTabelaPrecosLiberadasApi> EntidadeTabelasPrecosLiberadas
        {
            get { return ObterTabela<EntidadeTabelaPrecosLiberadasApi>(); }
        }
        public  ITable<EntidadeTransportadoraApi> EntidadeTransportadoraApi
        {
            get { return ObterTabela<EntidadeTransportadoraApi>(); }
        }
        public  ITable<EntidadeVendedor> EntidadeVendedores
        {
            get { return ObterTabela<EntidadeVendedor>(); }
        }
        public ITable<Estado> Estados
        {
            get { return ObterTabela<Estado>(); }
        }
        public  ITable<Filial> Filiais
        {
            get { return ObterTabela<Filial>(); }
        }
        public  ITable<FilialDadosAdicionais> FilialDadosAdicionais
        {
            get { return ObterTabela<FilialDadosAdicionais>(); }
        }
        /// <summary>
        /// FinanceiroContaCorrenteLancamentosDiarios reads the aliased
        /// ContaCorrenteLancamentoDiario class, which comes from the root BD.Tabelas namespace and
        /// not from Finaceiro.
        /// </summary>
        public ITable<ContaCorrenteLancamentoDiario> FinanceiroContaCorrenteLancamentosDiarios
        {
            get { return ObterTabela<ContaCorrenteLancamentoDiario>(); }
        }
        public  ITable<FinanceiroFormaPagamento> FinanceiroFormasPagamentos
        {
            get { return ObterTabela<FinanceiroFormaPagamento>(); }
        }
        /// <summary>
        /// FormaPagamentos and FormasPagamento, the next property, both call
        /// ObterTabela&lt;FormaPagamento&gt;(), so the two property names give the same
        /// ITable&lt;FormaPagamento&gt; type.
        /// </summary>
        public ITable<FormaPagamento> FormaPagamentos
        {
            get { return ObterTabela<FormaPagamento>(); }
        }
        public  ITable<FormaPagamento> FormasPagamento
        {
            get { return ObterTabela<FormaPagamento>(); }
        }
        public  ITable<FormaPagamentoBandeira> FormasPagamentoBandeiras
        {
            get { return ObterTabela<FormaPagamentoBandeira>(); }
        }
        public  ITable<FormaPagamentoIntegracaoApi> FormasPagamentoIntegracoesApi
        {
            get { return ObterTabela<FormaPagamentoIntegracaoApi>(); }
        }
        public  ITable<FormaPagamentoFilial> FormasPagamentosFiliais
        {
            get { return ObterTabela<FormaPagamentoFilial>(); }
        }
        public  ITable<Formulario> Formularios
        {
            get { return ObterTabela<Formulario>(); }
        }
        public  ITable<GradeTributaria> GradesTributarias
        {
            get { return ObterTabela<GradeTributaria>(); }
        }
        public  ITable<GradeTributariaItem> GradesTributariasItem
        {
            get { return ObterTabela<GradeTributariaItem>(); }
        }
        /// <summary>
        /// GrupoEntidades returns EntidadeGrupo rows, and GruposMateriais next returns rows of a
        /// type simply named Grupo.
        /// </summary>
        public  ITable<EntidadeGrupo> GrupoEntidades
        {
            get { return ObterTabela<EntidadeGrupo>(); }
        }
        public  ITable<Grupo> GruposMateriais
        {
            get { return ObterTabela<Grupo>(); }
        }
        public ITable<Historico> Historico
        {
            get { return ObterTabela<Historico>(); }
        }
        public  ITable<HistoricoContabil> HistoricoContabil
        {
            get { return ObterTabela<HistoricoContabil>(); }
        }
        public  ITable<ImportarLancamentoTemporario> ImportarLancamentosTemporarios
        {
            get { return ObterTabela<ImportarLancamentoTemporario>(); }
        }
        public ITable<Imposto> Impostos
        {
            get { return ObterTabela<Imposto>(); }
        }
        public  ITable<ImpressoraFiscalPdv> ImpressorasFiscais
        {
            get { return ObterTabela<ImpressoraFiscalPdv>(); }
        }
        /// <summary>
        /// InformacaoExportacao returns NotasVendaInformacoesExportacao rows, and
        /// InformacaoImportacao returns OutrasNotasInformacoesImportacao rows. The two property
        /// names look like a pair, but they map to row types in different families.
        /// </summary>
        public  ITable<NotasVendaInformacoesExportacao> InformacaoExportacao
        {
            get { return ObterTabela<NotasVendaInformacoesExportacao>(); }
        }
        public  ITable<OutrasNotasInformacoesImportacao> InformacaoImportacao
        {
            get { return ObterTabela<OutrasNotasInformacoesImportacao>(); }
        }
        public ITable<InsucessoEntrega> InsucessoEntrega
        {
            get { return ObterTabela<InsucessoEntrega>(); }
        }
        /// <summary>
        /// LancamentoContabil resolves through its alias to the root BD.Tabelas class, so the
        /// property has the same name as its row type.
        /// </summary>
        public  ITable<LancamentoContabil> LancamentoContabil
        {
            get { return ObterTabela<LancamentoContabil>(); }
        }
        public  ITable<LancamentoPdv> LancamentoPdv
        {
            get { return ObterTabela<LancamentoPdv>(); }
        }
        public  ITable<LancamentoPdvItens> LancamentoPdvItens
        {
            get { return ObterTabela<LancamentoPdvItens>(); }
        }
        /// <summary>
        /// LancamentoReducaoZ returns rows of PdvReducaoZ, unlike the two LancamentoPdv properties
        /// above, whose row types match their names.
        /// </summary>
        public  ITable<PdvReducaoZ> LancamentoReducaoZ
        {
            get { return ObterTabela<PdvReducaoZ>(); }
        }
        public ITable<LancamentosSerie> LancamentosSerie
        {
            get { return ObterTabela<LancamentosSerie>(); }
        }
        public  ITable<LgpdTerceiros> LgpdTerceiros
        {
            get { return ObterTabela<LgpdTerceiros>(); }
        }
        public  ITable<LocalRetirada> LocalRetirada
        {
            get { return ObterTabela<LocalRetirada>(); }
        }
        /// <summary>
        /// Log is both the property name and the row type name, and inside ITable&lt;Log&gt; the
        /// name is read as the type.
        /// </summary>
        public  ITable<Log> Log
        {
            get { return ObterTabela<Log>(); }
        }
        public  ITable<LogExportacaoArquivosCte> LogExportacaoArquivosCte
        {
            get { return ObterTabela<LogExportacaoArquivosCte>(); }
        }
        public  ITable<LogIntegracaoSyn> LogsIntegracoesSyn
        {
            get { return ObterTabela<LogIntegracaoSyn>(); }
        }
        /// <summary>
        /// LotePadraoFilialMaterial and Lote both resolve through aliases to the Materiais
        /// namespace. LotesPadraoFilialSubgrupos after them has no alias.
        /// </summary>
        public  ITable<LotePadraoFilialMaterial> LotePadraoFilialMateriais
        {
            get { return ObterTabela<LotePadraoFilialMaterial>(); }
        }
        public  ITable<Lote> Lotes
        {
            get { return ObterTabela<Lote>(); }
        }
        public  ITable<LotePadraoFilialSubgrupo> LotesPadraoFilialSubgrupos
        {
            get { return ObterTabela<LotePadraoFilialSubgrupo>(); }
        }
        /// <summary>
        /// Material is aliased to the root BD.Tabelas class. Several of the Material* row types
        /// that follow are aliased to Estoque, Estoque.Cadastros or Materiais classes, so
        /// identically prefixed names can come from different namespaces.
        /// </summary>
        public ITable<Material> Materiais
        {
            get { return ObterTabela<Material>(); }
        }
        /// <summary>
        /// MateriaisAlmoxarifado returns MaterialAlmoxarifado rows from the Estoque namespace.
        /// MaterialEstoqueAlmoxarifado further down is a different aliased type from the same
        /// namespace.
        /// </summary>
        public  ITable<MaterialAlmoxarifado> MateriaisAlmoxarifado
        {
            get { return ObterTabela<MaterialAlmoxarifado>(); }
        }
        public  ITable<MaterialCalibreVinculado> MateriaisCalibresVinculados
        {
            get { return ObterTabela<MaterialCalibreVinculado>(); }
        }
        public  ITable<MaterialCategoria> MateriaisCategorias
        {
            get { return ObterTabela<MaterialCategoria>(); }
        }
        public  ITable<MateriaisEcommerce> MateriaisEcommerce
        {
            get { return ObterTabela<MateriaisEcommerce>(); }
        }
        public  ITable<MaterialEcommerceImagem> MateriaisEcommerceImagens
        {
            get { return ObterTabela<MaterialEcommerceImagem>(); }
        }
        public  ITable<MaterialEstoque> MateriaisEstoque
        {
            get { return ObterTabela<MaterialEstoque>(); }
        }
        public  ITable<MaterialEstoqueLote> MateriaisEstoqueLotes
        {
            get { return ObterTabela<MaterialEstoqueLote>(); }
        }
        public ITable<MaterialEstoqueMinimoFilial> MateriaisEstoqueMinimoFilial
        {
            get { return ObterTabela<MaterialEstoqueMinimoFilial>(); }
        }
        public  ITable<MateriaisFichaTecnica> MateriaisFichasTecnicas
        {
            get { return ObterTabela<MateriaisFichaTecnica>(); }
        }
        public  ITable<MaterialIcmsStIntegracaoApi> MateriaisIcmsStIntegracoesApi
        {
            get { return ObterTabela<MaterialIcmsStIntegracaoApi>(); }
        }
        public  ITable<MaterialIntegracaoApi> MateriaisIntegracoesApi
        {
            get { return ObterTabela<MaterialIntegracaoApi>(); }
        }
        /// <summary>
        /// The two kardex properties here use aliased Estoque classes. MaterialKardexEstoque and
        /// MaterialKardexCusto below resolve without aliases.
        /// </summary>
        public  ITable<MaterialKardexEstoqueAlmoxarifado> MateriaisKardexEstoqueAlmoxarifados
        {
            get { return ObterTabela<MaterialKardexEstoqueAlmoxarifado>(); }
        }
        public  ITable<MaterialKardexEstoqueLote> MateriaisKardexEstoqueLotes
        {
            get { return ObterTabela<MaterialKardexEstoqueLote>(); }
        }
        public  ITable<MaterialPromocao> MateriaisPromocoes
        {
            get { return ObterTabela<MaterialPromocao>(); }
        }
        public  ITable<MaterialPromocaoApi> MateriaisPromocoesApi
        {
            get { return ObterTabela<MaterialPromocaoApi>(); }
        }
        public  ITable<MaterialSubgrupo> MateriaisSubgrupos
        {
            get { return ObterTabela<MaterialSubgrupo>(); }
        }
        public  ITable<MaterialUnidade> MateriaisUnidades
        {
            get { return ObterTabela<MaterialUnidade>(); }
        }
        public  ITable<MaterialClassificacaoItem> MaterialClassificacaoItem
        {
            get { return ObterTabela<MaterialClassificacaoItem>(); }
        }
        public  ITable<MaterialClassificacao> MaterialClassificacoes
        {
            get { return ObterTabela<MaterialClassificacao>(); }
        }
        public  ITable<MaterialConsumo> MaterialConsumo
        {
            get { return ObterTabela<MaterialConsumo>(); }
        }
        /// <summary>
        /// OrdemProducaoCustosAgregados sits among the Material* properties, while the other
        /// OrdemProducao tables appear with the Ordem* group further down.
        /// </summary>
        public  ITable<OrdemProducaoCustosAgregados> OrdemProducaoCustosAgregados
        {
            get { return ObterTabela<OrdemProducaoCustosAgregados>(); }
        }
        /// <summary>
        /// MaterialEstoqueAlmoxarifado uses the aliased Estoque class, and the property has the
        /// same name as its type.
        /// </summary>
        public  ITable<MaterialEstoqueAlmoxarifado> MaterialEstoqueAlmoxarifado
        {
            get { return ObterTabela<MaterialEstoqueAlmoxarifado>(); }
        }
        public  ITable<MaterialKardexCusto> MaterialKardexCusto
        {
            get { return ObterTabela<MaterialKardexCusto>(); }
        }
        public  ITable<MaterialKardexEstoque> MaterialKardexEstoque
        {
            get { return ObterTabela<MaterialKardexEstoque>(); }
        }
        public  ITable<MaterialMarca> MaterialMarcas
        {
            get { return ObterTabela<MaterialMarca>(); }
        }
        public  ITable<MaterialSubGrupoDescontoQuantidade> MaterialSubGrupoDescontoQuantidades
        {
            get { return ObterTabela<MaterialSubGrupoDescontoQuantidade>(); }
        }
        public  ITable<MaterialTipo> MaterialTipos
        {
            get { return ObterTabela<MaterialTipo>(); }
        }
        /// <summary>
        /// MensagensPadraoCme returns DadosMensagemPadraoCme rows.
        /// </summary>
        public  ITable<DadosMensagemPadraoCme> MensagensPadraoCme
        {
            get { return ObterTabela<DadosMensagemPadraoCme>(); }
        }
        public ITable<ModeloRateioItens> ModeloRateioItens
        {
            get { return ObterTabela<ModeloRateioItens>(); }
        }
        public  ITable<NaturezaMaterial> NaturezasMateriais
        {
            get { return ObterTabela<NaturezaMaterial>(); }
        }
        public ITable<NfeConfiguracao> NfeConfiguracoes
        {
            get { return ObterTabela<NfeConfiguracao>(); }
        }
        public  ITable<NfeStatusRetorno> NfeStatusRetorno
        {
            get { return ObterTabela<NfeStatusRetorno>(); }
        }
        /// <summary>
        /// NfseConfiguraco returns NfseConfiguracao rows, and callers reach this table by the
        /// property name as written.
        /// </summary>
        public  ITable<NfseConfiguracao> NfseConfiguraco
        {
            get { return ObterTabela<NfseConfiguracao>(); }
        }
        public  ITable<NotaCompraItens> NotaCompraItens
        {
            get { return ObterTabela<NotaCompraItens>(); }
        }
        public  ITable<NotaCompraItensRetido> NotaCompraItensRetido
        {
            get { return ObterTabela<NotaCompraItensRetido>(); }
        }
        public  ITable<NotaCompraParcela> NotaCompraParcela
        {
            get { return ObterTabela<NotaCompraParcela>(); }
        }
        public  ITable<NotaFiscalEntradaItensNumeroSerie> NotaFiscalEntradaItensNumeroSeries
        {
            get { return ObterTabela<NotaFiscalEntradaItensNumeroSerie>(); }
        }
        public  ITable<NotaFiscalItemNumeroSerie> NotaFiscalItemNumerosSerie
        {
            get { return ObterTabela<NotaFiscalItemNumeroSerie>(); }
        }
        /// <summary>
        /// NotaSaidaParcela is typed by NotaFiscalParcela, which is a different type from
        /// PagamentoParcelaNotaFiscal returned by ParcelaNotaFiscals.
        /// </summary>
        public  ITable<NotaFiscalParcela> NotaSaidaParcela
        {
            get { return ObterTabela<NotaFiscalParcela>(); }
        }
        public ITable<NotaCompra> NotasCompras
        {
            get { return ObterTabela<NotaCompra>(); }
        }
        public  ITable<NotaFaturamentoComplementares> NotasFaturamentoComplementares
        {
            get { return ObterTabela<NotaFaturamentoComplementares>(); }
        }
        /// <summary>
        /// NotasFiscaisEntradaItensOrdensComprasItens returns NotaFiscalEntradaItemOrdemCompra
        /// rows. The next property, NotaFiscalEntradaItensOrdemCompraItens, returns
        /// NotaFiscalEntradaItemOrdemCompraItem rows, so the longer property name holds the shorter
        /// type.
        /// </summary>
        public  ITable<NotaFiscalEntradaItemOrdemCompra> NotasFiscaisEntradaItensOrdensComprasItens
        {
            get { return ObterTabela<NotaFiscalEntradaItemOrdemCompra>(); }
        }
        public  ITable<NotaFiscalEntradaItemOrdemCompraItem> NotaFiscalEntradaItensOrdemCompraItens
        {
            get { return ObterTabela<NotaFiscalEntradaItemOrdemCompraItem>(); }
        }
        /// <summary>
        /// NotasSaida uses the aliased NotaFiscal class from the root BD.Tabelas namespace.
        /// NotasSaidaServico two lines down likewise uses the aliased NotaFiscalServico, while
        /// NotasSaidaItem uses NotaFiscalItens without an alias.
        /// </summary>
        public  ITable<NotaFiscal> NotasSaida
        {
            get { return ObterTabela<NotaFiscal>(); }
        }
        public  ITable<NotaFiscalItens> NotasSaidaItem
        {
            get { return ObterTabela<NotaFiscalItens>(); }
        }
        public  ITable<NotaFiscalServico> NotasSaidaServico
        {
            get { return ObterTabela<NotaFiscalServico>(); }
        }
        /// <summary>
        /// This is not a table. Each read calls ObterNovaConexao() and returns its BancoContexto
        /// result. The getter keeps no reference to what it returns, so what happens to that object
        /// afterwards is decided by the caller and the base method. A debugger watch on this
        /// property also runs the call.
        /// </summary>
        public BancoContexto NovoBancoContexto
        {
            get { return ObterNovaConexao();}
        }
        public ITable<Obra> Obras
        {
            get { return ObterTabela<Obra>(); }
        }
        public ITable<OrcamentoItem> OrcamentoItems
        {
            get { return ObterTabela<OrcamentoItem>(); }
        }
        public  ITable<OrcamentoItensControleEntrega> OrcamentoItensControleEntrega
        {
            get { return ObterTabela<OrcamentoItensControleEntrega>(); }
        }
        public  ITable<Orcamento> Orcamentos
        {
            get { return ObterTabela<Orcamento>(); }
        }
        public  ITable<OrdemCompraItemNotasEmitidas> OrdemCompraItemNotasEmitidas
        {
            get { return ObterTabela<OrdemCompraItemNotasEmitidas>(); }
        }
        public  ITable<OrdemCompraItem> OrdemCompraItens
        {
            get { return ObterTabela<OrdemCompraItem>(); }
        }
        public  ITable<OrdemProducao> OrdemProducao
        {
            get { return ObterTabela<OrdemProducao>(); }
        }
        public  ITable<OrdemProducaoItemNumeroSerie> OrdemProducaoItemNumeroSerie
        {
            get { return ObterTabela<OrdemProducaoItemNumeroSerie>(); }
        }
        public  ITable<OrdemProducaoProdutoProduzido> OrdemProducaoProdutoProduzido
        {
            get { return ObterTabela<OrdemProducaoProdutoProduzido>(); }
        }
        public  ITable<OrdemServico> OrdemServico
        {
            get { return ObterTabela<OrdemServico>(); }
        }
        public  ITable<OrdemServicoAgrupamento> OrdemServicoAgrupamentos
        {
            get { return ObterTabela<OrdemServicoAgrupamento>(); }
        }
        public  ITable<OrdemServicoItem> OrdemServicoItens
        {
            get { return ObterTabela<OrdemServicoItem>(); }
        }
        public  ITable<OrdemServicoMateriaPrima> OrdemServicoMateriaPrima
        {
            get { return ObterTabela<OrdemServicoMateriaPrima>(); }
        }
        public  ITable<OrdemCompraItemNotaFiscalEntrada> OrdensCompraItensNotasFiscaisEntrada
        {
            get { return ObterTabela<OrdemCompraItemNotaFiscalEntrada>(); }
        }
        public ITable<OrdemCompra> OrdensCompras
        {
            get { return ObterTabela<OrdemCompra>(); }
        }
        public ITable<OrdemCompraPermissaoDepartamento> OrdensComprasPermissoesDepartamentos
        {
            get { return ObterTabela<OrdemCompraPermissaoDepartamento>(); }
        }
        /// <summary>
        /// OutrasNotas returns rows of OutrasNotasEmitidas. The OutrasNotas* properties after it
        /// mostly match their row type names.
        /// </summary>
        public ITable<OutrasNotasEmitidas> OutrasNotas
        {
            get { return ObterTabela<OutrasNotasEmitidas>(); }
        }
        public ITable<OutrasNotasChaveReferencia> OutrasNotasChaveReferencia
        {
            get { return ObterTabela<OutrasNotasChaveReferencia>(); }
        }
        public ITable<OutrasNotasItens> OutrasNotasItens
        {
            get { return ObterTabela<OutrasNotasItens>(); }
        }
        public ITable<OutrasNotasItensReferenciados> OutrasNotasItensReferenciados
        {
            get { return ObterTabela<OutrasNotasItensReferenciados>(); }
        }
        /// <summary>
        /// OutrasNotasItensDeclaracaoImportacao returns
        /// OutrasNotasEmitidasItensDeclaracaoImportacao rows.
        /// </summary>
        public  ITable<OutrasNotasEmitidasItensDeclaracaoImportacao> OutrasNotasItensDeclaracaoImportacao
        {
            get { return ObterTabela<OutrasNotasEmitidasItensDeclaracaoImportacao>(); }
        }

        public  ITable<OutrasNotasItensExportacao> OutrasNotasItensExportacao
        {
            get { return ObterTabela<OutrasNotasItensExportacao>(); }
        }
        /// <summary>
        /// OutrasNotasItensNumeroSerie resolves through its alias to the root BD.Tabelas class.
        /// </summary>
        public  ITable<OutrasNotasItensNumeroSerie> OutrasNotasItensNumeroSerie
        {
            get { return ObterTabela<OutrasNotasItensNumeroSerie>(); }
        }
        public  ITable<OutrasNotasItensRetidos> OutrasNotasItensRetidos
        {
            get { return ObterTabela<OutrasNotasItensRetidos>(); }
        }

        public  ITable<PagamentoParcelaOutrasNotas> PagamentoParcelaOutrasNotas
        {
            get { return ObterTabela<PagamentoParcelaOutrasNotas>(); }
        }
        public ITable<Pais> Paises
        {
            get { return ObterTabela<Pais>(); }
        }
        /// <summary>
        /// ParcelaNotaFiscals returns PagamentoParcelaNotaFiscal rows.
        /// </summary>
        public  ITable<PagamentoParcelaNotaFiscal> ParcelaNotaFiscals
        {
            get { return ObterTabela<PagamentoParcelaNotaFiscal>(); }
        }
        public  ITable<PdvConfiguracao> PdvConfiguracoes
        {
            get { return ObterTabela<PdvConfiguracao>(); }
        }
        public ITable<PdvFormaPagamentoMultipla> PdvFormasPagamentosMultiplas
        {
            get { return ObterTabela<PdvFormaPagamentoMultipla>(); }
        }
        public  ITable<PedidoItemNumeroSerie> PedidoItemNumeroSeries
        {
            get { return ObterTabela<PedidoItemNumeroSerie>(); }
        }
        public  ITable<Pedido> Pedidos
        {
            get { return ObterTabela<Pedido>(); }
        }
        public ITable<PedidoBaixadoMercos> PedidosBaixadosMercos
        {
            get { return ObterTabela<PedidoBaixadoMercos>(); }
        }
        public  ITable<PedidoDadosEcommerce> PedidosDadosEcommerce
        {
            get { return ObterTabela<PedidoDadosEcommerce>(); }
        }
        /// <summary>
        /// The full namespace keeps PedidosItemFaturamento bound to the Faturamento.Pedidos class.
        /// PedidosServicoFaturamento below uses a short type name.
        /// </summary>
        public  ITable<Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItemFaturamento> PedidosItemFaturamento
        {
            get { return ObterTabela<Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItemFaturamento>(); }
        }
        public ITable<PedidoItem> PedidosItens
        {
            get { return ObterTabela<PedidoItem>(); }
        }
        public ITable<PedidoServicoItem> PedidosItensServico
        {
            get { return ObterTabela<PedidoServicoItem>(); }
        }
        public ITable<PedidoItemIntegradoApi> PedidosItensIntegracaoApi
        {
            get { return ObterTabela<PedidoItemIntegradoApi>(); }
        }
        public ITable<PedidoServicoItemIntegradoApi> PedidosItensIntegracaoApiServicos
        {
            get { return ObterTabela<PedidoServicoItemIntegradoApi>(); }
        }
        public  ITable<PedidoServicoFaturamento> PedidosServicoFaturamento
        {
            get { return ObterTabela<PedidoServicoFaturamento>(); }
        }
        public ITable<PlanoContaConfiguracao> PlanoContaConfiguracao
        {
            get { return ObterTabela<PlanoContaConfiguracao>(); }
        }
        public ITable<PlanoConta> PlanoContas
        {
            get { return ObterTabela<PlanoConta>(); }
        }
        public  ITable<PreVenda> PreVenda
        {
            get { return ObterTabela<PreVenda>(); }
        }
        public  ITable<ReceitaARealizar> ReceitasRealizar
        {
            get { return ObterTabela<ReceitaARealizar>(); }
        }
        public ITable<RegistroArmamento> RegistroArmamento
        {
            get { return ObterTabela<RegistroArmamento>(); }
        }
        public  ITable<ScriptAtualizacao> ScriptsAtualizacao
        {
            get { return ObterTabela<ScriptAtualizacao>(); }
        }
        /// <summary>
        /// Series returns SerieNota rows.
        /// </summary>
        public  ITable<SerieNota> Series
        {
            get { return ObterTabela<SerieNota>(); }
        }
        public  ITable<ServicoListaServico> ServicoListaServico
        {
            get { return ObterTabela<ServicoListaServico>(); }
        }
        public  ITable<ServicoContratado> ServicosContratados
        {
            get { return ObterTabela<ServicoContratado>(); }
        }
        public  ITable<SolicitacaoCompraItens> SolicitacaoCompraItens
        {
            get { return ObterTabela<SolicitacaoCompraItens>(); }
        }
        public ITable<SolicitacaoCompra> SolicitacaoCompras
        {
            get { return ObterTabela<SolicitacaoCompra>(); }
        }
        /// <summary>
        /// The Status row type is written with its namespace, so this property, which is itself
        /// named Status, is bound to the Faturamento.Cadastro class. StatusGlobais next is
        /// qualified in the same way.
        /// </summary>
        public  ITable<Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro.Status> Status
        {
            get { return ObterTabela<Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro.Status>(); }
        }
        public  ITable<Mivorio.Empresarial.BD.Tabelas.Faturamento.StatusGlobal> StatusGlobais
        {
            get { return ObterTabela<Mivorio.Empresarial.BD.Tabelas.Faturamento.StatusGlobal>(); }
        }
        public ITable<StatusOrdemServico> StatusOrdemServico
        {
            get { return ObterTabela<StatusOrdemServico>(); }
        }
        /// <summary>
        /// Like NovoBancoContexto, this is not a table. Each read calls ObterStringConexao() again
        /// and returns the string unchanged, and nothing is stored in this class.
        /// </summary>
        public string StringConexao
        {
            get { return ObterStringConexao(); }
        }
        /// <summary>
        /// TabelaPrecos and TabelasPrecos, a few lines down, both call
        /// ObterTabela&lt;TabelaPreco&gt;(). The two names therefore lead to the same row type,
        /// while the Api variants use separate types.
        /// </summary>
        public ITable<TabelaPreco> TabelaPrecos
        {
            get { return ObterTabela<TabelaPreco>(); }
        }
        public  ITable<TabelaPrecoApi> TabelasPrecoApi
        {
            get { return ObterTabela<TabelaPrecoApi>(); }
        }
        public  ITable<TabelaPreco> TabelasPrecos
        {
            get { return ObterTabela<TabelaPreco>(); }
        }
        public  ITable<TabelaPrecoItem> TabelasPrecosItens
        {
            get { return ObterTabela<TabelaPrecoItem>(); }
        }
        public  ITable<TabelaPrecoItemApi> TabelasPrecosItensApi
        {
            get { return ObterTabela<TabelaPrecoItemApi>(); }
        }
        public  ITable<TipoDocumento> TiposDocumento
        {
            get { return ObterTabela<TipoDocumento>(); }
        }
        public ITable<TipoPedido> TiposPedido
        {
            get { return ObterTabela<TipoPedido>(); }
        }
        public ITable<TipoPedidoIntegracaoApi> TiposPedidoIntegracaoApi
        {
            get { return ObterTabela<TipoPedidoIntegracaoApi>(); }
        }
        /// <summary>
        /// NotaFiscalIntegracaoApi returns NotasFiscaisIntegracoesApi rows. It and
        /// NotasFiscaisDanfe sit after the Tipos properties, outside the alphabetical run.
        /// </summary>
        public  ITable<NotasFiscaisIntegracoesApi> NotaFiscalIntegracaoApi
        {
            get { return ObterTabela<NotasFiscaisIntegracoesApi>(); }
        }
        public ITable<NotasFiscaisDanfe> NotasFiscaisDanfe
        {
            get { return ObterTabela<NotasFiscaisDanfe>(); }
        }
        /// <summary>
        /// TituloPagar, TituloPagarBaixa and TituloPagarParcela resolve through aliases to the
        /// Finaceiro namespace. The parcel table is exposed as TitulosPagarParcelas.
        /// </summary>
        public ITable<TituloPagar> TituloPagar
        {
            get { return ObterTabela<TituloPagar>(); }
        }
        public  ITable<TituloPagarBaixa> TituloPagarBaixa
        {
            get { return ObterTabela<TituloPagarBaixa>(); }
        }
        /// <summary>
        /// TitulosAReceberParcelasIntegracaoApi returns TitulosAReceberParcelasIntegracoesApi rows
        /// and has no alias.
        /// </summary>
        public  ITable<TitulosAReceberParcelasIntegracoesApi> TitulosAReceberParcelasIntegracaoApi
        {
            get { return ObterTabela<TitulosAReceberParcelasIntegracoesApi>(); }
        }
        public  ITable<TituloPagarParcela> TitulosPagarParcelas
        {
            get { return ObterTabela<TituloPagarParcela>(); }
        }
        public  ITable<TransferenciaMaterialAlmoxarifado> TransferenciasMateriaisAlmoxarifados
        {
            get { return ObterTabela<TransferenciaMaterialAlmoxarifado>(); }
        }
        public  ITable<TransferenciaMaterialAlmoxarifadoItens> TransferenciasMateriaisAlmoxarifadosItens
        {
            get { return ObterTabela<TransferenciaMaterialAlmoxarifadoItens>(); }
        }
        public  ITable<TransporteConhecimentoFreteCartaCorrecao> TransporteConhecimentoFreteCartaCorrecao
        {
            get { return ObterTabela<TransporteConhecimentoFreteCartaCorrecao>(); }
        }
        public  ITable<TransporteConhecimentoFreteCartaCorrecaoOs> TransporteConhecimentoFreteCartaCorrecaoOs
        {
            get { return ObterTabela<TransporteConhecimentoFreteCartaCorrecaoOs>(); }
        }
        public  ITable<TransporteConhecimentoFreteEventoMultimodal> TransporteConhecimentoFreteEventoMultimodal
        {
            get { return ObterTabela<TransporteConhecimentoFreteEventoMultimodal>(); }
        }
        public  ITable<TransporteConhecimentoFreteOs> TransporteConhecimentoFreteOs
        {
            get { return ObterTabela<TransporteConhecimentoFreteOs>(); }
        }
        public  ITable<TransportesManifestoCarga> TransporteManifestoCarga
        {
            get { return ObterTabela<TransportesManifestoCarga>(); }
        }
        public  ITable<UsuarioDepartamentosPermissao> UsuarioDepartamentosPermissoes
        {
            get { return ObterTabela<UsuarioDepartamentosPermissao>(); }
        }
        public  ITable<UsuarioEmail> UsuarioEmail
        {
            get { return ObterTabela<UsuarioEmail>(); }
        }
        public ITable<Usuario> Usuarios
        {
            get { return ObterTabela<Usuario>(); }
        }
        public  ITable<UsuarioGrupo> UsuariosGrupos
        {
            get { return ObterTabela<UsuarioGrupo>(); }
        }

        /// <summary>
        /// PagamentoNotaFiscais uses the alias to the Faturamento.NotaFiscal class, while
        /// PagamentoCartaoNotaFiscais next resolves through the namespace imports.
        /// </summary>
        public  ITable<PagamentoNotaFiscal> PagamentoNotaFiscais
        {
            get { return ObterTabela<PagamentoNotaFiscal>(); }
        }

        public  ITable<PagamentoCartaoNotaFiscal> PagamentoCartaoNotaFiscais
        {
            get { return ObterTabela<PagamentoCartaoNotaFiscal>(); }
        }
        
        /// <summary>
        /// PagamentoOutrasNotas returns NotaEmitidaFormaPagamento rows, and
        /// PagamentoCartaoOutrasNotas after it returns rows of its own-named type.
        /// </summary>
        public  ITable<NotaEmitidaFormaPagamento> PagamentoOutrasNotas
        {
            get { return ObterTabela<NotaEmitidaFormaPagamento>(); }
        }

        public  ITable<PagamentoCartaoOutrasNotas> PagamentoCartaoOutrasNotas
        {
            get { return ObterTabela<PagamentoCartaoOutrasNotas>(); }
        }
        /// <summary>
        /// Each of the four Dce* properties forwards to its own row type, in the same way as the
        /// tables above.
        /// </summary>
        public  ITable<Dce> Dce
        {
            get { return ObterTabela<Dce>(); }
        }
        public  ITable<DceItens> DceItens
        {
            get { return ObterTabela<DceItens>(); }
        }
        public  ITable<DceEntidadesAutorizadas> DceEntidadesAutorizadas
        {
            get { return ObterTabela<DceEntidadesAutorizadas>(); }
        }
        public  ITable<DceConfiguracoes> DceConfiguracoes
        {
            get { return ObterTabela<DceConfiguracoes>(); }
        }

        /// <summary>
        /// NotasReferenciadasGovernamental is the last property, and the type declares nothing
        /// after it.
        /// </summary>
        public  ITable<NotasReferenciadasGovernamental> NotasReferenciadasGovernamental
        {
            get { return ObterTabela<NotasReferenciadasGovernamental>(); }
        }
    }
}
