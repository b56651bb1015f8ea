/*
 * Window that hands itself to Notificador.InjetarInstancia once its XAML is loaded, and makes the
 * Enter key move focus forward as Tab does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.Tecnologia;

namespace Mivorio.Empresarial.Design.Views
{
    /// <summary>
    /// Interaction logic for PagamentosView.xaml
    /// </summary>
    public partial class PagamentosView : Window
    {
        public PagamentosView()
        {
            InitializeComponent();
            Notificador.InjetarInstancia(this);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter is not marked handled, so it keeps routing. SendWait sends a Tab and waits for
            // it to be processed.
            if (e.Key == Key.Enter)
                System.Windows.Forms.SendKeys.SendWait("{TAB}");
        }

    }
}
