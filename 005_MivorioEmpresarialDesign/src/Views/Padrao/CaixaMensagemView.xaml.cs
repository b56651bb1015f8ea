/*
 * Builds the control from its XAML through InitializeComponent, with no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Padrao
{
    public partial class CaixaMensagemView : UserControl
    {
        public CaixaMensagemView()
        {
            InitializeComponent();
        }
    }
}
