using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using Mivorio.Empresarial.Design.Tecnologia;

namespace Mivorio.Empresarial.Design
{
    /// <summary>
    /// Classe responsavel por rodar os User Controls dentro de uma Janela Windows Forms
    /// </summary>
    public static class IntegracaoWindowsForms
    {
        /// <summary>
        /// Metodo responsavel por carregar User Controls em uma Janela Windows Forms
        /// </summary>
        public static void ChamarTela<TViewModel>(InteropBootstrapper boot, TViewModel pagamento, String tituloTela = "Integração ecommerce")
        {
            // A forms host owns the process, so closing this window must not end the WPF
            // application; shutdown is left to explicit calls.
            if (Application.Current != null)
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            dynamic dynamicTela = boot.InstanciarView(pagamento);
            dynamicTela.DataContext = pagamento;

            // A view that is already a Window is shown as is; a UserControl needs a host window
            // first.
            if (dynamicTela is UserControl)
            {
                var windowNovaTela = new Window()
                {
                    Content = dynamicTela,
                    WindowState = WindowState.Maximized,
                    Title = tituloTela
                };
                // Enter becomes Tab so it moves focus to the next field, and Escape closes the
                // window.
                windowNovaTela.PreviewKeyDown += Window_PreviewKeyDown;

                dynamicTela = windowNovaTela;
                Notificador.InjetarInstancia(dynamicTela);
            }
                
            // Without this, keyboard input in a WPF window opened from a Windows Forms message
            // loop does not reach text fields correctly.
            ElementHost.EnableModelessKeyboardInterop(dynamicTela);
            // Blocks until the user closes the window; the following Close only runs afterwards.
            dynamicTela.ShowDialog();
            dynamicTela.Close();
        }

        /// <summary>
        /// Metodo responsavel por carregar User Controls em uma Janela Windows Forms, porém sem start da thread
        /// </summary>
        public static Window CriarTela<TViewModel>(InteropBootstrapper boot, TViewModel pagamento)
        {
            // Same rule as ChamarTela: closing the returned window must not shut the application
            // down.
            if (Application.Current != null)
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            dynamic dynamicTela = boot.InstanciarView(pagamento);

            // A UserControl needs a host window before it can be returned as a Window.
            if (dynamicTela is UserControl)
            {
                var windowNovaTela = new Window()
                {
                    Content = dynamicTela,
                    WindowState = WindowState.Maximized
                };
                windowNovaTela.PreviewKeyDown += Window_PreviewKeyDown;

                dynamicTela = windowNovaTela;
                Notificador.InjetarInstancia(dynamicTela);
            }

            // Keyboard interop is set before returning, so the caller can show the window
            // modelessly from Windows Forms.
            ElementHost.EnableModelessKeyboardInterop(dynamicTela);
            dynamicTela.DataContext = pagamento;

            return dynamicTela;
        }

        /// <summary>
        /// Evento responsavel pelo preview key down
        /// </summary>
        static void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // SendKeys is a Windows Forms call, so it relies on the forms host being present.
                System.Windows.Forms.SendKeys.Send("{TAB}");
            }
            if (e.Key == Key.Escape)
            {
                var janela = sender as Window;
                janela.Close();
            }
        }
    }
}
