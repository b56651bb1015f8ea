/*
 * Code-behind of the TelaImpressaoBoletosQrCodeView user control, which adds no logic and only
 * loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Mivorio.Empresarial.Design.Views.ArquivosBancarios.Boletos.TelaImpressaoBoletos
{
    public partial class TelaImpressaoBoletosQrCodeView : UserControl
    {
        public TelaImpressaoBoletosQrCodeView()
        {
            InitializeComponent();
        }
    }
}
