// Stands in for ToastNotifications (not served), a library that shows short messages ("toasts") in a
// corner of a WPF window: the notifier writes each toast to the trace (System.Diagnostics.Trace)
// instead of drawing it, since WPF windows are not shown here.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using ToastNotifications.Core;
using ToastNotifications.Lifetime;
using ToastNotifications.Position;

namespace ToastNotifications
{
    public class Notifier : IDisposable
    {
        /// <summary>
        /// The constructor's action fills this, but nothing reads it, so position, lifetime and
        /// dispatcher have no effect here. In ToastNotifications they place the toast and rule how
        /// long it stays.
        /// </summary>
        private readonly NotifierConfiguration _configuracao = new NotifierConfiguration();

        public Notifier(Action<NotifierConfiguration> configureAction)
        {
            configureAction(_configuracao);
        }

        internal void Notify(string tipo, string message)
        {
            Trace.WriteLine($"[{tipo}] {message}", "ToastNotifications");
        }

        public void Dispose()
        {
        }
    }
}

namespace ToastNotifications.Core
{
    public class NotifierConfiguration
    {
        public IPositionProvider PositionProvider { get; set; }

        public ILifetimeSupervisor LifetimeSupervisor { get; set; }

        public Dispatcher Dispatcher { get; set; }
    }
}

namespace ToastNotifications.Position
{
    public interface IPositionProvider
    {
    }

    public enum Corner
    {
        BottomRight
    }

    public class WindowPositionProvider : IPositionProvider
    {
        public WindowPositionProvider(Window parentWindow, Corner corner, double offsetX, double offsetY)
        {
        }
    }
}

namespace ToastNotifications.Lifetime
{
    public interface ILifetimeSupervisor
    {
    }

    public class TimeAndCountBasedLifetimeSupervisor : ILifetimeSupervisor
    {
        public TimeAndCountBasedLifetimeSupervisor(TimeSpan notificationLifetime, MaximumNotificationCount maximumNotificationCount)
        {
        }
    }

    public class MaximumNotificationCount
    {
        /// <summary>
        /// The count is dropped, so no limit is kept, while ToastNotifications caps how many toasts
        /// show at once.
        /// </summary>
        public static MaximumNotificationCount FromCount(int count) => new MaximumNotificationCount();
    }
}

namespace ToastNotifications.Messages
{
    public static class ErrorExtensions
    {
        public static void ShowError(this Notifier notifier, string message) => notifier.Notify("Error", message);
    }

    public static class SuccessExtensions
    {
        public static void ShowSuccess(this Notifier notifier, string message) => notifier.Notify("Success", message);
    }

    public static class WarningExtensions
    {
        public static void ShowWarning(this Notifier notifier, string message) => notifier.Notify("Warning", message);
    }

    public static class InformationExtensions
    {
        public static void ShowInformation(this Notifier notifier, string message) => notifier.Notify("Information", message);
    }
}
