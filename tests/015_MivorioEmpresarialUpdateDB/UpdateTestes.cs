using System;
using System.Linq;
using System.Reflection;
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

        /// <summary>
        /// A procedure or view without encryption, padded as UpdateDatabase pads a script before
        /// splitting it on GO, gets WITH ENCRYPTION before its AS, also when it follows a GO.
        /// </summary>
        [Fact]
        public void ProcedureEViewSemCriptografiaGanhamWithEncryptionAntesDoAs()
        {
            Func<string, string> tratar = script =>
            {
                var item = script.Replace("\r\n", " \r\n ").Replace("\t", " ").Replace("\n", " \n ").Split(new[] { " GO " }, StringSplitOptions.RemoveEmptyEntries).First(x => x.Contains("CREATE"));
                return (string)typeof(Update).GetMethod("TratarComando", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new Update(), new object[] { item, item.Trim() });
            };

            Assert.Matches(@"^CREATE PROCEDURE SP_TESTE\s+WITH ENCRYPTION\s+AS\s+SELECT 1", tratar("CREATE PROCEDURE SP_TESTE\r\nAS\r\nSELECT 1\r\nGO\r\n"));
            Assert.Matches(@"^CREATE VIEW VW_TESTE\s+WITH ENCRYPTION\s+AS\s+SELECT 1", tratar("CREATE VIEW VW_TESTE\r\nAS\r\nSELECT 1\r\nGO\r\n"));
            Assert.Matches(@"CREATE VIEW VW_TESTE\s+WITH ENCRYPTION\s+AS\s+SELECT 1", tratar("PRINT 'VW_TESTE'\r\nGO\r\nCREATE VIEW VW_TESTE\r\nAS\r\nSELECT 1\r\nGO\r\n"));
        }
    }
}
