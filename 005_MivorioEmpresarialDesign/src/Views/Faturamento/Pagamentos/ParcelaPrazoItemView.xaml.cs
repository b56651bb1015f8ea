using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.Pagamentos
{
    public partial class ParcelaPrazoItemView : UserControl
    {
        public ParcelaPrazoItemView()
        {
            InitializeComponent();
        }
    }
}
