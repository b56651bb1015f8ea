/*
 * Builds the control laid out in its XAML through InitializeComponent; it adds no behavior of its
 * own.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.ConsultaDadosLgpd
{
    public partial class ConsultaDadosLgpdHistoricoView : UserControl
    {
        public ConsultaDadosLgpdHistoricoView()
        {
            InitializeComponent();
        }
    }
}
