/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class TransacaoTEFView : UserControl
    {
        public TransacaoTEFView()
        {
            InitializeComponent();
        }
    }
}
