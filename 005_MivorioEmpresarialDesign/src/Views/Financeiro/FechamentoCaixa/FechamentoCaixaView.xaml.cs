/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Financeiro.FechamentoCaixa
{
    public partial class FechamentoCaixaView : UserControl
    {
        public FechamentoCaixaView()
        {
            InitializeComponent();
        }
    }
}
