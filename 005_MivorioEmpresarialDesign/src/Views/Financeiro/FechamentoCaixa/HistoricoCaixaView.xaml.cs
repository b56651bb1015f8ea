using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Financeiro.FechamentoCaixa
{
    public partial class HistoricoCaixaView : UserControl
    {
        public HistoricoCaixaView()
        {
            InitializeComponent();
        }
    }
}
