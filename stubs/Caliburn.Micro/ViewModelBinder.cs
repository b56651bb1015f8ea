// Stands in for Caliburn.Micro's WPF ViewModelBinder and ActionExecutionContext (not served): the
// view gets the screen as DataContext and is attached to it (so TryClose finds its window); by
// Caliburn.Micro's naming convention a named button calls the screen's public method of that name
// and a named TextBox, TextBlock, Image, ItemsControl or ContentControl shows the property of that
// name.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public class ActionExecutionContext
    {
        public FrameworkElement Source { get; set; }

        public EventArgs EventArgs { get; set; }

        public object Target { get; set; }

        public MethodInfo Method { get; set; }
    }

    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement elemento)
                elemento.DataContext = viewModel;

            (viewModel as IViewAware)?.AttachView(view, context);

            foreach (var nomeado in ElementosNomeados(view))
                AplicarConvencao(viewModel, nomeado);
        }

        private static System.Collections.Generic.IEnumerable<FrameworkElement> ElementosNomeados(DependencyObject raiz)
        {
            foreach (var filho in LogicalTreeHelper.GetChildren(raiz).OfType<DependencyObject>())
            {
                if (filho is FrameworkElement f && !string.IsNullOrEmpty(f.Name))
                    yield return f;
                foreach (var neto in ElementosNomeados(filho))
                    yield return neto;
            }
        }

        private static void AplicarConvencao(object viewModel, FrameworkElement elemento)
        {
            var tipo = viewModel.GetType();
            var metodo = tipo.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == elemento.Name
                && (m.GetParameters().Length == 0 || m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(ActionExecutionContext)));

            if (elemento is ButtonBase botao && metodo != null)
            {
                botao.Click += (s, e) => metodo.Invoke(viewModel, metodo.GetParameters().Length == 0 ? new object[0]
                    : new object[] { new ActionExecutionContext { Source = botao, EventArgs = e, Target = viewModel, Method = metodo } });
                return;
            }

            if (tipo.GetProperty(elemento.Name) == null)
                return;

            var propriedade =
                elemento is TextBox ? TextBox.TextProperty :
                elemento is TextBlock ? TextBlock.TextProperty :
                elemento is Image ? Image.SourceProperty :
                elemento is ItemsControl ? ItemsControl.ItemsSourceProperty :
                elemento is ContentControl && !(elemento is ButtonBase) ? ContentControl.ContentProperty : null;

            if (propriedade != null && BindingOperations.GetBinding(elemento, propriedade) == null)
                elemento.SetBinding(propriedade, new Binding(elemento.Name) { Mode = elemento is TextBox ? BindingMode.TwoWay : BindingMode.OneWay });
        }
    }
}
