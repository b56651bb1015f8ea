/*
 * Drives a screen that runs e-commerce integrations through one of two back ends. The constructor
 * that is called picks the back end: it builds either a MercosMobile instance or an
 * IntegracaoPluggtoServico and leaves the other field null. That null check then decides which
 * menu panel is visible and which branch Integrar takes. Integrar first clears the mobile error
 * log, then runs each step whose boolean flag is set, one at a time, each inside a modal
 * processing dialog while the screen is dimmed. After the steps it shows a success toast and
 * reloads LogsMercos for the company and branch given at construction.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto;
using Mivorio.Empresarial.Repositorio.Log;
using Mivorio.MercosMobile;
using System;
using System.Windows;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Mercos
{
    public class IntegracaoMercosMobileViewModel : Screen
    {
        #region RepositorioLog

        /// <summary>
        /// Shared by both constructors; Integrar uses it to clear error logs before the steps, and
        /// CarregarListaLogs uses it to fill LogsMercos afterwards.
        /// </summary>
        readonly LogEcommerceRepositorio _logEcommerceRepositorio;


        #endregion RepositorioLog

        #region Objetos Integração

        /// <summary>
        /// Set only by the Mercos constructor and null after the Pluggto one; that null is what
        /// selects the Pluggto panel and the Pluggto branch of Integrar.
        /// </summary>
        private readonly MercosMobile.MercosMobile _mercosMobile;
        /// <summary>
        /// Set only by the Pluggto constructor; Integrar consults it only when _mercosMobile is
        /// null.
        /// </summary>
        private readonly IntegracaoPluggtoServico _integracaoPluggTo;

        #endregion Objetos Integração

        #region Variaveis Constantes

        /// <summary>
        /// Company and branch codes, kept here solely to scope the log query in CarregarListaLogs.
        /// </summary>
        readonly int _codigoEmpresa;
        readonly int _codigoFilial;

        #endregion

         #region Propriedades

        /// <summary>
        /// Starts at 1, fully opaque; DefinirProcesso drops it to 0.4 only while a processing
        /// dialog is open.
        /// </summary>
        private decimal _opacidade = 1;
        private BindableCollection<LogEcommerce> _logsMercos = new BindableCollection<LogEcommerce>();

        /// <summary>
        /// CarregarListaLogs clears and refills this same instance rather than assigning a new one,
        /// so a reload does not go through this setter.
        /// </summary>
        public BindableCollection<LogEcommerce> LogsMercos
        {
            get { return _logsMercos; }
            set
            {
                _logsMercos = value;
                NotifyOfPropertyChange(() => LogsMercos);
            }
        }

        public decimal Opacidade
        {
            get { return _opacidade; }
            set { _opacidade = value; NotifyOfPropertyChange(() => Opacidade); }
        }

        #region Variaveis Booleanas

        /// <summary>
        /// Each flag selects one integration step in Integrar, which reads these backing fields
        /// directly; under Pluggto only _integraProduto and _integraPedido have any effect.
        /// </summary>
        private bool _integraProduto;
        private bool _integraEstoque;
        private bool _integraFinanceiro;
        private bool _exportarCliente;
        private bool _importarCliente;
        private bool _integraPedido;
        private bool _integraPromocao;
        private bool _integraNotaFiscal;


        public bool IntegraProduto
        {
            get { return _integraProduto; }
            set
            {
                _integraProduto = value;
                NotifyOfPropertyChange(() => IntegraProduto);
            }
        }
        public bool IntegraEstoque
        {
            get { return _integraEstoque; }
            set
            {
                _integraEstoque = value;
                NotifyOfPropertyChange(() => IntegraEstoque);
            }
        }
        public bool IntegraFinanceiro
        {
            get { return _integraFinanceiro; }
            set
            {
                _integraFinanceiro = value;
                NotifyOfPropertyChange(() => IntegraFinanceiro);
            }
        }
        public bool ExportarCliente
        {
            get { return _exportarCliente; }
            set
            {
                _exportarCliente = value;
                NotifyOfPropertyChange(() => ExportarCliente);
            }
        }
        public bool ImportarCliente
        {
            get { return _importarCliente; }
            set
            {
                _importarCliente = value;
                NotifyOfPropertyChange(() => ImportarCliente);
            }
        }
        public bool IntegraPedido
        {
            get { return _integraPedido; }
            set
            {
                _integraPedido = value;
                NotifyOfPropertyChange(() => IntegraPedido);
            }
        }
        public bool IntegraPromocao
        {
            get { return _integraPromocao; }
            set
            {
                _integraPromocao = value;
                NotifyOfPropertyChange(() => IntegraPromocao);
            }
        }
        public bool IntegraNotaFiscal
        {
            get { return _integraNotaFiscal; }
            set
            {
                _integraNotaFiscal = value;
                NotifyOfPropertyChange(() => IntegraNotaFiscal);
            }
        }

        #endregion Variaveis Booleanas

        #region Variaveis de Visibilidade
        private Visibility _visibilidadePainelMercos;
        private Visibility _visibilidadePainelPlugToo;

        /// <summary>
        /// After construction exactly one of the two panels is Visible, as set by
        /// VisibilidadePainelMenuIntegracao.
        /// </summary>
        public Visibility VisibilidadePainelMercos
        {
            get { return _visibilidadePainelMercos; }
            set
            {
                _visibilidadePainelMercos = value;
                NotifyOfPropertyChange(() => VisibilidadePainelMercos);
            }
        }

        public Visibility VisibilidadePainelPlugToo
        {
            get { return _visibilidadePainelPlugToo; }
            set
            {
                _visibilidadePainelPlugToo = value;
                NotifyOfPropertyChange(() => VisibilidadePainelPlugToo);
            }
        }

        #endregion Variaveis de Visibilidade

        #endregion

        #region Construtor

        #region Integracao Mercos

        /// <summary>
        /// Mercos setup: the tokens, date range, user, context and enviaBloqueio are handed
        /// straight to MercosMobile, and _integracaoPluggTo stays null.
        /// </summary>
        public IntegracaoMercosMobileViewModel(BancoContexto contexto, int codigoEmpresa, int codigoFilial, int codigoUsuario, DateTime dataInicialSistema,
                                               DateTime dataFinalSistema, string aplicacaoToken, string empresaToken, bool enviaBloqueio = false)
        {
            _mercosMobile = new MercosMobile.MercosMobile(codigoEmpresa, codigoFilial, dataInicialSistema, dataFinalSistema, codigoUsuario, aplicacaoToken, empresaToken, contexto, enviaBloqueio);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _logEcommerceRepositorio = new LogEcommerceRepositorio(RepositorioBaseEmpresarial.ObterInstancia);


            // Must run after _mercosMobile is assigned, because the panel choice tests that field
            // for null.
            VisibilidadePainelMenuIntegracao();
        }

        #endregion Integracao Mercos

        #region Integracao Pluggto

        /// <summary>
        /// Pluggto setup, told apart from the Mercos overload by its BancoContextoBase parameter
        /// and the absence of tokens; _mercosMobile stays null, so the Pluggto panel is shown.
        /// </summary>
        public IntegracaoMercosMobileViewModel(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial, int codigoUsuario, DateTime dataInicialSistema, DateTime dataFinalSistema)
        {
            _integracaoPluggTo = new IntegracaoPluggtoServico(contexto, codigoEmpresa, codigoFilial, dataInicialSistema, dataFinalSistema, codigoUsuario);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _logEcommerceRepositorio = new LogEcommerceRepositorio(RepositorioBaseEmpresarial.ObterInstancia);

            VisibilidadePainelMenuIntegracao();
        }

        #endregion Integracao Pluggto

        #endregion

        #region Metodos Privados
        /// <summary>
        /// Runs processo inside a ProcessamentoViewModel shown as a modal dialog with mensagem as
        /// its text. ShowDialog blocks until the dialog closes, so the steps in Integrar run
        /// strictly one after another.
        /// </summary>
        private void DefinirProcesso(Action processo, string mensagem = "")
        {
            var processamento = new ProcessamentoViewModel(mensagem ,"carregar.png");
            processamento.DefinirProcesso(processo);

            // Dims the screen behind the dialog; opacity goes back to 1 only once ShowDialog
            // returns.
            Opacidade = 0.4M;
            new WindowManager().ShowDialog( processamento, null, null);
            Opacidade = 1;
        }

        private void VisibilidadePainelMenuIntegracao()
        {
            // Backing fields are written directly and both notifications are raised afterwards, so
            // both values are already consistent when either notification fires.
            if (_mercosMobile != null)
            {
                _visibilidadePainelMercos = Visibility.Visible;
                _visibilidadePainelPlugToo = Visibility.Collapsed;
            }

            else
            {
                _visibilidadePainelPlugToo = Visibility.Visible;
                _visibilidadePainelMercos = Visibility.Collapsed;
            }

            NotifyOfPropertyChange(() => VisibilidadePainelMercos);
            NotifyOfPropertyChange(() => VisibilidadePainelPlugToo);
        }

        private void LimparTabelaLogErros()
        {
            // Integrar calls this before any integration step runs.
            _logEcommerceRepositorio.LimparLogsErroMobile();
        }

        #endregion

        #region MetodosPublicos

        public void Integrar()
        {
            LimparTabelaLogErros();

            #region Integracao Mercos
            // Mercos order is product, stock, financial, client export, client import, promotion,
            // invoice, and finally orders. Each set flag opens its own dialog, so three checked
            // flags show three dialogs in sequence.
            if (_mercosMobile != null)
            {
                if (_integraProduto)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.ProdutoExportacao), "Integrando Produto...");
                }

                if (_integraEstoque)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.EstoqueExportacao), "Integrando Estoque...");
                }

                if (_integraFinanceiro)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.FinanceiroExportacao), "Integrando Financeiro...");
                }

                if (_exportarCliente)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.ClienteExportacao), "Exportando Clientes...");
                }

                if (_importarCliente)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.ClienteImportacao), "Importando Clientes...");
                }

                if (_integraPromocao)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.Promocao), "Integrando Promoções...");
                }

                if (_integraNotaFiscal)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.NotaFiscal), "Integrando Notas Fiscais...");
                }

                if (_integraPedido)
                {
                    DefinirProcesso(() => _mercosMobile.ExecutarIntegracao(Mivorio.MercosMobile.Enumeradores.EnumTipoIntegracao.PedidoExportacao), "Integrando Pedidos...");
                }
            }
            #endregion Integracao Mercos

            #region Integracao PlugTo

            else if (_integracaoPluggTo != null)
            {
                // Pluggto maps the product flag to IntegracoesPluggTo and the order flag to
                // PedidoMercosCadastrado, with product running first.
                if (_integraProduto)
                {
                    DefinirProcesso(() => _integracaoPluggTo.ExecutarIntegracao(TipoServicoIntegracao.IntegracoesPluggTo), "Integrando Produto...");
                }

                if(_integraPedido)
                {
                    DefinirProcesso(() => _integracaoPluggTo.ExecutarIntegracao(TipoServicoIntegracao.PedidoMercosCadastrado), "Integrando Pedido...");
                }
            }

            #endregion Integracao Pluggto

            // Shown after the branch finishes whether or not any flag was set, so a run with every
            // flag cleared still reports success.
            Notificador.ObterInstancia.ShowSuccess("Integrado com Sucesso!");
            // Refreshes LogsMercos after the steps so the grid shows the log table as it now
            // stands.
            CarregarListaLogs();
        }

        public void FecharTela()
        {
            // Delegates to Caliburn's Screen close handling.
            base.TryClose();
        }

        public void CarregarListaLogs()
        {
            // Both date bounds come from DateTime.Now, read separately, and the query is scoped to
            // the company and branch codes stored at construction.
            var logs = _logEcommerceRepositorio.BuscarLogs(_codigoEmpresa, _codigoFilial, DateTime.Now, DateTime.Now);

            // Clear followed by AddRange updates the collection the view is already bound to
            // instead of replacing it.
            LogsMercos.Clear();
            LogsMercos.AddRange(logs);
        }

        #endregion
    }
}
