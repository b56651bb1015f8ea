using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Estoque.TabelaPreco
{
    public partial class TabelaPrecoView : UserControl
    {
        public TabelaPrecoView()
        {
            InitializeComponent();
        }
    }
}
