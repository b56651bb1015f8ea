/*
 * Code-behind for a WPF window that only loads its XAML-defined content and adds no behaviour of
 * its own.
 */
using System.Windows;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    /// <summary>
    /// Interaction logic for FuncoesAdminitrativasView.xaml
    /// </summary>
    public partial class FuncoesAdminitrativasView : Window
    {
        public FuncoesAdminitrativasView()
        {
            InitializeComponent();
        }
    }
}
