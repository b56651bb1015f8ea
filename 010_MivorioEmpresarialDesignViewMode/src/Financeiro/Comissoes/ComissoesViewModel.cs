/*
 * Lists sales commissions for one company and branch, filtered by client, seller, date range and
 * date type, totals them, and prints a receipt report. Every filter setter writes into the shared
 * _filtros object. Setting a client or seller code also looks up the name and reruns Buscar, while
 * date and date-type changes only update _filtros until Buscar is next called. Buscar refills the
 * single _comissoes collection exposed by both Comissoes and ComissoesPesquisadas, and
 * ImprimirComprovante sends the same filters to the service before loading and filling the report.
 */
using Caliburn.Micro;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.Mvvm.POCO;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.FaturamentoAgrupado.NotaVenda;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Padrao.TelaPesquisaGenerica;
using Mivorio.Empresarial.Negocios.Relatorio;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Financeiro;
using ToastNotifications.Messages;
using BDTabelas = Mivorio.Empresarial.BD.Tabelas;
using Repositorio = Mivorio.Empresarial.Repositorio;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.IO;

namespace Mivorio.Empresarial.Design.ViewModels.Financeiro.Comissoes
{
    public class ComissoesViewModel : Screen
    {
        #region Atributos

        readonly BuscaFinanceiroServico _buscaFinanceiroServico;
        readonly EntidadeRepositorio _repositorioEntidade;

        private string _dataInicial;
        private string _dataFinal;

        private int _codigoFilial;
        private int _codigoEmpresa;

        private int _codigoCliente;
        private string _nomeCliente;

        private int _codigoVendedor;
        private string _nomeVendedor;

        readonly RelayCommand _atalhoFecharTela;

        /// <summary>
        /// Shared by Comissoes and ComissoesPesquisadas; Buscar clears and refills it in place, so
        /// bound views see new rows without a property notification.
        /// </summary>
        private BindableCollection<Comissao> _comissoes = new BindableCollection<Comissao>();
        private decimal _saldoTotal;
        private decimal _saldoComissoes;
        private int _tipoFiltroData;
        private BindableCollection<BDTabelas.Entidade> _cliente = new BindableCollection<BDTabelas.Entidade>();

        private BindableCollection<BDTabelas.Entidade> _vendedor = new BindableCollection<BDTabelas.Entidade>();

        /// <summary>
        /// One filter object is passed to both BuscarComissoes and
        /// InserirInformacaoRelatorioComissao; the screen setters keep it in step with the fields.
        /// </summary>
        private readonly DadosFiltrosFaturamentoAgrupado _filtros = new DadosFiltrosFaturamentoAgrupado();

        #endregion

        #region Construtor

        /// <summary>
        /// Company and branch reach _filtros only here; the CodigoEmpresa and CodigoFilial setters
        /// later change the fields but not the filter.
        /// </summary>
        public ComissoesViewModel(IRepositorioBase repositorioBase, BancoContexto bancoContexto, int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;

            _filtros.CodigoEmpresa = codigoEmpresa;
            _filtros.CodigoFilial = codigoFilial;

            Items = new ObservableCollection<string>();

            _repositorioEntidade = new EntidadeRepositorio();

            _buscaFinanceiroServico = new BuscaFinanceiroServico(bancoContexto);

            // Going through the setters, not the fields, fills _filtros.DataInicio and DataFim
            // too; the text comes from DateTime.ToString in the current culture.
            DataInicial = System.DateTime.Now.Date.ToString();
            DataFinal = System.DateTime.Now.Date.ToString();

            _atalhoFecharTela = new RelayCommand((param) => FecharTela());
            
            // Field and filter are set directly, so the TipoFiltroData setter and its notification
            // do not run here; both start at type 1.
            _tipoFiltroData = 1;
            _filtros.TipoData = "1";
        }

        #endregion

        #region Propriedades

        public ObservableCollection<string> Items { get; set; }

        public BindableCollection<Comissao> Comissoes
        {
            get { return _comissoes; }
            set
            {
                _comissoes = value;
                NotifyOfPropertyChange(() => Comissoes);
            }
        }

        public ICommand AtalhoFecharTela
        {
            get { return _atalhoFecharTela; }
        }

        public int CodigoFilial
        {
            get => _codigoFilial;
            set
            {
                _codigoFilial = value;
                NotifyOfPropertyChange(() => CodigoFilial);
            }
        }

        public int CodigoEmpresa
        {
            get => _codigoEmpresa;
            set
            {
                _codigoEmpresa = value;
                NotifyOfPropertyChange(() => CodigoEmpresa);
            }
        }

        /// <summary>
        /// Every set, including 0, updates _filtros, resolves the name and reruns Buscar, so each
        /// code change queries the database.
        /// </summary>
        public int CodigoCliente
        {
            get => _codigoCliente;
            set
            {
                _codigoCliente = value;
                NotifyOfPropertyChange(() => CodigoCliente);
                DadosCliente(value);
            }
        }

        public string NomeCliente
        {
            get => _nomeCliente;
            set
            {
                _nomeCliente = value;
                NotifyOfPropertyChange(() => NomeCliente);
            }
        }

        public int CodigoVendedor
        {
            get => _codigoVendedor;
            set
            {
                _codigoVendedor = value;
                NotifyOfPropertyChange(() => CodigoVendedor);
                DadosVendedor(value);
            }
        }

        public string NomeVendedor
        {
            get => _nomeVendedor;
            set
            {
                _nomeVendedor = value;
                NotifyOfPropertyChange(() => NomeVendedor);
            }
        }

        public string DataInicial
        {
            get => _dataInicial;
            set
            {
                _dataInicial = value;
                NotifyOfPropertyChange(() => DataInicial);
                DadosDataInicial(_dataInicial);
            }
        }

        public string DataFinal
        {
            get => _dataFinal;
            set
            {
                _dataFinal = value;
                NotifyOfPropertyChange(() => DataFinal);
                DadosDataFinal(_dataFinal);
            }
        }

        /// <summary>
        /// The filter keeps the type as text, so 2 is stored as "2".
        /// </summary>
        public int TipoFiltroData
        {
            get => _tipoFiltroData;
            set
            {
                _tipoFiltroData = value;
                NotifyOfPropertyChange(() => TipoFiltroData);
                DadosTipoData(_tipoFiltroData.ToString());
            }
        }

        public decimal SaldoTotal
        {
            get => _saldoTotal;
            set
            {
                _saldoTotal = value;
                NotifyOfPropertyChange(() => SaldoTotal);
            }
        }

        public decimal SaldoComissoes
        {
            get => _saldoComissoes;
            set
            {
                _saldoComissoes = value;
                NotifyOfPropertyChange(() => SaldoComissoes);
            }
        }

        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// Opens the generic search screen modally and blocks until it closes. The DuploClick flag
        /// decides whether the result comes from BuscarItemSelecionado or from
        /// BuscarItensSelecionados.
        /// </summary>
        private List<T> EfetuarPesquisa<T>(List<ColunaGenerica> dadosColunas, List<T> itens, string titulo, string modoSelecao = "Extended", string filtroPrincipal = "") where T : new()
        {
            TelaPesquisaViewModel telapesquisa = new TelaPesquisaViewModel(filtroPrincipal);
            telapesquisa.TituloJanela = titulo;
            telapesquisa.ModoSelecao = modoSelecao;
            telapesquisa.AdicionarRegistros(dadosColunas, itens);

            WindowManager janela = new WindowManager();
            janela.ShowDialog(telapesquisa, null, null);
            return telapesquisa.DuploClick ? telapesquisa.BuscarItemSelecionado<T>() : telapesquisa.BuscarItensSelecionados<T>();
        }

        private void DadosCliente(int codigo)
        {
            // Code 0 means no client filter and an empty name.
            if (codigo == 0)
            {
                NomeCliente = "";
                _filtros.CodigoCliente = 0;
            }
            else
            {
                _filtros.CodigoCliente = codigo;
            }

            ObterCliente(codigo);
            Buscar();
        }

        private void ObterCliente(int codigo = 0)
        {
            _cliente.Clear();
            if (codigo == 0)
            {
                NomeCliente = "";
                return;
            }

            // A null result means the code is unknown: the name is cleared and a warning shown,
            // but DadosCliente has already put the code in _filtros, so the following Buscar still
            // filters by it.
            var entidade = _repositorioEntidade.ObterEntidade(codigo);
            if (entidade == null)
            {
                NomeCliente = "";
                Notificador.ObterInstancia.ShowWarning("Cliente não encontrado!");
                return;
            }

            NomeCliente = entidade.Nome;

            NotifyOfPropertyChange(() => CodigoCliente);
        }

        private void DadosVendedor(int codigo)
        {
            if (codigo == 0)
            {
                _filtros.CodigoVendedor = 0;
                NomeVendedor = "";
            }
            else
            {
                _filtros.CodigoVendedor = codigo;
            }

            ObterVendedor(codigo);
            Buscar();
        }

        private void ObterVendedor(int codigo = 0)
        {
            _vendedor.Clear();
            if (codigo == 0)
            {
                NomeVendedor = "";
                return;
            }

            var entidade = _repositorioEntidade.ObterEntidade(codigo);
            if (entidade == null)
            {
                NomeVendedor = "";
                Notificador.ObterInstancia.ShowWarning("Vendedor não encontrado!");
                return;
            }

            NomeVendedor = entidade.Nome;

            NotifyOfPropertyChange(() => CodigoVendedor);

            // For a found seller the search runs here, and DadosVendedor runs it again after this
            // method returns.
            Buscar();
        }

        public void PesquisarCliente()
        {
            var colunas = new List<ColunaGenerica>()
            {
                new ColunaGenerica() { Cabecalho="", NomePropriedade = "Selecionar", LaguraColuna = 50 },
                new ColunaGenerica() { Cabecalho="Código", NomePropriedade = "Codigo", LaguraColuna = 120 },
                new ColunaGenerica() { Cabecalho="Nome", NomePropriedade = "Nome", LaguraColuna = 0 }}
                .ToList();

            var itensSelecionados = EfetuarPesquisa(colunas, _repositorioEntidade.ObterClientes(), "Pesquisa de Cliente", filtroPrincipal: "Codigo");
            // Only the first selected row is used; setting CodigoCliente here already triggers
            // lookup and search.
            CodigoCliente = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Codigo).FirstOrDefault() : 0;
            // Assigned after the setter's lookup, so the name from the search row replaces the
            // repository name; an empty selection gives code 0 and a null name through
            // FirstOrDefault.
            NomeCliente = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Nome).FirstOrDefault() : "";
            _filtros.CodigoCliente = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Codigo).FirstOrDefault() : 0;

        }

        public void PesquisarVendedor()
        {
            var colunas = new List<ColunaGenerica>()
            {
                new ColunaGenerica() { Cabecalho="", NomePropriedade = "Selecionar", LaguraColuna = 50 },
                new ColunaGenerica() { Cabecalho="Código", NomePropriedade = "Codigo", LaguraColuna = 120 },
                new ColunaGenerica() { Cabecalho="Nome", NomePropriedade = "Nome", LaguraColuna = 0 }}
                .ToList();

            var itensSelecionados = EfetuarPesquisa(colunas, _repositorioEntidade.ObterVendedores(), "Pesquisa de Vendedores", filtroPrincipal: "Codigo");
            // Same first-row rule as for clients; the setter runs the lookup and search
            // before the name is assigned below.
            CodigoVendedor = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Codigo).FirstOrDefault() : 0;
            NomeVendedor = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Nome).FirstOrDefault() : "";
            _filtros.CodigoVendedor = itensSelecionados != null ? itensSelecionados.Select((BDTabelas.Entidade x) => x.Codigo).FirstOrDefault() : 0;
        }

        private void DadosTipoData(string tipoData)
        {
            if (tipoData == "")
            {
                _filtros.TipoData = "";
                return;
            }

            _filtros.TipoData = tipoData;
        }

        private void DadosDataInicial(string dataInicial)
        {
            // Empty text clears the filter; any other text is passed on unparsed, in whatever
            // format it arrived.
            if (dataInicial == "")
            {
                _filtros.DataInicio = "";
                return;
            }

            _filtros.DataInicio = _dataInicial;
        }

        private void DadosDataFinal(string dataFinal)
        {
            if (dataFinal == "")
            {
                _filtros.DataFim = "";
                return;
            }

            // A midnight end time becomes the last second of that day, so a value ending 00:00:00
            // ends 23:59:59 and the final day's commissions are included; text without that exact
            // substring is kept as is.
            _filtros.DataFim = _dataFinal.Replace("00:00:00", "23:59:59");
        }

        /// <summary>
        /// Sums ValorRecebimento into SaldoTotal and ValorComissao into SaldoComissoes after
        /// refilling; an empty result gives 0 for both.
        /// </summary>
        public void Buscar()
        {
            _comissoes.Clear();

            _buscaFinanceiroServico.BuscarComissoes(_filtros).ForEach(x => _comissoes.Add(x));

            SaldoTotal = _comissoes.Sum(x => x.ValorRecebimento);
            SaldoComissoes = _comissoes.Sum(x => x.ValorComissao);
        }

        public BindableCollection<Comissao> ComissoesPesquisadas
        {
            get => _comissoes;
            set
            {
                _comissoes = value;
                NotifyOfPropertyChange(() => ComissoesPesquisadas);
            }
        }

        public void FecharTela()
        {
            TryClose();
        }

        public void ImprimirComprovante()
        {
            var relatorioServico = new RelatorioServico(ConexaoAtualSingleton.ObterInstancia);

            // The current filters are stored through the service first; the report then uses the
            // current connection's credentials set below.
            _buscaFinanceiroServico.InserirInformacaoRelatorioComissao(_filtros);

            var reportDocument = new ReportDocument();
            reportDocument.Load(BuscarRelatorio("rel_Comprovante_Comissao.lay"));

            // Both formulas get the filter dates as quoted dd/MM/yyyy literals built by
            // FormatarDataValidaRelatorio.
            reportDocument.DataDefinition.FormulaFields["Dt_Inicial"].Text = FormatarDataValidaRelatorio(_filtros.DataInicio);
            reportDocument.DataDefinition.FormulaFields["Dt_Final"].Text = FormatarDataValidaRelatorio(_filtros.DataFim);

            reportDocument.SetDatabaseLogon(ConexaoAtualSingleton.ObterInstancia.NomeUsuario, ConexaoAtualSingleton.ObterInstancia.SenhaBanco, ConexaoAtualSingleton.ObterInstancia.Servidor, ConexaoAtualSingleton.ObterInstancia.NomeBanco);

            relatorioServico.ImprimirRelatorio(reportDocument);

        }
        private string BuscarRelatorio(string Relatorio)
        {
            // Both paths are built from the working directory, not the executable's folder.
            string caminhoPersonalizado = System.Environment.CurrentDirectory + @"\rpt\Personalizado\" + Relatorio;
            string caminhoGrafico = System.Environment.CurrentDirectory + @"\rpt\Grafico\" + Relatorio;

            // rpt\Personalizado is checked before rpt\Grafico, so a custom layout with the same
            // file name takes precedence; an empty string comes back when neither file exists.
            if (File.Exists(caminhoPersonalizado))
            {
                return caminhoPersonalizado;
            }

            if (File.Exists(caminhoGrafico))
            {
                return caminhoGrafico;
            }

            return string.Empty;
        }

        private string FormatarDataValidaRelatorio(string data)
        {
            // The input must match dd/MM/yyyy HH:mm:ss exactly or ParseExact throws
            // FormatException; the constructor's default text fits only when the current culture
            // formats dates that way. The time is dropped and the result wrapped in single quotes.
            return $"'{DateTime.ParseExact(data, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture):dd/MM/yyyy}'";
        }
        #endregion Metodos
    }
}
