using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF.Pix
{
    public partial class SelecionarCarteiraDigitalView : UserControl
    {
        public SelecionarCarteiraDigitalView()
        {
            InitializeComponent();
        }
    }
}
