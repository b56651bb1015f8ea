/*
 * Builds the control from its XAML through InitializeComponent; the code-behind adds no other
 * behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class SelecaoCreditoDebitoView : UserControl
    {
        public SelecaoCreditoDebitoView()
        {
            InitializeComponent();
        }
    }
}
