// Stands in for Caliburn.Micro's WPF ViewModelBinder and ActionExecutionContext (not served): the
// view gets the screen as DataContext and is attached to it (so TryClose finds its window); by
// Caliburn.Micro's naming convention a named button calls the screen's public method of that name
// and a named TextBox, TextBlock, Image, ItemsControl, Label or ContentControl shows the property of
// that name. A ContentControl without a template shows the view model in it through its own view
// (View.Model), and so does each item of an ItemsControl whose items are not values or text.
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

    /// <summary>
    /// The screen's public method that a named button calls: the one of the button's name that takes
    /// one ActionExecutionContext, or whose parameters all have defaults (the view gives none of them).
    /// </summary>
    public static class ConvencaoAcao
    {
        public static MethodInfo Metodo(Type tipo, string nome) => tipo.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == nome
            && (m.GetParameters().All(p => p.HasDefaultValue) || m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(ActionExecutionContext)));
    }

    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement elemento)
                elemento.DataContext = viewModel;

            (viewModel as IViewAware)?.AttachView(view, context);

            // Listed before binding, and not inside a nested view (a UserControl): a view shown by
            // View.Model is bound to its own view model.
            foreach (var nomeado in ElementosNomeados(view).ToList())
                AplicarConvencao(viewModel, nomeado);
        }

        private static System.Collections.Generic.IEnumerable<FrameworkElement> ElementosNomeados(DependencyObject raiz)
        {
            foreach (var filho in LogicalTreeHelper.GetChildren(raiz).OfType<DependencyObject>())
            {
                if (filho is FrameworkElement f && !string.IsNullOrEmpty(f.Name))
                    yield return f;
                if (filho is UserControl)
                    continue;
                foreach (var neto in ElementosNomeados(filho))
                    yield return neto;
            }
        }

        private static void AplicarConvencao(object viewModel, FrameworkElement elemento)
        {
            var tipo = viewModel.GetType();
            var metodo = ConvencaoAcao.Metodo(tipo, elemento.Name);

            if (elemento is ButtonBase botao && metodo != null)
            {
                botao.Click += (s, e) => metodo.Invoke(viewModel, metodo.GetParameters().Select(p => p.ParameterType == typeof(ActionExecutionContext)
                    ? new ActionExecutionContext { Source = botao, EventArgs = e, Target = viewModel, Method = metodo } : Type.Missing).ToArray());
                return;
            }

            var membro = tipo.GetProperty(elemento.Name);
            if (membro == null)
                return;

            var propriedade =
                elemento is TextBox ? TextBox.TextProperty :
                elemento is TextBlock ? TextBlock.TextProperty :
                elemento is Image ? Image.SourceProperty :
                elemento is ItemsControl ? ItemsControl.ItemsSourceProperty :
                elemento is Label ? ContentControl.ContentProperty :
                elemento is ContentControl conteudo && !(elemento is ButtonBase) ? (conteudo.ContentTemplate == null ? View.ModelProperty : ContentControl.ContentProperty) : null;

            if (propriedade != null && BindingOperations.GetBinding(elemento, propriedade) == null)
                elemento.SetBinding(propriedade, new Binding(elemento.Name) { Mode = elemento is TextBox ? BindingMode.TwoWay : BindingMode.OneWay });

            if (elemento is ItemsControl lista && !(lista is DataGrid) && lista.ItemTemplate == null && lista.ItemTemplateSelector == null
                && string.IsNullOrEmpty(lista.DisplayMemberPath) && !ItensSaoValores(membro.PropertyType))
                lista.ItemTemplate = ModeloItem;
        }

        /// <summary>
        /// Each item is shown in a ContentControl whose View.Model is the item.
        /// </summary>
        private static readonly DataTemplate ModeloItem = CriarModeloItem();

        private static DataTemplate CriarModeloItem()
        {
            var recipiente = new FrameworkElementFactory(typeof(ContentControl));
            recipiente.SetBinding(View.ModelProperty, new Binding());
            recipiente.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch);
            recipiente.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Stretch);
            recipiente.SetValue(Control.IsTabStopProperty, false);
            return new DataTemplate { VisualTree = recipiente };
        }

        private static bool ItensSaoValores(Type tipoColecao)
        {
            var tipoItem = tipoColecao.IsGenericType ? tipoColecao.GetGenericArguments()[0] : null;
            return tipoItem == null || tipoItem.IsValueType || tipoItem == typeof(string);
        }
    }
}
