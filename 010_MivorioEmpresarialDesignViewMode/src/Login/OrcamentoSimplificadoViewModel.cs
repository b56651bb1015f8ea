/*
 * Caliburn.Micro screen with no state or behaviour beyond what Screen itself provides.
 */
using Caliburn.Micro;
using System.Windows;
using Mivorio.Empresarial.Design.Tecnologia;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    public class OrcamentoSimplificadoViewModel : Screen
    {
        public OrcamentoSimplificadoViewModel()
        {
        }
    }
}
