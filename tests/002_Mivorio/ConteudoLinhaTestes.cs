using System;
using Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime;
using Xunit;

namespace Mivorio.Empresarial.Tests.GeradorArquivoTexto
{
    public class ConteudoLinhaTestes
    {
        [Fact]
        public void HeaderRemessaUniprimeSaiComCadaCampoNaSuaPosicao()
        {
            var header = new HeaderRemessaUniprime
            {
                CodigoEmpresa = 12345,
                NomeEmpresa = "MIVORIO LTDA",
                DataGravacaoArquivo = new DateTime(2024, 3, 5),
                NumeroSequencialRegistro = 1
            };

            var linha = header.Gerar();

            // Posições do layout de 400 colunas: início contado de 1, fim exclusivo.
            var esperado = "0" + "1" + "REMESSA" + "01" + "COBRANCA".PadRight(15) +
                "12345".PadLeft(20, '0') + "MIVORIO LTDA".PadRight(30) + "084" +
                "SISPRIME".PadRight(15) + "050324" + new string(' ', 8) + "MX" + "0000001" +
                new string(' ', 277) + "000001";
            Assert.Equal(400, esperado.Length);
            for (var i = 0; i < esperado.Length; i++)
                Assert.True(i < linha.Length && esperado[i] == linha[i], $"coluna {i + 1}: esperado '{esperado[i]}', gerado '{(i < linha.Length ? linha[i].ToString() : "fim da linha")}'");
            Assert.Equal(400, linha.Length);
        }
    }
}
