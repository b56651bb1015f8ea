/*
 * Drives the e-commerce integration screen. On construction it loads the branch's order settings,
 * the integration log for the default date range and a seven-day chart of order counts and totals.
 * The user ticks which integrations to run (orders, products, stock, prices) and calls Integrar,
 * which runs each selected one through a modal progress dialog and then reloads the log. Later
 * calls take the company and branch codes from the loaded settings, not from the constructor
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.IntegracaoEcommerce;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Log;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Ecommerce
{
    public class IntegracaoEcommerceViewModel : Screen
    {
        #region [ Declaracoes ]
        private readonly RelayCommand _atalhoFecharTela;
        private readonly LogEcommerceRepositorio _repositorioLog;
        private readonly int _codigoUsuario;
        /// <summary>
        /// Loaded once in the constructor; its CodigoEmpresa and CodigoFilial feed both the log
        /// search and the integration service.
        /// </summary>
        private readonly ConfiguracaoPedido _configuracaoFilial;
        private bool _integraPedido;
        private bool _integraEstoque;
        private bool _integraPreco;
        private bool _integraProduto;
        private readonly IRepositorioBase _repositorioBase;
        #endregion
        /// <summary>
        /// The settings must be loaded before CarregarListaLogs runs, because the log search reads
        /// the company and branch codes from them.
        /// </summary>
        public IntegracaoEcommerceViewModel(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            _repositorioBase = repositorioBase;
            _repositorioLog = new LogEcommerceRepositorio(repositorioBase);
            _configuracaoFilial = new FaturamentoRepositorio(repositorioBase).ObterConfiguracoesPedido(codigoEmpresa, codigoFilial);
            _codigoUsuario = codigoUsuario;
            CarregarListaLogs();
            GerarGraficoIntegracao();
            _atalhoFecharTela = new RelayCommand(param =>
            {
                FecharTela();
            });
        }
        #region [ObservableCollections]

        /// <summary>
        /// Both chart collections are built once by GerarGraficoIntegracao during construction and
        /// hold two series each, Total first and Cancelados last; their setters raise no change
        /// notification.
        /// </summary>
        public ObservableCollection<SerieGrafico<string, int>> DadosGraficoQuantidade { get; set; }
        public ObservableCollection<SerieGrafico<string, decimal>> DadosGraficoValorTotal { get; set; }
        #endregion

        #region [ Propriedades ]

        private decimal _opacidade = 1;
        private BindableCollection<LogEcommerce> _logsEcommerce = new BindableCollection<LogEcommerce>();
        /// <summary>
        /// Both dates start at construction time and are what CarregarListaLogs passes as the
        /// search range.
        /// </summary>
        private DateTime _dataInicial = DateTime.Now;
        private DateTime _dataFinal = DateTime.Now;

        public BindableCollection<LogEcommerce> LogsEcommerce
        {
            get { return _logsEcommerce; }
            set
            {
                _logsEcommerce = value;
                NotifyOfPropertyChange(() => LogsEcommerce);
            }
        }
        public DateTime DataInicial
        {
            get { return _dataInicial; }
            set
            {
                _dataInicial = value;
                NotifyOfPropertyChange(() => DataInicial);
            }
        }

        public DateTime DataFinal
        {
            get { return _dataFinal; }
            set
            {
                _dataFinal = value;
                NotifyOfPropertyChange(() => DataFinal);
            }
        }
        public decimal Opacidade
        {
            get { return _opacidade; }
            set
            {
                _opacidade = value;
                NotifyOfPropertyChange(()=> Opacidade);
            }
        }
        public bool IntegraPedido
        {
            get { return _integraPedido; }
            set
            {
                _integraPedido = value;
                NotifyOfPropertyChange(()=> IntegraPedido);
            }
        }
        public bool IntegraEstoque
        {
            get { return _integraEstoque; }
            set
            {
                _integraEstoque = value;
                NotifyOfPropertyChange(()=> IntegraEstoque);
            }
        }
        public bool IntegraPreco
        {
            get { return _integraPreco; }
            set
            {
                _integraPreco = value;
                NotifyOfPropertyChange(()=> IntegraPreco);
            }
        }
        public bool IntegraProduto
        {
            get { return _integraProduto; }
            set
            {
                _integraProduto = value;
                NotifyOfPropertyChange(()=> IntegraProduto);
            }
        }

        public ICommand AtalhoFecharTela
        {
            get { return _atalhoFecharTela; }
        }

        #endregion

        #region [ Metodos ]

        /// <summary>
        /// Builds the chart series from the repository's per-day order data after padding it so
        /// each of the last seven days, today included, has an entry.
        /// </summary>
        private void GerarGraficoIntegracao()
        {
            var dados = _repositorioLog.RetornarDadosFaturamentoPedidosEcommerce();
            Enumerable.Range(0, 7).ToList().ForEach(x =>
            {
                // Range yields 0 to 6, negated to day offsets 0 to -6; a day the repository did
                // not return is added with only its date set, e.g. if yesterday is missing, an
                // entry dated yesterday is appended.
                x *= -1;
                if (!dados.Any(y => y.Data.Date == DateTime.Now.Date.AddDays(x)))
                {
                    dados.Add(new DadosFaturamentoPedidos{Data = DateTime.Now.Date.AddDays(x)});
                }
            });

            // Sorting after padding puts the added days in date order, since they were appended at
            // the end.
            dados = dados.OrderBy(x => x.Data).ToList();
            DadosGraficoQuantidade = new ObservableCollection<SerieGrafico<string, int>>
            {
                new SerieGrafico<string, int> { Descricao = "Total", Valores = new ObservableCollection<ValorSerie<string, int>> ()},
                new SerieGrafico<string, int> { Descricao = "Cancelados", Valores = new ObservableCollection<ValorSerie<string, int>> ()},
            };
            DadosGraficoValorTotal = new ObservableCollection<SerieGrafico<string, decimal>>
            {
                new SerieGrafico<string, decimal> { Descricao = "Total", Valores = new ObservableCollection<ValorSerie<string, decimal>> ()},
                new SerieGrafico<string, decimal> { Descricao = "Cancelados", Valores = new ObservableCollection<ValorSerie<string, decimal>> ()},
            };

            // Each pass adds one point per day labelled dd/MM (5 March becomes 05/03); First() is
            // the Total series and Last() the Cancelados series, matching the order built above.
            dados.ForEach(x =>
            {
                DadosGraficoQuantidade.First().Valores.Add(new ValorSerie<string, int>(x.Data.ToString("dd/MM"), x.QuantidadePedido));
            });

            dados.ForEach(x =>
            {
                DadosGraficoQuantidade.Last().Valores.Add(new ValorSerie<string, int>(x.Data.ToString("dd/MM"), x.QuantidadePedidoCancelado));
            });

            dados.ForEach(x =>
            {
                DadosGraficoValorTotal.First().Valores.Add(new ValorSerie<string, decimal>(x.Data.ToString("dd/MM"), x.TotalPedido));
            });

            dados.ForEach(x =>
            {
                DadosGraficoValorTotal.Last().Valores.Add(new ValorSerie<string, decimal>(x.Data.ToString("dd/MM"), x.TotalPedidoCancelado));
            });
        }

        /// <summary>
        /// Dims this screen to 0.4 opacity while the progress dialog runs the action; ShowDialog
        /// blocks until the dialog closes, so opacity returns to 1 only afterwards.
        /// </summary>
        private void DefinirProcesso(Action processo, string mensagem = "")
        {
            var processamentoViewModel = new ProcessamentoViewModel(mensagem, "carregar.png");
            processamentoViewModel.DefinirProcesso(processo);
            Opacidade = 0.4m;
            new WindowManager().ShowDialog(processamentoViewModel);
            Opacidade = 1;
        }

        /// <summary>
        /// Runs the selected integrations one after another in a fixed order, orders, products,
        /// stock, prices, each in its own blocking dialog and all through the same service
        /// instance.
        /// </summary>
        public void Integrar()
        {
            ServicoIntegracao servico = new ServicoIntegracao(_repositorioBase, _configuracaoFilial.CodigoEmpresa, _configuracaoFilial.CodigoFilial, _codigoUsuario);
            if(_integraPedido)
                DefinirProcesso(() => { servico.IntegrarPedidos(); }, "Integrando Pedidos!");
            if(_integraProduto)
                DefinirProcesso(() => { servico.IntegrarProdutos(); }, "Integrando Produtos!");
            if (_integraEstoque)
                DefinirProcesso(() => { servico.IntegrarEstoque(); }, "Integrando Estoque!");
            if (_integraPreco)
                DefinirProcesso(() => { servico.IntegrarPrecos(); }, "Integrando Precos!");
            
            // The success notice and log reload happen whatever was selected, including when no
            // flag is set.
            Notificador.ObterInstancia.ShowSuccess("Integrado com Sucesso!");
            CarregarListaLogs();
        }

        public void FecharTela()
        {
            TryClose();
        }

        /// <summary>
        /// Clears and refills the existing collection instead of replacing it, so the bound grid
        /// keeps the same instance; the search uses the current DataInicial and DataFinal.
        /// </summary>
        public void CarregarListaLogs()
        {
            var logs = _repositorioLog.BuscarLogs(_configuracaoFilial.CodigoEmpresa,_configuracaoFilial.CodigoFilial,_dataInicial,_dataFinal);
            LogsEcommerce.Clear();
            LogsEcommerce.AddRange(logs);
        }
        #endregion
    }
}
