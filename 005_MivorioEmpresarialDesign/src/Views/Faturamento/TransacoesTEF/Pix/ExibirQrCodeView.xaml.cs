/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Pix
{
    public partial class ExibirQrCodeView : UserControl
    {
        public ExibirQrCodeView()
        {
            InitializeComponent();
        }
    }
}
