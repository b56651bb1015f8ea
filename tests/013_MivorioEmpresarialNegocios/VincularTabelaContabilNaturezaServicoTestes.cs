/*
 * Checks that saving links for branch 2 adds its own CmeContabilizacao row and leaves branch 1's
 * row for the same code untouched. The table is recreated holding one link (branch 1, code 5,
 * table 10). The service gets only its CmeContabilizacao repository, with null for every other
 * dependency. The rows are then read back ordered by branch.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Negocios.Contabilidade.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The accounting table linked to each operation type, per branch (PostgreSQL stand-in, table
    /// made from its mapping).
    /// </summary>
    [Collection(nameof(IoCTestes))]
    public class VincularTabelaContabilNaturezaServicoTestes
    {
        [Fact]
        public void GravarVinculoDeUmaFilialNaoMexeNoDeOutra()
        {
            // The default provider is set before any connection is opened, so table creation and
            // queries use the PostgreSQL dialect.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new CmeContabilizacao { CodigoCme = 5, CodigoFilial = 1, CodigoTabelaContabilMultipla = 10 });

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var servico = new VincularTabelaContabilNaturezaServico(null, new CmeContabilizacaoRepositorio(contexto), null, null, null);

                // The last argument is the branch, 2. The single entry carries code 5 and table
                // 20.
                servico.GravarVinculos(new List<NaturezaVinculoDto> { new NaturezaVinculoDto { CodigoNatureza = 5, CodigoTabelaVinculada = 20, IsAlterado = true } }, 2);

                var vinculos = contexto.BuscarTodosRegistros<CmeContabilizacao>().OrderBy(x => x.CodigoFilial).ToList();
                // Each row reads as branch:code:table, so the expected pair means branch 1 still
                // points at table 10 and branch 2 got table 20.
                Assert.Equal(new[] { "1:5:10", "2:5:20" }, vinculos.Select(x => $"{x.CodigoFilial}:{x.CodigoCme}:{x.CodigoTabelaContabilMultipla}"));
            }
        }
    }
}
