/*
 * Code-behind of the IntegracaoApiSynView user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.Arquivos
{
    public partial class IntegracaoApiSynView : UserControl
    {
        public IntegracaoApiSynView()
        {
            InitializeComponent();
        }
    }
}
