/*
 * Code-behind for a WPF window that loads its XAML under the pt-BR UI culture, rejects keystrokes
 * that would make an integer text box invalid, and turns Return into a move to the next focusable
 * control.
 */
using Mivorio.Empresarial.Design.Tecnologia.Validacoes;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Financeiro.Comissoes
{
    public partial class ComissoesView : Window
    {

        public ComissoesView()
        {
            // Set before InitializeComponent so that resources looked up while the XAML loads see
            // pt-BR; the change stays on this thread afterwards.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            this.InitializeComponent();
        }

        private void ValidaValoresInteiros_keydown(object sender, TextCompositionEventArgs e)
        {
            // Checks the text as it would read with the new input appended; marking the event
            // handled drops that input when the check fails.
            e.Handled = !ValidacoesDigitacao.ValidarDigitacaoCampoInteiro(((TextBox)sender).Text + e.Text);
        }

        void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var focusedElement = e.OriginalSource as UIElement;

            if (e.Key == Key.Return)
            {
                // Handling Return stops it from reaching the focused control, so the key only
                // advances focus.
                e.Handled = true;
                focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

    }
}
