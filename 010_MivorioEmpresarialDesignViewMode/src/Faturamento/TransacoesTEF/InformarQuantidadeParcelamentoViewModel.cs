/*
 * Asks for an installment count, starting at 1. The shortcut command closes with TelaFechada true,
 * while Enter in Continuar closes without setting it, so callers tell a cancel from a confirmation
 * by that flag.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class InformarQuantidadeParcelamentoViewModel : Screen
    {
        public bool TelaFechada { get; set; } = false;
        private int _quantidadeParcela = 1;

        private readonly RelayCommand _atalhoFecharTela;

        public InformarQuantidadeParcelamentoViewModel()
        {
            _atalhoFecharTela = new RelayCommand(param =>
            {
                FecharTela();
            });
        }

        public ICommand AtalhoFecharTela => _atalhoFecharTela;

        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        public int QuantidadeParcela
        {
            get { return _quantidadeParcela; }
            set
            {
                _quantidadeParcela = value;
                NotifyOfPropertyChange(() => QuantidadeParcela);
            }
        }

        public void Continuar(ActionExecutionContext context)
        {
            // Zero passes this check; only a negative count keeps Enter from closing the screen.
            if (_quantidadeParcela >= 0 && ((KeyEventArgs)context.EventArgs).Key == Key.Return) { TryClose(); }
        }
    }
}
