/*
 * Passes the wallet box events to the ParcelaPrazoItemViewModel in DataContext. A changed pick
 * goes to SelecionarItem and a key press goes to BuscarCarteiraCodigo, each wrapped by
 * ContextoAcao.De. With any other DataContext type, both handlers do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.Design.Views.Padrao;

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
        private void Carteira_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(ContextoAcao.De(sender, e));

        private void Carteira_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarCarteiraCodigo(ContextoAcao.De(sender, e));
    }
}
