// Stands in for Caliburn.Micro's WPF ViewLocator, ViewModelLocator, TypeMappingConfiguration and
// View.Model (not served): the view of "<ViewModels namespace>.X.NomeViewModel" is the type
// "<Views namespace>.X.NomeView", looked up among the loaded assemblies and created.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public class TypeMappingConfiguration
    {
        public string DefaultSubNamespaceForViewModels { get; set; } = "ViewModels";

        public string DefaultSubNamespaceForViews { get; set; } = "Views";
    }

    public static class ViewLocator
    {
        private static TypeMappingConfiguration _configuracao = new TypeMappingConfiguration();

        public static void ConfigureTypeMappings(TypeMappingConfiguration config)
        {
            _configuracao = config;
        }

        public static string ObterNomeView(Type tipoModelo)
        {
            var nome = tipoModelo.FullName;
            var origem = _configuracao.DefaultSubNamespaceForViewModels + ".";
            if (nome.StartsWith(origem))
                nome = _configuracao.DefaultSubNamespaceForViews + "." + nome.Substring(origem.Length);
            else
                nome = nome.Replace("." + _configuracao.DefaultSubNamespaceForViewModels + ".", "." + _configuracao.DefaultSubNamespaceForViews + ".");

            return nome.EndsWith("ViewModel") ? nome.Substring(0, nome.Length - "Model".Length) : nome;
        }

        /// <summary>
        /// displayLocation and context are ignored in this stub, whereas Caliburn.Micro uses a
        /// non-null context to look for a differently named view.
        /// </summary>
        public static UIElement LocateForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            var nomeView = ObterNomeView(modelType);
            var tipoView = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(nomeView, false, true))
                .FirstOrDefault(t => t != null);

            if (tipoView == null)
                return new TextBlock { Text = $"Cannot find view for {modelType}." };

            return (UIElement)Activator.CreateInstance(tipoView);
        }

        /// <summary>
        /// Unlike Caliburn.Micro, which first reuses the view an IViewAware model already holds for
        /// the context, this stub always creates a new view from the model's type.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            return LocateForModelType(model.GetType(), displayLocation, context);
        }
    }

    public static class ViewModelLocator
    {
        private static TypeMappingConfiguration _configuracao = new TypeMappingConfiguration();

        public static void ConfigureTypeMappings(TypeMappingConfiguration config)
        {
            _configuracao = config;
        }
    }

    /// <summary>
    /// cal:View.Model="{Binding Tela}" on a ContentControl shows the view of that screen in it.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, AoMudarModelo));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        private static void AoMudarModelo(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl recipiente))
                return;
            if (e.NewValue == null)
            {
                recipiente.Content = null;
                return;
            }

            var view = ViewLocator.LocateForModel(e.NewValue, recipiente, null);
            ViewModelBinder.Bind(e.NewValue, view, null);
            recipiente.Content = view;
        }
    }
}
