using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.Negocios.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Tests.Repositorio;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// Purchase orders consumed by an other-notes invoice, on the PostgreSQL stand-in with the
    /// tables made from their linq2db mappings.
    /// </summary>
    public class OutrasNotasServicoTestes
    {
        /// <summary>
        /// A cancelled note with an item of product 5 and an order of 10 of it: the note's links
        /// are undone and no new link is made, so the order keeps its balance.
        /// </summary>
        [Fact]
        public void ConsumirOrdensCompraEmNotas_NotaCancelada_NaoVinculaNemConsome()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.Recriar<OutrasNotasEmitidas>(); BancoTeste.Recriar<OutrasNotasItens>(); BancoTeste.Recriar<OrdemCompra>();
            BancoTeste.Recriar<OrdemCompraItem>(); BancoTeste.Recriar<OrdemCompraItemNotasEmitidas>();
            BancoTeste.Inserir(new OutrasNotasEmitidas { Status = EStatusLancamento.Cancelado });
            BancoTeste.Inserir(new OutrasNotasItens { CodigoNota = 1, CodigoProduto = 5, Quantidade = 3 });
            BancoTeste.Inserir(new OrdemCompra());
            BancoTeste.Inserir(new OrdemCompraItem { CodigoOrdemCompra = 1, CodigoItem = 1, CodigoMaterial = 5, Quantidade = 10 });
            // The codes are the database's identities.
            BancoTeste.Executar("UPDATE \"TBL_NOTAS_EMITIDAS\" SET \"CD_NOTA\" = 1", "UPDATE \"TBL_COMPRAS_ORDEM_COMPRA\" SET \"CD_ORDEM_COMPRA\" = 1",
                "UPDATE \"TBL_COMPRAS_ORDEM_COMPRA_ITENS\" SET \"CD_ID\" = 1");

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                new OutrasNotasServico(contexto, RepositoriosDapperTestes.NovoRepositorioBase()).ConsumirOrdensCompraEmNotas(1, new List<int> { 1 });

                Assert.Empty(contexto.BuscarTodosRegistros<OrdemCompraItemNotasEmitidas>().ToList());
                Assert.Null(contexto.BuscarTodosRegistros<OrdemCompraItem>().Single().QuantidadeSaldo);
            }
        }
    }
}
