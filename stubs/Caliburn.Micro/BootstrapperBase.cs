// Stands in for Caliburn.Micro's WPF BootstrapperBase (not served): Initialize() puts the WPF
// platform provider in place and, when the bootstrapper runs inside a WPF Application, hooks its
// Startup event to OnStartup; DisplayRootViewFor opens the root screen in a window.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool _usarAplicacao;
        private bool _iniciado;

        protected BootstrapperBase(bool useApplication = true)
        {
            _usarAplicacao = useApplication;
        }

        protected Application Application { get; set; }

        public void Initialize()
        {
            if (_iniciado)
                return;
            _iniciado = true;

            PlatformProvider.Current = new XamlPlatformProvider();

            if (_usarAplicacao)
            {
                Application = Application.Current;
                Application.Startup += OnStartup;
            }
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected void DisplayRootViewFor<TViewModel>(IDictionary<string, object> settings = null)
        {
            new WindowManager().ShowWindow(Activator.CreateInstance(typeof(TViewModel)), null, settings);
        }
    }
}
