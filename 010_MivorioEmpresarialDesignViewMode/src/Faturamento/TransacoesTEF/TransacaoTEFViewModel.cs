/*
 * Presents one card payment of a launch (TEF, manual POS or digital wallet) as a Caliburn.Micro
 * screen and lets the user cancel it, print its receipt or refresh its Stone webhook data. The
 * display properties (colours, icons and button visibility) are all computed from `_status`.
 * `AtualizarInformacoes` re-raises their change notifications whenever that status changes.
 * Cancelling takes two steps: `IniciarTransacao` confirms with the user and raises `Cancelar`,
 * while `CancelarTransacao` persists the cancellation and can print the receipt. Printing asks the
 * `Reimprimir` handler whether this is a reprint before deciding to print the receipt report.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Integracoes.Stone.Empresarial;
using Mivorio.Empresarial.Negocios.Relatorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class TransacaoTEFViewModel : Screen
    {
        /// <summary>
        /// Starts as Cancelado or Processado in the constructor, and `CancelarTransacao` later
        /// moves it to Cancelado. Every status-dependent property compares it only against
        /// Processado.
        /// </summary>
        StatusTransacaoTef _status;
        private readonly PagamentoLancamento _pagamentoLancamento;
        private readonly FormaPagamento _formaPagamento;
        private readonly IRepositorioBase _repositorio;
        private readonly int _codigoUsuario;
        private bool _modoEdicao;
        private Visibility _visibilidadeImpressora;
        private Visibility _visibilidadeWebHook;
        /// <summary>
        /// Progress dialog shown modally by `PesquisarWebHook` and closed from the background
        /// task's continuation.
        /// </summary>
        private ProcessamentoTransacaoViewModel caixa;
        private IntegracaoStoneWebHookServico _integracaoStoneWebHookServico;
        private int _codigoEmpresa;
        private int _codigoFilial;
        private TipoTef _tipoTef;

        public delegate void CancelarEvento(DadosTransacao dados, TipoPagamentoCartao? tipoPagamentoCartao);

        /// <summary>
        /// The returned bool is used as the "is reprint" flag. Returning true stops
        /// `ImprimirRelatorios` from printing the receipt report.
        /// </summary>
        public delegate bool ImprimirEvento(DadosTransacao dados, TipoPagamentoCartao? tipoPagamentoCartao);

        public event CancelarEvento Cancelar;

        public event ImprimirEvento Reimprimir;

        private readonly string _descricaoParcelas;

        /// <summary>
        /// Red background for any status other than Processado, and green for a processed payment.
        /// </summary>
        public string CorFundo => _status != StatusTransacaoTef.Processado ? "#d70000" : "#87c384";

        public TransacaoTEFViewModel(PagamentoLancamento pagamento, IRepositorioBase repositorio, int codigoUsuario, Boolean modoEdicao, int codigoEmpresa, int codigoFilial,
            TipoTef tipoTef)
        {
            // Built with the shared `RepositorioBaseEmpresarial` instance, not with the
            // `repositorio` parameter passed in.
            _integracaoStoneWebHookServico = new IntegracaoStoneWebHookServico(codigoEmpresa, codigoFilial, RepositorioBaseEmpresarial.ObterInstancia);
            // A card payment that has a cancellation date is treated as cancelled. This is also
            // how a payment cancelled through `CancelarTransacao` shows up as cancelled when it is
            // loaded again.
            _status = pagamento.RetornarPagamentoCartao().DataCancelamento.HasValue ? StatusTransacaoTef.Cancelado : StatusTransacaoTef.Processado;
            _pagamentoLancamento = pagamento;
            _formaPagamento = pagamento.BuscarFormaPagamento();
            _repositorio = repositorio;
            _codigoUsuario = codigoUsuario;
            _descricaoParcelas = pagamento.RetornaDescricaoParcelas();
            // Depends only on `_pagamentoLancamento` and `_status`, both of which are assigned
            // above.
            AtualizarInformacoes();
            ModoEdicao = modoEdicao;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _tipoTef = tipoTef;
        }

        public bool ModoEdicao
        {
            get => _modoEdicao;
            set
            {
                _modoEdicao = value;
                NotifyOfPropertyChange(() => ModoEdicao);
            }
        }

        public PagamentoLancamento PagamentoLancamento => _pagamentoLancamento;

        public string DescricaoTipoTransacao
        {
            get
            {
                // The Manual check comes first, so a manual payment is labelled "POS" even if it
                // also has a digital wallet. Anything that is neither manual nor a digital wallet
                // falls through to "TEF".
                if (_pagamentoLancamento.RetornarPagamentoCartao().TipoPagamentoCartao == TipoPagamentoCartao.Manual)
                {
                    return "POS";
                }
                else if (_pagamentoLancamento.PagamentoPossuiCarteiraDigital(_pagamentoLancamento.RetornarPagamentoCartao().CodigoPagamento))
                {
                    return "PIX";
                }
                return "TEF";
            }
        }

        /// <summary>
        /// While the payment is processed, the icon is the cancel icon; any other status gets the
        /// other image.
        /// </summary>
        public string ImagemStatus => _status != StatusTransacaoTef.Processado
            ? "/Mivorio.Empresarial.Design;component/Icones/pf.png"
            : "/Mivorio.Empresarial.Design;component/Icones/Cancelar.png";

        public string ImagemImpressora => _status != StatusTransacaoTef.Processado
            ? "/Mivorio.Empresarial.Design;component/Icones/impressoraVermelha.png"
            : "/Mivorio.Empresarial.Design;component/Icones/Imprimir.png";

        public Visibility VisibilidadeImpressora
        {
            get => _visibilidadeImpressora;
            set
            {
                _visibilidadeImpressora = value;
                NotifyOfPropertyChange(() => VisibilidadeImpressora);
            }
        }

        public Visibility VisibilidadeWebHook
        {
            get => _visibilidadeWebHook;
            set
            {
                _visibilidadeWebHook = value;
                NotifyOfPropertyChange(() => VisibilidadeWebHook);
            }
        }

        public string CorFonte => "#888888";

        public IPagamento Pagamento => _pagamentoLancamento.RetornarPagamento();

        /// <summary>
        /// `Hidden` rather than `Collapsed`, so the buttons keep their layout space once the
        /// payment is cancelled.
        /// </summary>
        public Visibility VisibilidadeBotoes => _status != StatusTransacaoTef.Processado
                    ? Visibility.Hidden
                    : Visibility.Visible;

        public FormaPagamento FormaPagamento => _formaPagamento;

        public string DescricaoParcelas => _descricaoParcelas;

        /// <summary>
        /// Acts only while the status is Processado, so calling it again after a cancellation does
        /// nothing. Each value in `informacoesTrasacao` (Nsu, NsuHost, ReciboOperadora) replaces
        /// the stored one only when it is non-null. With a null argument, only the dates and user
        /// codes change.
        /// </summary>
        public void CancelarTransacao(InformacoesTransacao informacoesTrasacao = null)
        {
            if (_status == StatusTransacaoTef.Processado)
            {
                var pagamentoCartao = _pagamentoLancamento.RetornarPagamentoCartao();
                pagamentoCartao.DataCancelamento = DateTime.Now;
                pagamentoCartao.DataAtualizacao = DateTime.Now;
                pagamentoCartao.CodigoUsuario = _codigoUsuario;
                pagamentoCartao.CodigoUsuarioAtualizo = _codigoUsuario;
                pagamentoCartao.Nsu = informacoesTrasacao?.Nsu ?? pagamentoCartao.Nsu;
                pagamentoCartao.NsuHost = informacoesTrasacao?.NsuHost ?? pagamentoCartao.NsuHost;
                pagamentoCartao.ReciboOperadora = informacoesTrasacao?.ReciboOperadora ?? pagamentoCartao.ReciboOperadora;
                // Writes the card payment back through the financial repository before the
                // in-memory status is changed.
                new FinanceiroRepositorio(_repositorio).AtualizarEntidade(pagamentoCartao, "");
                _status = StatusTransacaoTef.Cancelado;
                // Re-raises the notifications so the row turns red and hides its action buttons.
                AtualizarInformacoes();

                // The receipt is printed only when the operator returned a receipt. Passing
                // `reimpressao: false` still limits printing to TEF payments.
                if (informacoesTrasacao?.ReciboOperadora != null)
                {
                    ImprimirRelatorios(reimpressao: false);
                }
            }
        }

        public void IniciarTransacao()
        {
            // Only the first action ("Sim") continues; "Não" or closing the dialog leaves the
            // payment untouched.
            var _mensagemWindow = new CaixaMensagemViewModel(400, 750, "Deseja realmente cancelar a transação?", 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);
            var _manager = new WindowManager();
            _manager.ShowDialog(_mensagemWindow, null, null);

            if (_mensagemWindow.Resposta == CaixaMensagemResposta.PrimeiraAcao)
            {
                // Only raises the event. The stored payment is changed by `CancelarTransacao`, not
                // here.
                Cancelar(RetornarDadosTrasacao(), _pagamentoLancamento.RetornarPagamentoCartao().TipoPagamentoCartao);
            }
        }

        /// <summary>
        /// Packs the launch and card data for the `Cancelar` and `Reimprimir` handlers. A null
        /// `NumeroParcelas` means a single upfront payment with `QuantidadeParcelas` 0. For
        /// example, `NumeroParcelas` 3 gives `PagamentoAVista` false and `QuantidadeParcelas` 3.
        /// `NomeUsuario` holds the user code as text, so code 15 becomes "15".
        /// </summary>
        private DadosTransacao RetornarDadosTrasacao()
        {
            var lancamento = _pagamentoLancamento.RetornarPagamento();
            var pagamento = _pagamentoLancamento.RetornarPagamentoCartao();

            return new DadosTransacao
            {
                CodigoLancamento = lancamento.Codigo,
                Data = lancamento.DataCadastro,
                NomeUsuario = $"{_codigoUsuario}",
                PagamentoAVista = pagamento.NumeroParcelas == null,
                QuantidadeParcelas = pagamento.NumeroParcelas ?? 0,
                TransacaoCredito = pagamento.TipoCartao == TipoCartao.Credito,
                Valor = lancamento.Valor,
                NsuHost = pagamento?.NsuHost,
                Nsu = pagamento.Nsu,
                TipoFinanciamentoTef = _pagamentoLancamento.BuscarFormaPagamento(lancamento.CodigoFormaPagamento).TipoFinanciamentoTEF
            };
        }

        /// <summary>
        /// Exceptions from the `Reimprimir` handler or from report printing are caught and shown as
        /// a warning toast, marshalled onto the UI thread.
        /// </summary>
        public void Imprimir()
        {
            try
            {
                var pagCartao = _pagamentoLancamento.RetornarPagamentoCartao();
                bool reimpressao = Reimprimir(RetornarDadosTrasacao(), pagCartao.TipoPagamentoCartao);
                ImprimirRelatorios(reimpressao: reimpressao);
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Notificador.ObterInstancia.ShowWarning($"Ocorreu um erro ao finalizar a transação:{Environment.NewLine}{ex.Message}");
                });
            }
        }

        /// <summary>
        /// Prints only for TEF payments that are not reprints; POS and digital wallet payments
        /// never print here. The layout path is resolved from the application's base directory, and
        /// the payment code is passed as the report parameter.
        /// </summary>
        internal void ImprimirRelatorios(bool reimpressao)
        {
            var pagCartao = _pagamentoLancamento.RetornarPagamentoCartao();
            if (pagCartao.TipoPagamentoCartao == TipoPagamentoCartao.Tef && reimpressao == false)
            {
                string caminhoRelatorio = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"rpt\Grafico\rel_Financeiro_Comprovante_Cartao_tef.lay";
                List<Tuple<String, Object>> parametros = new List<Tuple<string, object>>();
                parametros.Add(new Tuple<string, object>("codigoPagamento", pagCartao.CodigoPagamento.ToString()));

                var relatorioServico = new RelatorioServico(ConexaoAtualSingleton.ObterInstancia);

                relatorioServico.ImprimirRelatorio(caminhoRelatorio, parametros);

                // Non-InterPolo TEF prints a second copy, giving two receipts in total; InterPolo
                // prints one.
                if (_tipoTef != TipoTef.InterPolo)
                {
                    relatorioServico.ImprimirRelatorio(caminhoRelatorio, parametros);
                }
            }
        }

        /// <summary>
        /// Asks the Stone webhook service to update the entry for this launch's payment code,
        /// passing true as its flag.
        /// </summary>
        private void SalvarDadosWebHook()
        {
            _integracaoStoneWebHookServico.AtualizarWebHookStoneEmpresarial(_pagamentoLancamento.RetornarPagamento().Codigo, true);
        }

        /// <summary>
        /// Must run after any change to `_status`, because most of the notified properties are
        /// derived from it rather than stored.
        /// </summary>
        private void AtualizarInformacoes()
        {
            NotifyOfPropertyChange(() => CorFonte);
            NotifyOfPropertyChange(() => CorFundo);
            NotifyOfPropertyChange(() => ImagemImpressora);
            NotifyOfPropertyChange(() => ImagemStatus);
            NotifyOfPropertyChange(() => Pagamento);
            NotifyOfPropertyChange(() => FormaPagamento);
            NotifyOfPropertyChange(() => VisibilidadeBotoes);
            NotifyOfPropertyChange(() => DescricaoParcelas);
            // The two visibilities are opposites: TEF payments show the printer and hide the
            // webhook action, and every other card type does the reverse.
            VisibilidadeImpressora = _pagamentoLancamento.RetornarPagamentoCartao().TipoPagamentoCartao == TipoPagamentoCartao.Tef
                ? Visibility.Visible
                : Visibility.Hidden;
            VisibilidadeWebHook = _pagamentoLancamento.RetornarPagamentoCartao().TipoPagamentoCartao == TipoPagamentoCartao.Tef
                 ? Visibility.Hidden
                 : Visibility.Visible;
        }

        /// <summary>
        /// The webhook update runs on a background task while a modal progress dialog blocks the
        /// UI. The dialog closes when that task ends.
        /// </summary>
        public void PesquisarWebHook()
        {
            var _task = new Task(() =>
            {
                SalvarDadosWebHook();
            });
            _task.Start();

            // `ContinueWith` with no options runs whether the update succeeded or threw, so the
            // dialog is closed in both cases. It closes through the dispatcher because the
            // continuation runs off the UI thread.
            _task.ContinueWith(x =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    caixa.TryClose();
                });

            });

            caixa = new ProcessamentoTransacaoViewModel(false, null) { Mensagem = "Atualizando Informações" };

            var _manager = new WindowManager();
            // `ShowDialog` blocks until the continuation calls `TryClose`.
            _manager.ShowDialog(caixa, null, null);
        }
    }
}
