/*
 * Backs the QR code screen with a message and a cancel button whose visibility and enabled state
 * are set from outside. The button itself stays hidden until VisibilidadeBotaoCancelar is set.
 * Cancel requests go straight to the shared Tef instance. Every close request also cancels the Tef
 * operation. FecharTela tells a hosting controller whether the Tef is of the Pix type.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.TEF;
using System;
using System.Windows;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix
{
    public class ExibirQrCodeViewModel : Screen
    {
        #region Atributos

        private String _mensagem;
        private readonly RelayCommand _comandoFecharTela;
        private readonly Tef _tef;
        private Boolean _habilitacaoBotaoCancelar;
        /// <summary>
        /// Starts hidden, so the cancel button does not appear until a caller sets this.
        /// </summary>
        private Visibility _visibilidadeBotaoCancelar = Visibility.Hidden;

        #endregion

        #region Construtor

        public ExibirQrCodeViewModel(Tef tef)
        {
            _comandoFecharTela = new RelayCommand(param => CancelObject());
            _tef = tef;
        }

        #endregion

        #region Propriedades

        public ICommand CancelCommand
        {
            get
            {
                return _comandoFecharTela;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Cancels through the Tef without closing this screen.
        /// </summary>
        private void CancelObject()
        {
            _tef.CancelarOperacao();
        }

        #endregion

        #region Propriedades

        public Boolean HabilitacaoBotaoCancelar
        {
            get
            {
                return _habilitacaoBotaoCancelar;
            }
            set
            {
                _habilitacaoBotaoCancelar = value;

                // Each of the two setters raises change notifications for both properties.
                // Bindings on either one refresh together, but the two stored values stay
                // independent.
                NotifyOfPropertyChange(() => HabilitacaoBotaoCancelar);
                NotifyOfPropertyChange(() => VisibilidadeBotaoCancelar);
            }
        }
        public Visibility VisibilidadeBotaoCancelar
        {
            get
            {
                return _visibilidadeBotaoCancelar;
            }
            set
            {
                _visibilidadeBotaoCancelar = value;

                NotifyOfPropertyChange(() => VisibilidadeBotaoCancelar);
                NotifyOfPropertyChange(() => HabilitacaoBotaoCancelar);
            }
        }
        #endregion

        public bool FecharTela()
        {
            // The answer depends on the Tef type, not on this screen's state. A non-Pix Tef yields
            // false, so the controller does not record a cancellation.
            return _tef.ObterTipoTef() == TipoTef.Pix;
        }

        public string Mensagem
        {
            get
            {
                return _mensagem;
            }
            set
            {
                _mensagem = value;

                NotifyOfPropertyChange(() => Mensagem);
            }
        }

        /// <summary>
        /// Every close request cancels the Tef operation and then approves the close through
        /// callback(true), so closing is never refused.
        /// </summary>
        public override void CanClose(Action<bool> callback)
        {
            _tef.CancelarOperacao();
            callback(true);
        }
    }
}
