using System.Windows;
using System.Globalization;
using System.Threading;
using System.Windows.Markup;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Login;
using Mivorio.Empresarial.Entities.Padroes.Enum;
using Mivorio.Empresarial.Design.Properties;
using Mivorio.Empresarial.Negocios;

namespace Mivorio.Empresarial.Design
{
    /// <summary>
    /// Classe responsavel por configurar o comportamento do aplicativo
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Construtor que inicializa os valores da classe
        /// </summary>
        public Bootstrapper() : base(true)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            // Without this override, WPF bindings format dates and numbers as en-US despite the
            // thread culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                      new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

            var mapping = new TypeMappingConfiguration
            {
                DefaultSubNamespaceForViewModels = "Mivorio.Empresarial.Design.ViewModels",
                DefaultSubNamespaceForViews = "Mivorio.Empresarial.Design.Views"
            };

            ViewLocator.ConfigureTypeMappings(mapping);
            ViewModelLocator.ConfigureTypeMappings(mapping);
            // Default instances are registered before Initialize, since startup opens screens that
            // may depend on them.
            Negocios.IoC.IniciarInstanciasPadroes();

            Initialize();
        }

        /// <summary>
        /// Metodo usado no inicio do programa
        /// </summary>
        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            // Explicit shutdown stops the app from ending when the login dialog, its first window,
            // closes.
            Application.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            //faz chamada da tela de login
            var tela = new LoginViewModel(Sistema.Delta, ""); 
            // The modal login finishes before the main screen is created; this order relies on
            // ShowDialog blocking.
            new WindowManager().ShowDialog(tela);

            //display na tela principal
            DisplayRootViewFor<PrincipalViewModel>();
        }
    }
}
