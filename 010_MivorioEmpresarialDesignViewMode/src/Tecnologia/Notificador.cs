/*
 * Keeps one shared toast notifier for the program. It is built lazily over the main window on
 * first read, rebuilt over a given window by InjetarInstancia, and released by Dispose.
 */
using System;
using System.Windows;
using ToastNotifications;
using ToastNotifications.Lifetime;
using ToastNotifications.Position;

namespace Mivorio.Empresarial.Design.Tecnologia
{
    /// <summary>
    /// Guarda o notificador da janela aberta por ultimo; as telas mostram nele seus avisos.
    /// </summary>
    public static class Notificador
    {
        private static Notifier _instancia;

        public static Notifier ObterInstancia
        {
            // After Dispose the field is null again, so the next read builds a fresh notifier over
            // whatever window is then the main one.
            get { return _instancia ?? (_instancia = CriarNotificador(Application.Current?.MainWindow)); }
        }

        public static void InjetarInstancia(Window janela)
        {
            // The previous notifier is disposed before the field is replaced, so only one notifier
            // is held at a time.
            _instancia?.Dispose();
            _instancia = CriarNotificador(janela);
        }

        public static void Dispose()
        {
            _instancia?.Dispose();
            _instancia = null;
        }

        private static Notifier CriarNotificador(Window janela)
        {
            return new Notifier(configuracao =>
            {
                configuracao.PositionProvider = new WindowPositionProvider(janela, Corner.BottomRight, 10, 10);
                // Each toast closes after 3 seconds, and no more than 5 are kept on screen at
                // once.
                configuracao.LifetimeSupervisor = new TimeAndCountBasedLifetimeSupervisor(TimeSpan.FromSeconds(3), MaximumNotificationCount.FromCount(5));
                // With no window given, the application's dispatcher is used instead.
                configuracao.Dispatcher = janela?.Dispatcher ?? Application.Current?.Dispatcher;
            });
        }
    }
}
