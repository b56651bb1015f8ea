/*
 * Builds this window from its XAML; it has no other code.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Login
{
    public partial class PrincipalView : Window
    {
        public PrincipalView()
        {
            InitializeComponent();
        }
    }
}
