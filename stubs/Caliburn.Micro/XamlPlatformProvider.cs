// Stands in for Caliburn.Micro's WPF XamlPlatformProvider (not served): runs work on the WPF
// dispatcher and closes a screen's window when the screen asks to close (Screen.TryCloseAsync).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : IPlatformProvider
    {
        /// <summary>
        /// Always false in this stub; Caliburn.Micro reports whether the view is running in a
        /// designer.
        /// </summary>
        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        private static System.Windows.Threading.Dispatcher Despachante => Application.Current?.Dispatcher;

        public void BeginOnUIThread(Action action)
        {
            if (Despachante == null)
                action();
            else
                Despachante.BeginInvoke(action);
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            return Despachante == null || Despachante.CheckAccess() ? action() : Despachante.InvokeAsync(action).Task.Unwrap();
        }

        public void OnUIThread(Action action)
        {
            if (Despachante == null || Despachante.CheckAccess())
                action();
            else
                Despachante.Invoke(action);
        }

        public object GetFirstNonGeneratedView(object view) => view;

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (view is FrameworkElement elemento && !elemento.IsLoaded)
            {
                RoutedEventHandler aoCarregar = null;
                aoCarregar = (s, e) =>
                {
                    elemento.Loaded -= aoCarregar;
                    handler(elemento);
                };
                elemento.Loaded += aoCarregar;
            }
            else
                handler(view);
        }

        /// <summary>
        /// Runs the handler at once here, while Caliburn.Micro waits for the view's next
        /// LayoutUpdated event.
        /// </summary>
        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            handler(view);
        }

        /// <summary>
        /// dialogResult is ignored in this stub, unlike Caliburn.Micro, which sets it as the
        /// window's DialogResult.
        /// </summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            // A view that is not a window itself (a UserControl) closes the window that holds it.
            var janela = views.OfType<DependencyObject>()
                .Select(v => v as Window ?? Window.GetWindow(v))
                .FirstOrDefault(j => j != null);

            return ct =>
            {
                if (janela != null)
                    OnUIThread(janela.Close);
                return Task.FromResult(true);
            };
        }
    }
}
