using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Pix
{
    public partial class SelecionarCarteiraDigitalView : UserControl
    {
        public SelecionarCarteiraDigitalView()
        {
            InitializeComponent();
        }

        private SelecionarCarteiraDigitalViewModel Tela => DataContext as SelecionarCarteiraDigitalViewModel;

        // The payment-method box hands the screen a pick and the keys typed in it.
        private ActionExecutionContext Contexto(object sender, System.EventArgs e) => new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = DataContext };

        private void FormaPagamento_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(Contexto(sender, e));

        private void FormaPagamento_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarFormaPagamentoCodigo(Contexto(sender, e));
    }
}
