/*
 * Builds the control from its XAML through InitializeComponent and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Padrao
{
    public partial class CaixaMensagemTresBotoesView : UserControl
    {
        public CaixaMensagemTresBotoesView()
        {
            InitializeComponent();
        }
    }
}
