using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Financeiro.FechamentoCaixa;

namespace Mivorio.Empresarial.Design.Views.Financeiro.FechamentoCaixa
{
    public partial class HistoricoCaixaView : UserControl
    {
        public HistoricoCaixaView()
        {
            InitializeComponent();
        }

        private HistoricoCaixaViewModel Tela => DataContext as HistoricoCaixaViewModel;

        // The operator and account boxes hand the screen's actions the box and its event: a pick
        // (Selecionar...) and the keys typed (Buscar...Codigo, a code on Enter or Tab).
        private ActionExecutionContext Contexto(object sender, System.EventArgs e) => new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = DataContext };

        private void Usuario_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarUsuario(Contexto(sender, e));

        private void Usuario_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarUsuarioCodigo(Contexto(sender, e));

        private void ContaCorrente_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarContaCorrente(Contexto(sender, e));

        private void ContaCorrente_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarContaCorrenteCodigo(Contexto(sender, e));
    }
}
