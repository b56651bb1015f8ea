using System.Windows;
using System.Windows.Controls;
using Mivorio.Empresarial.Design.ViewModels.Padrao;

namespace Mivorio.Empresarial.Design.Views.Padrao
{
    public partial class ValidacaoUsuarioView : UserControl
    {
        public ValidacaoUsuarioView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so the typed password is handed over here.
        /// </summary>
        private void Senha_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is ValidacaoUsuarioViewModel modelo)
                modelo.Senha = ((PasswordBox)sender).Password;
        }
    }
}
