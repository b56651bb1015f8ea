using Mivorio.Empresarial.Negocios.Exportacoes.Remessas.Uniprime;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class GeracaoRemessaTestes
    {
        /// <summary>
        /// Modulo 11 over wallet 09 and the slip number, weights 2 to 7 from the right: remainder 0
        /// gives "0", remainder 1 gives "P", any other gives 11 minus it.
        /// </summary>
        [Theory]
        [InlineData("0900000000007", "0")]
        [InlineData("0900000000002", "P")]
        [InlineData("0900000000003", "8")]
        public void Uniprime_DigitoDoNossoNumero(string numeroBase, string digito)
        {
            Assert.Equal(digito, GeracaoRemessaUniprimeServico.GerarDv(numeroBase));
        }
    }
}
