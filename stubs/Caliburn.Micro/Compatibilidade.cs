// Bridges the Caliburn.Micro 3 members the code calls onto the served Caliburn.Micro.Core 5, whose
// screens only have the asynchronous forms: IActivate.Activate(), and Screen.TryClose() and
// Screen.CanClose(Action<bool>). The screens of Mivorio.Empresarial.Design.ViewModels call
// TryClose() on themselves, so the Screen they derive from is this one, found in their own
// namespace before the "using Caliburn.Micro" one.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class ActivateCompatibilidade
    {
        public static void Activate(this IActivate ativavel)
        {
            ativavel.ActivateAsync(CancellationToken.None);
        }
    }
}

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class Screen : Caliburn.Micro.Screen
    {
        public virtual void TryClose(bool? dialogResult = null)
        {
            TryCloseAsync(dialogResult);
        }

        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            var resposta = new TaskCompletionSource<bool>();
            CanClose(resposta.SetResult);
            return resposta.Task;
        }
    }
}
