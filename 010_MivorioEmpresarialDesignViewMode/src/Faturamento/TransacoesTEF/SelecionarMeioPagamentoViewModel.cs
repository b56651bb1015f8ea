/*
 * Asks whether the payment is single or in installments. AVista starts true, each selection method
 * sets it and closes, and the close shortcut sets TelaFechada instead and leaves AVista true, so
 * callers check TelaFechada first.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class SelecionarMeioPagamentoViewModel : Screen
    {
        public bool TelaFechada { get; set; }
        public bool AVista { get; set; } = true;

        private readonly RelayCommand _atalhoFecharTela;

        public SelecionarMeioPagamentoViewModel()
        {
            _atalhoFecharTela = new RelayCommand(param => { FecharTela(); });
        }

        public ICommand ComandoFecharTela => _atalhoFecharTela;

        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        public void SelecionarAVista()
        {
            AVista = true;
            TryClose();
        }

        public void SelecionarParcelado()
        {
            AVista = false;
            TryClose();
        }
    }
}
