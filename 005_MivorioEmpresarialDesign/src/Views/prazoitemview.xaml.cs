/*
 * User control whose decimal text boxes refuse any typed character that
 * ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal rejects once it is added to the current
 * text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.Tecnologia.Validacoes;

namespace Mivorio.Empresarial.Design.Views
{
    /// <summary>
    /// Interaction logic for PrazoItemView.xaml
    /// </summary>
    public partial class PrazoItemView : UserControl
    {
        public PrazoItemView()
        {
            InitializeComponent();
        }

        private void ValidaoValoresDecimal_keydown(object sender, TextCompositionEventArgs e)
        {
            TextBox interpretador = (sender as TextBox);
            // A sender that is not a TextBox leaves the input unchecked and unblocked.
            if (interpretador == null)
                return;
            // The check uses the existing text with the new input appended at the end, whatever
            // the caret position or selection. Handled is set only when validation fails.
            e.Handled = !ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal(interpretador.Text + e.Text);
        }
    }
}
