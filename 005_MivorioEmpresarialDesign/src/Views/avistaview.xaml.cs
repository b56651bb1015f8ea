/*
 * User control that filters typing in its decimal text boxes, letting a character through only if
 * ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal accepts the text it would produce.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.Tecnologia.Validacoes;

namespace Mivorio.Empresarial.Design.Views
{
    /// <summary>
    /// Interaction logic for AVistaView.xaml
    /// </summary>
    public partial class AVistaView : UserControl
    {
        public AVistaView()
        {
            InitializeComponent();
        }

        private void ValidaoValoresDecimal_keydown(object sender, TextCompositionEventArgs e)
        {
            TextBox interpretador = (sender as TextBox);
            if (interpretador == null)
                return;
            // The check sees current text plus the new input, as if the input were appended at the
            // end. A rejection marks the event handled, so the character never appears.
            e.Handled = !ValidacoesDigitacao.ValidarDigitacaoCampoValorDecimal(interpretador.Text + e.Text);
        }
    }
}
