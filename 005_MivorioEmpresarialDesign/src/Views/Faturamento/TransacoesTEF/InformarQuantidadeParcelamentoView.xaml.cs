/*
 * Passes key presses in the quantity box to Continuar on the
 * InformarQuantidadeParcelamentoViewModel found in DataContext, wrapped by ContextoAcao.De.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF;
using Mivorio.Empresarial.Design.Views.Padrao;

namespace Mivorio.Empresarial.Design.Views.Faturamento.TransacoesTEF
{
    public partial class InformarQuantidadeParcelamentoView : UserControl
    {
        public InformarQuantidadeParcelamentoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model is looked up on each key press rather than kept in a field, so a
        /// DataContext replaced later still receives the call. Any other DataContext type makes the
        /// call a no-op.
        /// </summary>
        private void QuantidadeParcela_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter confirms: the screen's Continuar reads the key from the event.
            (DataContext as InformarQuantidadeParcelamentoViewModel)?.Continuar(ContextoAcao.De(sender, e));
        }
    }
}
