/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Mercos
{
    public partial class IntegracaoMercosMobileView : UserControl
    {
        public IntegracaoMercosMobileView()
        {
            InitializeComponent();
        }
    }
}
