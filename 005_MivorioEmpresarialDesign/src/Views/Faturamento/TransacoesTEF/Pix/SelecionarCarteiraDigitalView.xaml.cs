/*
 * Passes the payment method box events to the SelecionarCarteiraDigitalViewModel in DataContext. A
 * pick goes to SelecionarItem and key presses go to BuscarFormaPagamentoCodigo, both wrapped by
 * ContextoAcao.De.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix;
using Mivorio.Empresarial.Design.Views.Padrao;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Pix
{
    public partial class SelecionarCarteiraDigitalView : UserControl
    {
        public SelecionarCarteiraDigitalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is read again at every event, so it tracks DataContext changes. It is null for any
        /// other DataContext type, which turns both handlers into no-ops.
        /// </summary>
        private SelecionarCarteiraDigitalViewModel Tela => DataContext as SelecionarCarteiraDigitalViewModel;

        // The payment-method box hands the screen a pick and the keys typed in it.
        private void FormaPagamento_ItemSelecionadoAlterado(object sender, RoutedEventArgs e) => Tela?.SelecionarItem(ContextoAcao.De(sender, e));

        private void FormaPagamento_KeyDown(object sender, KeyEventArgs e) => Tela?.BuscarFormaPagamentoCodigo(ContextoAcao.De(sender, e));
    }
}
