using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    /// <summary>
    /// Main screen, opened after the login. The program runs with explicit shutdown (so that closing
    /// the login does not end it), so closing this screen is what ends the program.
    /// </summary>
    public class PrincipalViewModel : Screen
    {
        public PrincipalViewModel()
        {
            DisplayName = "Gestão Empresarial";
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            if (close)
                Application.Current?.Shutdown();
        }
    }
}
