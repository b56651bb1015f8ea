using System.Linq;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Dominio.Entidades;
using Xunit;

namespace Mivorio.Empresarial.Tests.Dominio.Entidades
{
    /// <summary>
    /// An invoice item read by the repository with the entity's own select (NOLOCK left out), from a
    /// table with the columns it names, all numeric.
    /// </summary>
    public class NotasFaturamentoItensTestes
    {
        [Fact]
        public void AliquotasEReducaoMantemAsCasasDecimais()
        {
            var sql = NotasFaturamentoItens.ObterSQL().Replace("WITH (NOLOCK)", "");
            var colunas = Regex.Matches(sql, @"(\w+) AS \w+").Cast<Match>().Select(m => m.Groups[1].Value + " numeric");
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_NOTAS_FATURAMENTO_ITENS",
                $"CREATE TABLE TBL_NOTAS_FATURAMENTO_ITENS ({string.Join(", ", colunas)})",
                "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO, AL_PIS, AL_COFINS, AL_IPI, PR_REDUCAO) VALUES (1, 1.65, 7.6, 6.5, 41.67)");

            using (var repositorio = new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL))
            {
                var item = repositorio.BuscarTodosPorQuery<NotasFaturamentoItens>(sql).Single();

                // The standard non-cumulative PIS/COFINS rates, an IPI rate and a reduction, not cut to whole numbers.
                Assert.Equal(1.65m, item.alPis);
                Assert.Equal(7.6m, item.alCofins);
                Assert.Equal(6.5m, item.alIpi);
                Assert.Equal(41.67m, item.prReducao);
            }
        }
    }
}
