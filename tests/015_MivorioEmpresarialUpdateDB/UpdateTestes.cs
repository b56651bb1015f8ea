using Mivorio.Empresarial.UpdateDB.Services;
using Xunit;

namespace Mivorio.Empresarial.Tests.UpdateDB
{
    public class UpdateTestes
    {
        /// <summary>
        /// The dotted version the caller passes and the resource key "_" + version with underscores
        /// become the same number, each part in two digits, so that versions compare as integers.
        /// </summary>
        [Theory]
        [InlineData("26.8.0.0", "26080000")]
        [InlineData("_26_8_0_0", "26080000")]
        public void RetornarVersaoCorrigidaDaDoisDigitosACadaParteDaVersao(string versao, string esperado)
        {
            Assert.Equal(esperado, Update.RetornarVersaoCorrigida(versao));
        }
    }
}
