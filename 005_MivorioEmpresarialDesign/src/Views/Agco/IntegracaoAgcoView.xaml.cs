/*
 * Code-behind of the IntegracaoAgcoView user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Agco
{
    public partial class IntegracaoAgcoView : UserControl
    {
        public IntegracaoAgcoView()
        {
            InitializeComponent();
        }
    }
}
