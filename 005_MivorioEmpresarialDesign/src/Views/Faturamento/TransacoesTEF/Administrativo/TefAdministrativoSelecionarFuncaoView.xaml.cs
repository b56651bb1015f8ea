/*
 * Builds the control from its XAML through InitializeComponent; the code-behind adds no other
 * behavior.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Administrativo
{
    public partial class TefAdministrativoSelecionarFuncaoView : UserControl
    {
        public TefAdministrativoSelecionarFuncaoView()
        {
            InitializeComponent();
        }
    }
}
