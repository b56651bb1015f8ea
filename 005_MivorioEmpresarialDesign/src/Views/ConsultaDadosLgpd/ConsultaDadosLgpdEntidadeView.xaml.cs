/*
 * Code-behind of the ConsultaDadosLgpdEntidadeView user control; the constructor only loads its
 * XAML markup.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.ConsultaDadosLgpd
{
    public partial class ConsultaDadosLgpdEntidadeView : UserControl
    {
        public ConsultaDadosLgpdEntidadeView()
        {
            InitializeComponent();
        }
    }
}
