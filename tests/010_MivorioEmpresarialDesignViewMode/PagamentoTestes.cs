using Caliburn.Micro;
using Mivorio.Empresarial.Design.ViewModels;
using Xunit;

namespace Mivorio.Empresarial.Tests.Design
{
    /// <summary>
    /// The cash and instalment tabs add a line from their button "AdicionarItem", whose method takes
    /// an optional payment.
    /// </summary>
    public class PagamentoTestes
    {
        [Fact]
        public void BotaoAdicionarItemChamaOMetodoDeParametroOpcional()
        {
            Assert.Equal(typeof(AVistaViewModel).GetMethod(nameof(AVistaViewModel.AdicionarItem)), ConvencaoAcao.Metodo(typeof(AVistaViewModel), "AdicionarItem"));
            Assert.Equal(typeof(PrazoViewModel).GetMethod(nameof(PrazoViewModel.AdicionarItem)), ConvencaoAcao.Metodo(typeof(PrazoViewModel), "AdicionarItem"));
        }
    }
}
