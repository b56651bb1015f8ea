/*
 * Sets up Caliburn.Micro so its views can be shown without a WPF startup: base(false) skips the
 * application hooks, so the constructor itself sets the pt-BR culture, the view and view-model
 * namespace mapping, and the default instances. InstanciarView then builds a bound view for a
 * given model, and relies on that constructor having run first.
 */
using System.Windows;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Threading;
using System.Windows.Markup;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Negocios;

namespace Mivorio.Empresarial.Design
{
    /// <summary>
    /// Classe responsavel por configurar o comportamento do aplicativo apartir da Classe UserControl
    /// </summary>
    public class InteropBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Construtor que inicializa os valores da classe
        /// </summary>
        public InteropBootstrapper() : base(false)
        {
            // Application.Current is null when no WPF Application exists.
            if(Application.Current != null)
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            // Makes WPF bindings format dates and numbers in pt-BR rather than WPF's en-US
            // default.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                      new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

            var mapping = new TypeMappingConfiguration
            {
                DefaultSubNamespaceForViewModels = "Mivorio.Empresarial.Design.ViewModels",
                DefaultSubNamespaceForViews = "Mivorio.Empresarial.Design.Views"
            };

            ViewLocator.ConfigureTypeMappings(mapping);
            ViewModelLocator.ConfigureTypeMappings(mapping);

            // The path comes from the working directory, not the host executable's folder, so the
            // load throws if the file isn't there.
            Assembly.LoadFrom(Directory.GetCurrentDirectory() + "\\" + "Mivorio.Empresarial.Design.exe");
            Negocios.IoC.IniciarInstanciasPadroes();
        }

        /// <summary>
        /// Metodo que inicializa o User Control
        /// </summary>
        public UIElement InstanciarView<TModel>(TModel instanciaObjeto)
        {
            var model = instanciaObjeto;
            var view = ViewLocator.LocateForModel(model, null, null);
            ViewModelBinder.Bind(model, view, null);
            // Only IActivate models get activated; others are bound only.
            if (model is IActivate)
                (model as IActivate).Activate();

            return view;
        }
    }
}
