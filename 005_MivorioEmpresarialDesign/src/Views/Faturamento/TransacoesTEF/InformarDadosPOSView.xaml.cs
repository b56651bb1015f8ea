using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class InformarDadosPOSView : UserControl
    {
        public InformarDadosPOSView()
        {
            InitializeComponent();
        }

        private InformarDadosPOSViewModel Tela => DataContext as InformarDadosPOSViewModel;

        private ActionExecutionContext Contexto(object sender, System.EventArgs e) => new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = DataContext };

        // The brand box hands the screen a pick and the keys typed in it.
        private void Bandeira_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(Contexto(sender, e));

        private void Bandeira_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarBandeiraCodigo(Contexto(sender, e));

        // Enter in the code box confirms: the screen's ContinuarProcessameno reads the key.
        private void Nsu_KeyDown(object sender, KeyEventArgs e) => Tela?.ContinuarProcessameno(Contexto(sender, e));
    }
}
