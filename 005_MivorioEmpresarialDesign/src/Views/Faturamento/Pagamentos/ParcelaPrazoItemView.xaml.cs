using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;

namespace Mivorio.Empresarial.Design.Views.Faturamento.Pagamentos
{
    public partial class ParcelaPrazoItemView : UserControl
    {
        public ParcelaPrazoItemView()
        {
            InitializeComponent();
        }

        private ParcelaPrazoItemViewModel Tela => DataContext as ParcelaPrazoItemViewModel;

        // The wallet box hands the screen a pick and the keys typed in it.
        private ActionExecutionContext Contexto(object sender, System.EventArgs e) => new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = DataContext };

        private void Carteira_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(Contexto(sender, e));

        private void Carteira_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarCarteiraCodigo(Contexto(sender, e));
    }
}
