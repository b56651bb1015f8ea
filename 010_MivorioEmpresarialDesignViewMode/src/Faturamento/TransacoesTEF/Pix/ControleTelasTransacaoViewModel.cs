/*
 * Holds whichever screen object is currently shown and passes cancellation on to it through
 * dynamic dispatch. At runtime the screen must expose a bool FecharTela() and a CancelCommand.
 * Whether CancelCommand can run is decided by the screen's own CancelCommand. Running it calls
 * FecharTela(), records the cancellation when that returns true, and then executes the screen's
 * command.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix
{
    public class ControleTelasTransacaoViewModel : Screen
    {
        #region Atributos

        /// <summary>
        /// Any object can go here. Members are resolved only at call time, so type mismatches
        /// appear as runtime binder errors.
        /// </summary>
        private Object _telaAtual;
        /// <summary>
        /// Only Cancelar sets this, and only to true. Nothing in this class resets it.
        /// </summary>
        private Boolean _cancelouOperacao;
        private readonly ICommand _cancelCommand;

        #endregion

        #region Construtor

        public ControleTelasTransacaoViewModel()
        {
            _cancelCommand = new RelayCommand(param => Cancelar(), param => ExisteTelaAtual(param));
        }

        #endregion

        #region Propriedades

        public Object TelaAtual
        {
            get
            {
                return _telaAtual;
            }
            set
            {
                _telaAtual = value;
                NotifyOfPropertyChange(() => TelaAtual);
            }
        }

        public Boolean CancelouOperacao
        {
            get
            {
                return _cancelouOperacao;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
        }

        #endregion

        #region Métodos

        private void Cancelar()
        {
            // The screen's FecharTela answer alone decides whether the cancellation is recorded.
            // ExibirQrCodeViewModel answers true only for Pix. ProcessamentoTransacaoPixViewModel
            // closes itself and always answers true.
            if (((dynamic)TelaAtual).FecharTela())
            {
                _cancelouOperacao = true;
            }

            if (TelaAtual != null)
            {
                ((dynamic)TelaAtual).CancelCommand.Execute(null);
            }
        }
        private Boolean ExisteTelaAtual(Object param)
        {
            if (TelaAtual == null)
            {
                return false;
            }

            // If the screen has no CancelCommand, or CanExecute throws, the error is caught and
            // the button reports not executable.
            try
            {
                return ((dynamic)TelaAtual).CancelCommand.CanExecute(param);
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
