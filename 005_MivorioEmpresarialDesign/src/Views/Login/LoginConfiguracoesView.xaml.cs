/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Login
{
    public partial class LoginConfiguracoesView : UserControl
    {
        public LoginConfiguracoesView()
        {
            InitializeComponent();
        }
    }
}
