/*
 * Builds the control from its XAML through InitializeComponent and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class InformarDadosDTefView : UserControl
    {
        public InformarDadosDTefView()
        {
            InitializeComponent();
        }
    }
}
