/*
 * Builds the window from its XAML and then hands that window to Notificador.InjetarInstancia as
 * soon as it is constructed.
 */
using System.Windows;
using Mivorio.Empresarial.Design.Tecnologia;

namespace Mivorio.Empresarial.Design.Views.Login
{
    public partial class LoginView : Window
    {
        public LoginView()
        {
            InitializeComponent();
            Notificador.InjetarInstancia(this);
        }
    }
}
