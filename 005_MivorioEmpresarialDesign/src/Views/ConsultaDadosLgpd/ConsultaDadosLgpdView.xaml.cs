/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.ConsultaDadosLgpd
{
    public partial class ConsultaDadosLgpdView : UserControl
    {
        public ConsultaDadosLgpdView()
        {
            InitializeComponent();
        }
    }
}
