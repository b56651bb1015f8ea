/*
 * Builds the control from its XAML through InitializeComponent and adds no other logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.ConsultaDadosLgpd
{
    public partial class ConsultaDadosLgpdResultadoView : UserControl
    {
        public ConsultaDadosLgpdResultadoView()
        {
            InitializeComponent();
        }
    }
}
