using System;
using System.Data;
using System.IO;
using System.Linq;
using Mivorio.Empresarial.Servico.Cidasc;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.Cidasc
{
    /// <summary>
    /// The local record of agrochemical movements sent to CIDASC, on the PostgreSQL stand-in, in a
    /// domain whose "Empresarial" connection string is this database.
    /// </summary>
    public class CidascMovimentacaoAgrotoxicoTestes
    {
        public class Executor : MarshalByRefObject
        {
            public void DeletarSaidaDaTransferencia() => new CidascMovimentacaoAgrotoxico().DeletarReceituarioTransmitido(1, 2, 10, 1, "TR", "S");
        }

        [Fact]
        public void CancelarASaidaDeUmaTransferenciaGuardaAEntradaDeMesmoLancamentoEItem()
        {
            BancoTeste.Executar(
                "DROP TABLE IF EXISTS TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS",
                "CREATE TABLE TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS (CD_LANCAMENTO int, CD_ITEM int, DS_TIPO_OPERACAO text, DS_FLUXO text, CD_EMPRESA int, CD_FILIAL int)",
                "INSERT INTO TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS VALUES (10, 1, 'TR', 'E', 1, 2), (10, 1, 'TR', 'S', 1, 2)");
            var dominio = BancoTeste.DominioEmpresarial("Cidasc", out var arquivo);
            try
            {
                ((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).DeletarSaidaDaTransferencia();
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
            }

            // The entry of transfer 10, item 1 was not cancelled and stays recorded as sent.
            Assert.Equal(new object[] { "E" }, BancoTeste.ConsultarTSql("SELECT DS_FLUXO FROM TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS").Rows.Cast<DataRow>().Select(r => r[0]));
        }
    }
}
