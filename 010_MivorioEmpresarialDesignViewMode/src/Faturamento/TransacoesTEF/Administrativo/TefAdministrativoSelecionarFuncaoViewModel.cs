/*
 * Drives the administrative-function menu of a TEF client. The constructor reads
 * config_tef_dedicado.ini from the application folder, builds a Tef, and connects behind a modal
 * progress dialog. It then subscribes to the Tef callbacks and asks for the administrative
 * options. Those callbacks fill OpcoesMenuTef, ask yes/no questions, collect typed data, show
 * messages and print receipts, and choosing an option sends its index back to Tef. The _fecharTela
 * flag is shared: Tef sets it through an out argument, Imprimir and CanClose set it too, and the
 * screen closes when a selection finds it true.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.TEF;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Administrativo
{
    public class TefAdministrativoSelecionarFuncaoViewModel : Screen
    {
        private Tef _tef;
        private readonly ICommand _cancelCommand;
        private Task _processamento;
        private ProcessamentoTransacaoViewModel _processamentoTransacaoViewModel;
        private ObservableCollection<OpcaoMenuTef> _opcoesMenuTef;
        private string _titulo;
        private string _conteudoImprimir;
        private OpcaoMenuTef _opcaoSelecionadaMenuTef;
        private bool _processarMensagem;

        private bool _fecharTela = false;

        public ICommand CancelCommand => _cancelCommand;

        public ObservableCollection<OpcaoMenuTef> OpcoesMenuTef
        {
            get { return _opcoesMenuTef; }
            set
            {
                _opcoesMenuTef = value;
                NotifyOfPropertyChange(() => OpcoesMenuTef);
            }
        }

        public string Titulo
        {
            get { return _titulo; }
            set
            {
                _titulo = value;
                NotifyOfPropertyChange(() => Titulo);
            }
        }

        public OpcaoMenuTef OpcaoSelecionadaMenuTef
        {
            get { return _opcaoSelecionadaMenuTef; }
            set
            {
                _opcaoSelecionadaMenuTef = value;
                // Forwarding runs before the close check because it can set _fecharTela.
                InformarOpcaoTef();
                EncerrarTefAdministrativo();
                NotifyOfPropertyChange(() => OpcaoSelecionadaMenuTef);
            }
        }

        public TefAdministrativoSelecionarFuncaoViewModel(Tef tef)
        {
            // Must run first because it assigns _tef. When the configuration read is null, _tef
            // stays unassigned and the subscriptions below throw NullReferenceException.
            InicializarTef(new TefDedicadoConfiguracaoServico(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\config_tef_dedicado.ini").LerArquivo());
            OpcoesMenuTef = new ObservableCollection<OpcaoMenuTef>();
            // Handlers are attached before BuscarOpcoesTefAdministrativo so that callbacks raised
            // while fetching the options reach this screen.
            _tef.EventoSelecionarOpcao += SelecionarOpcao;
            _tef.EventoEntradaValores += EntraValores;
            _tef.EventoAtualizarTexto += LerMensagem;
            _tef.EventoImprimir += Imprimir;
            _tef.BuscarOpcoesTefAdministrativo();
            _cancelCommand = new RelayCommand(p => TryClose());
        }

        private void InformarOpcaoTef()
        {
            // A cleared selection sends a null index.
            _tef.InformarOpcaoTefAdminstrativo(OpcaoSelecionadaMenuTef?.IndiceOpcao, out _fecharTela);
            // The follow-up step runs at most once, and only when Tef did not ask to close and
            // LerMensagem has created the progress view for an image message. It repeats the call
            // with a null index on a worker task while the progress dialog blocks here, and closes
            // this screen when the task ends.
            if (_processamento == null && !_fecharTela && _processarMensagem)
            {
                _processamento = new Task(() => _tef.InformarOpcaoTefAdminstrativo(null, out _fecharTela, true));
                try
                {
                    _processamento.Start();

                    _processamento.ContinueWith(_ => TryClose());
                    var windowManagerTef = new WindowManager();
                    windowManagerTef.ShowDialog(_processamentoTransacaoViewModel);
                }
                finally
                {
                    // ShowDialog returns when the progress view closes, which can happen before
                    // the task ends, so the task is disposed only if it has already completed.
                    if (_processamento.IsCompleted)
                        _processamento.Dispose();
                }
            }
        }

        private void Imprimir(string conteudo)
        {
            var imprimir = new PrintDialog();
            var documento = new PrintDocument();
            _conteudoImprimir = conteudo;
            documento.PrintPage += imprimirConteudo;
            documento.DocumentName = "Print Document";
            documento.PrinterSettings.Copies = 2;
            imprimir.Document = documento;
            imprimir.AllowSelection = true;
            imprimir.AllowSomePages = true;
            // Invoke runs the dialog on the UI thread and waits for it, so this callback returns
            // only after the user prints or cancels.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
            {
                if (imprimir.ShowDialog() == DialogResult.OK)
                {
                    documento.Print();
                }
            }));

            // Set whether or not anything was printed, so the next selection closes the screen.
            _fecharTela = true;
        }

        private void imprimirConteudo(object sender, PrintPageEventArgs e)
        {
            // Draws the whole text at the top-left margin on a single page. HasMorePages is never
            // set, so longer text is not continued.
            e.Graphics.DrawString(_conteudoImprimir, new Font("Arial", 12, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel), Brushes.Black, new PointF(e.MarginBounds.Left, e.MarginBounds.Top));
        }

        private void EncerrarTefAdministrativo()
        {
            if (_fecharTela) TryClose();
        }

        private void LerMensagem(string texto, bool pix = false, bool exibirImagem = false)
        {
            if (exibirImagem)
            {
                _processarMensagem = true;
                // Created once and reused, so later image messages only update its text.
                _processamentoTransacaoViewModel ??= new ProcessamentoTransacaoViewModel(false, _tef);
                _processamentoTransacaoViewModel.Mensagem = texto;
            }
            else
            {
                var caixaMensagem = new CaixaMensagemViewModel(400, 750, texto, 14, "Confirmar", "", Visibility.Visible, Visibility.Hidden);
                // Queued without waiting, so the callback returns while the confirmation box is
                // still open.
                System.Windows.Application.Current.Dispatcher.InvokeAsync(delegate
                {
                    var window = new WindowManager();
                    window.ShowDialog(caixaMensagem);
                });
            }
        }

        private void InicializarTef(TefDedicadoConfiguracao configuracoes)
        {
            if (configuracoes != null)
            {

                var infosTef = new InformacoesServidor()
                {
                    Endereco = configuracoes.Servidor,
                    CodigoLoja = configuracoes.LojaTef,
                    CodigoTerminal = configuracoes.TerminalTef,
                    TipoTef = (TipoTef)Enum.Parse(typeof(TipoTef), ObterCodigoEnumTipoTef(configuracoes.TipoTef))
                };

                _tef = new Tef(infosTef);
                IniciarConexaoTef();
            }
        }

        private string ObterCodigoEnumTipoTef(string tipoTef)
        {
            // Returns the enum's numeric value as text for Enum.Parse, so "DTEF" gives "1". Any
            // unknown name falls back to "0", the same as "SITEF".
            return tipoTef switch
            {
                "SITEF" => 0.ToString(),
                "DTEF" => 1.ToString(),
                _ => 0.ToString()
            };
        }

        private void IniciarConexaoTef()
        {
            var task = new Task(() => _tef.IniciarConexao());

            try
            {
                var caixa = new ProcessamentoTransacaoViewModel(false, _tef);

                task.Start();
                // The continuation closes the progress dialog on the UI thread once the connection
                // attempt ends, which releases the ShowDialog call below.
                task.ContinueWith(x =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(delegate { caixa.TryClose(); });
                });

                caixa.Mensagem = "Conectando com Sitef";

                var windowManagerConexao = new WindowManager();
                windowManagerConexao.ShowDialog(caixa);

                // After the dialog closes, a failed connection rethrows its original exception to
                // the caller.
                if (task.IsFaulted)
                    task.GetAwaiter().GetResult();
            }
            finally
            {
                task.Dispose();
            }
        }

        private void SelecionarOpcao(string titulo, ref StringBuilder descricaoRetorno, bool exibirCaixaPergunta = false)
        {
            var retorno = descricaoRetorno.ToString();
            if (exibirCaixaPergunta)
            {
                CaixaMensagemViewModel caixaMensagem = new CaixaMensagemViewModel(400, 750, titulo, 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);

                WindowManager caixaManager = new WindowManager();
                caixaManager.ShowDialog(caixaMensagem);

                // OK becomes "0" and anything else "1", padded to 2000 characters in the shared
                // builder.
                var resposta = caixaMensagem.Resposta == CaixaMensagemResposta.OK ? "0" : "1";

                descricaoRetorno.Clear();
                descricaoRetorno.Append(resposta.PadRight(2000));
            }
            else
            {
                if (OpcoesMenuTef.Count > 0)
                    OpcoesMenuTef.Clear();

                // Split('-')[1] keeps the text between the first and second hyphen, so "ADM -
                // Menu" gives " Menu" with its leading space. The field is set without notifying
                // Titulo.
                _titulo = titulo.Contains(" - ") ? titulo.ToString().Split('-')[1] : titulo;
                // Needs at least one ';': "1:A;2:B;" yields options with indices "1" and "2", but
                // a lone "1:A" yields none.
                if (descricaoRetorno.ToString().Split(';').Length > 1)
                {
                    System.Windows.Application.Current.Dispatcher.InvokeAsync(delegate
                    {
                        // Parses the snapshot taken on entry, because this runs later on the UI
                        // thread, after the builder may have changed. An entry without ':' makes
                        // Split(':')[1] throw.
                        retorno.ToString().Split(';').Where(y => !string.IsNullOrEmpty(y)).ToList().ForEach(x => OpcoesMenuTef.Add(new OpcaoMenuTef() { IndiceOpcao = x.Split(':')[0], DescricaoOpcao = x.Split(':')[1] }));
                    });
                }
                NotifyOfPropertyChange(() => OpcoesMenuTef);
            }
        }

        private void EntraValores(string titulo, string listaOpcoes, ref int opcaoEscolhida, ref string dadosDigitados, bool informarDados, int tamanhoMaximo = 0, bool campoData = false)
        {
            Type tipoBind = null;

            // Only this exact title binds the input as a date.
            if (titulo.Equals("Data da transacao"))
                tipoBind = typeof(DateTime);

            InformarDadosDTefViewModel dados = new InformarDadosDTefViewModel(titulo, listaOpcoes, informarDados, tamanhoMaximo, tipoCampo: tipoBind);
            WindowManager caixaMensagem = new WindowManager();
            caixaMensagem.ShowDialog(dados);
            // The typed text goes back to Tef through the ref argument after the dialog closes.
            dadosDigitados = dados.DadoInformado;
        }

        public override void CanClose(Action<bool> callback)
        {
            // Every close attempt cancels the pending Tef operation, sets the close flag and
            // allows the close.
            _tef.CancelarOperacao();
            _fecharTela = true;
            callback(true);
        }

    }
}
