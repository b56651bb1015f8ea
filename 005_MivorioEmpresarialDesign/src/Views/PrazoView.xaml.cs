/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views
{
    public partial class PrazoView : UserControl
    {
        public PrazoView()
        {
            InitializeComponent();
        }
    }
}
