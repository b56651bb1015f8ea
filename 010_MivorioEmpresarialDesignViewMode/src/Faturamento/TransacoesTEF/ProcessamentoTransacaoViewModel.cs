/*
 * Shows progress while a card transaction runs; the POS screen also uses it as a plain wait box.
 * Setting Mensagem refreshes Imagem, which picks an icon from keywords in the message and, as a
 * side effect, sets HabilitacaoBotaoCancelar. Cancelling needs a Tef instance: without one the
 * cancel command does nothing, the enable flag stays false and the cancel button stays hidden.
 * There are two cancel paths: CancelCommand calls Tef.CancelarOperacao directly, while
 * CancelarOperacao raises EventoCancelarOpetacao for a subscriber and sets CancelouOperacao.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.TEF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class ProcessamentoTransacaoViewModel : Screen
    {
        public delegate void CancelarOpetacaoEvento();
        public event CancelarOpetacaoEvento EventoCancelarOpetacao;

        public bool CancelouOperacao
        {
            get { return _cancelouOperacao; }
            set
            {
                _cancelouOperacao = value;
                NotifyOfPropertyChange(() => CancelouOperacao);
            }
        }

        public bool AtualizarTransacao
        {
            get { return _atualizarTransacao; }
            set
            {
                _atualizarTransacao = value;
                NotifyOfPropertyChange(() => AtualizarTransacao);
            }
        }

        public string Mensagem
        {
            get { return _mensagem; }
            set
            {
                _mensagem = value;
                NotifyOfPropertyChange(() => Mensagem);
                // Imagem is derived from Mensagem, so it is notified too; when the binding reads
                // it, the cancel enable state is updated.
                NotifyOfPropertyChange(() => Imagem);
            }
        }
        public TransacaoTEFViewModel Transacao
        {
            get { return _transacao; }
            set
            {
                _transacao = value;
                NotifyOfPropertyChange(() => Transacao);
            }
        }
        public string Imagem
        {
            get
            {
                // Matching is case-insensitive and checked in order, so a message containing both
                // "insira" and "senha" gets the ATM icon. A null message falls through to the
                // loading icon with cancel disabled.
                if (_mensagem?.ToLower().Contains("insira") ?? false)
                {
                    // Goes through the property setter, so cancel is enabled only when a Tef
                    // instance exists.
                    HabilitacaoBotaoCancelar = true;
                    return "/Mivorio.Empresarial.Design;component/Icones/atm.png";
                }
                if (_mensagem?.ToLower().Contains("senha") ?? false)
                {
                    HabilitacaoBotaoCancelar = true;
                    return "/Mivorio.Empresarial.Design;component/Icones/senha.png";
                }
                if (_mensagem?.ToLower().Contains("retire") ?? false)
                {
                    // Once the card-removal step is reached, cancelling is turned off.
                    HabilitacaoBotaoCancelar = false;
                    return "/Mivorio.Empresarial.Design;component/Icones/retirarCartao.png";
                }

                HabilitacaoBotaoCancelar = false;
                return "/Mivorio.Empresarial.Design;component/Icones/carregar.png";
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command.
                if (_cancelCommand == null) { _cancelCommand = new RelayCommand(param => { CancelObject(); }); }

                return _cancelCommand;
            }
        }
        public Visibility VisibilidadeBotoesTransacao
        {
            get => _visibilidadeBotoesTransacao;
            set
            {
                _visibilidadeBotoesTransacao = value;
                NotifyOfPropertyChange(() => VisibilidadeBotoesTransacao);
                // VisibilidadeBotoesCancelar is computed from this value, so it is notified
                // together with it.
                NotifyOfPropertyChange(() => VisibilidadeBotoesCancelar);
                NotifyOfPropertyChange(() => HabilitaCamposTransacao);
            }
        }
        public bool HabilitaCamposTransacao
        {
            get => _habilitaCamposTransacao;
            set
            {
                _habilitaCamposTransacao = value;
                NotifyOfPropertyChange(() => VisibilidadeBotoesTransacao);
                NotifyOfPropertyChange(() => VisibilidadeBotoesCancelar);
                NotifyOfPropertyChange(() => HabilitaCamposTransacao);
            }
        }

        public bool HabilitacaoBotaoCancelar
        {
            get
            {
                return _habilitacaoBotaoCancelar;
            }
            set
            {
                // The value is combined with PermiteCancelmanto; with no Tef, setting true stores
                // false.
                _habilitacaoBotaoCancelar = value && PermiteCancelmanto();
                NotifyOfPropertyChange(() => HabilitacaoBotaoCancelar);
                NotifyOfPropertyChange(() => VisibilidadeBotaoCancelar);
            }
        }
        public Visibility VisibilidadeBotaoCancelar
        {
            get
            {
                // Recomputed on every read, which overrides whatever the setter stored. The button
                // is visible only with a Tef whose type is DLL; the && stops before _tef is used
                // when it is null.
                _visibilidadeBotaoCancelar = PermiteCancelmanto() && _tef.ObterTipoTef() == Entities.Faturamento.Enumeradores.TipoTef.DLL ? Visibility.Visible : Visibility.Hidden;
                return _visibilidadeBotaoCancelar;
            }
            set
            {
                _visibilidadeBotaoCancelar = value;
                NotifyOfPropertyChange(() => VisibilidadeBotaoCancelar);
                NotifyOfPropertyChange(() => HabilitacaoBotaoCancelar);
            }
        }

        public Visibility VisibilidadeBotoesCancelar
        {
            get
            {
                // Hidden only when both the cancel button and the transaction buttons are not
                // visible.
                if (VisibilidadeBotaoCancelar != Visibility.Visible && VisibilidadeBotoesTransacao != Visibility.Visible)
                    return Visibility.Hidden;

                return Visibility.Visible;
            }
        }

        private bool _cancelouOperacao;
        private bool _habilitacaoBotaoCancelar;
        private bool _habilitaCamposTransacao;
        private bool _atualizarTransacao;
        private bool _transacaoPOS;
        private string _mensagem;
        private TransacaoTEFViewModel _transacao;
        private readonly Tef _tef;

        private Visibility _visibilidadeBotaoCancelar = Visibility.Hidden;
        private Visibility _visibilidadeBotoesTransacao = Visibility.Hidden;
        private ICommand _cancelCommand;

        /// <summary>
        /// Both parameters are optional; the default of no Tef turns every cancel path off except
        /// the event.
        /// </summary>
        public ProcessamentoTransacaoViewModel(bool transacaoPOS = false, Tef tef = null)
        {
            _transacaoPOS = transacaoPOS;
            _tef = tef;
        }

        private void CancelObject()
        {
            if (PermiteCancelmanto())
            {
                // Writes the backing field directly, so no change notification is raised for
                // CancelouOperacao, unlike CancelarOperacao.
                _cancelouOperacao = true;
                _tef.CancelarOperacao();
            }
        }

        private bool PermiteCancelmanto()
        {
            return _tef != null;
        }

        public void CancelarOperacao()
        {
            // Raised without a null check, so a handler must be attached before this is called.
            EventoCancelarOpetacao.Invoke();
            CancelouOperacao = true;
        }

        public void AtualizarTela()
        {
            // Sets the field without raising a notification; the value is only seen by code that
            // reads AtualizarTransacao.
            _atualizarTransacao = true;
        }
    }
}
