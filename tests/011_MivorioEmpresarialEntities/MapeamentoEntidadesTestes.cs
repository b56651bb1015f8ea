/*
 * Reads a freight document back through FaturamentoRepositorio from a table whose two withheld-tax
 * columns are numeric(15,2), and checks that the cents survive into the entity's decimals.
 */
using Mivorio.Empresarial.Entities.Cte;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;

namespace Mivorio.Empresarial.Tests.Entities
{
    /// <summary>
    /// Entities of part 011 read through RepositorioBase (Dapper) from tables whose columns have the
    /// real types (money as numeric).
    /// </summary>
    public class MapeamentoEntidadesTestes
    {
        [Fact]
        public void CTeLidoComoPagamentoMantemOsCentavosDoIrrfEDaCsllRetidos()
        {
            // The table is built from the mapped columns, then two columns are changed to numeric
            // so that the row holds 12.34 and 5.67 exactly.
            RepositoriosDapperTestes.CriarTabela<TransporteConhecimentoFrete>("TBL_TRANSPORTES_CONHECIMENTO_FRETE",
                "ALTER TABLE TBL_TRANSPORTES_CONHECIMENTO_FRETE ALTER COLUMN VL_IRRF_RETIDO TYPE numeric(15,2), ALTER COLUMN VL_CSLL_RETIDO TYPE numeric(15,2)",
                "INSERT INTO TBL_TRANSPORTES_CONHECIMENTO_FRETE (CD_CONHECIMENTO, VL_IRRF_RETIDO, VL_CSLL_RETIDO) VALUES (1, 12.34, 5.67)");

            var cte = new FaturamentoRepositorio(RepositoriosDapperTestes.NovoRepositorioBase()).ObterPagamento<TransporteConhecimentoFrete>(1);

            Assert.Equal(12.34m, cte.ValorIRRFRetido);
            Assert.Equal(5.67m, cte.ValorCSLLRetido);
        }
    }
}
