/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.Pagamentos
{
    public partial class ParcelasPrazoView : UserControl
    {
        public ParcelasPrazoView()
        {
            InitializeComponent();
        }
    }
}
