using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class InformarDadosPOSView : UserControl
    {
        public InformarDadosPOSView()
        {
            InitializeComponent();
        }
    }
}
