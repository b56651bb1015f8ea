/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Estoque.RecalculoEstoque
{
    public partial class RecalculoEstoqueView : UserControl
    {
        public RecalculoEstoqueView()
        {
            InitializeComponent();
        }
    }
}
