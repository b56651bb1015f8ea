// Stands in for Caliburn.Micro's WPF WindowManager (not served): finds the view of a screen,
// binds it, wraps it in a window when it is not one, activates the screen, asks it before the
// window closes (IGuardClose) and deactivates it once the window has closed.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public class WindowManager
    {
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CriarJanela(rootModel, true, context).ShowDialog();
        }

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CriarJanela(rootModel, false, context).Show();
        }

        protected virtual Window CriarJanela(object rootModel, bool dialogo, object context)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var janela = view as Window ?? new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };

            if (dialogo)
            {
                var dona = Application.Current?.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
                if (dona != null && dona != janela)
                {
                    janela.Owner = dona;
                    janela.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
            }

            ViewModelBinder.Bind(rootModel, janela, context);

            if (rootModel is IHaveDisplayName && string.IsNullOrEmpty(janela.Title))
                janela.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)));

            (rootModel as IActivate)?.ActivateAsync(CancellationToken.None);

            var verificado = false;
            janela.Closing += (s, e) =>
            {
                if (verificado || !(rootModel is IGuardClose guarda))
                    return;

                var tarefa = guarda.CanCloseAsync(CancellationToken.None);
                if (tarefa.IsCompleted)
                {
                    e.Cancel = !tarefa.Result;
                    return;
                }

                // The answer comes later (the screen asked the user): close again once it is yes.
                e.Cancel = true;
                tarefa.ContinueWith(t =>
                {
                    if (!t.Result)
                        return;
                    verificado = true;
                    janela.Dispatcher.BeginInvoke(new System.Action(janela.Close));
                });
            };
            janela.Closed += (s, e) => (rootModel as IDeactivate)?.DeactivateAsync(true, CancellationToken.None);

            return janela;
        }
    }
}
