using System.Windows.Controls;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels.Padrao;

namespace Mivorio.Empresarial.Design.Views.Padrao
{
    public partial class ProcessamentoView : UserControl
    {
        public ProcessamentoView()
        {
            InitializeComponent();
            // A process that ended before the window was shown closes it now.
            Loaded += (s, e) => (DataContext as ProcessamentoViewModel)?.CarregarVisual(
                new ActionExecutionContext { Source = this, EventArgs = e });
        }
    }
}
