/*
 * Defines a WPF window class whose parameterless constructor performs no initialization.
 */
using System.Windows;

namespace Mivorio.Empresarial.Design.Views.ConsultaDadosLgpd
{
    public partial class TerceirosLgpdView : Window
    {
        public TerceirosLgpdView()
        {
        }
    }
}
