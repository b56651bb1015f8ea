/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Ecommerce
{
    public partial class IntegracaoEcommerceView : UserControl
    {
        public IntegracaoEcommerceView()
        {
            InitializeComponent();
        }
    }
}
