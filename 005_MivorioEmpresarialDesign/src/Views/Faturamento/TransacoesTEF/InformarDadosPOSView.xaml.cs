using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF;
using Mivorio.Empresarial.Design.Views.Padrao;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class InformarDadosPOSView : UserControl
    {
        public InformarDadosPOSView()
        {
            InitializeComponent();
        }

        private InformarDadosPOSViewModel Tela => DataContext as InformarDadosPOSViewModel;

        // The brand box hands the screen a pick and the keys typed in it.
        private void Bandeira_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(ContextoAcao.De(sender, e));

        private void Bandeira_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarBandeiraCodigo(ContextoAcao.De(sender, e));

        // Enter in the code box confirms: the screen's ContinuarProcessameno reads the key.
        private void Nsu_KeyDown(object sender, KeyEventArgs e) => Tela?.ContinuarProcessameno(ContextoAcao.De(sender, e));
    }
}
