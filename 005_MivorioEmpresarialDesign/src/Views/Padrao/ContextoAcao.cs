using System;
using System.Windows;
using Caliburn.Micro;

namespace Mivorio.Empresarial.Design.Views.Padrao
{
    /// <summary>
    /// What a view's code-behind hands a screen's action, as Caliburn.Micro's binder does: the control
    /// that raised the event, the event, and the screen (the control's DataContext).
    /// </summary>
    internal static class ContextoAcao
    {
        internal static ActionExecutionContext De(object sender, EventArgs e) =>
            new ActionExecutionContext { Source = (FrameworkElement)sender, EventArgs = e, Target = ((FrameworkElement)sender).DataContext };
    }
}
