using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Financeiro.FechamentoCaixa;
using Mivorio.Empresarial.Design.Views.Padrao;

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
        private void Usuario_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarUsuario(ContextoAcao.De(sender, e));

        private void Usuario_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarUsuarioCodigo(ContextoAcao.De(sender, e));

        private void ContaCorrente_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarContaCorrente(ContextoAcao.De(sender, e));

        private void ContaCorrente_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarContaCorrenteCodigo(ContextoAcao.De(sender, e));
    }
}
