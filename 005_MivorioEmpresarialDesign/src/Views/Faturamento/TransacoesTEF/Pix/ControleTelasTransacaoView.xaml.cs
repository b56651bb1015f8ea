/*
 * Builds the control from its XAML through InitializeComponent; the code-behind adds no other
 * behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Pix
{
    public partial class ControleTelasTransacaoView : UserControl
    {
        public ControleTelasTransacaoView()
        {
            InitializeComponent();
        }
    }
}
