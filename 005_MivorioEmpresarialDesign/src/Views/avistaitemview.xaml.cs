/*
 * User control that blocks typed characters in its decimal text boxes when
 * ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal rejects the resulting text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.Tecnologia.Validacoes;

namespace Mivorio.Empresarial.Design.Views
{
    /// <summary>
    /// Interaction logic for AVistaItemView.xaml
    /// </summary>
    public partial class AVistaItemView : UserControl
    {
        public AVistaItemView()
        {
            InitializeComponent();
        }
        private void ValidaoValoresDecimal_keydown(object sender, TextCompositionEventArgs e)
        {
            TextBox interpretador = (sender as TextBox);
            // Input from a source that is not a TextBox passes through unchecked.
            if (interpretador == null)
                return;
            // The check assumes the typed text is appended at the end, ignoring caret position and
            // selection. A false result sets Handled, which cancels the insertion.
            e.Handled = !ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal(interpretador.Text + e.Text);
        }
    }
}
