using System.Windows;
using System.Windows.Controls;
using Mivorio.Empresarial.Design.ViewModels.Login;

namespace Mivorio.Empresarial.Design.Views.Login
{
    public partial class LoginUsuarioView : UserControl
    {
        public LoginUsuarioView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the typed password is handed over here.
        /// </summary>
        private void Senha_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is LoginUsuarioViewModel modelo)
                modelo.Senha = ((PasswordBox)sender).Password;
        }
    }
}
