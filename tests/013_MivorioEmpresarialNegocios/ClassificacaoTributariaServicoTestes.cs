using System;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The service's nature code on the PostgreSQL stand-in: client and branch entities, their
    /// cities and the service material, tables made from their linq2db mappings.
    /// </summary>
    public class ClassificacaoTributariaServicoTestes : IDisposable
    {
        private readonly BancoContexto _contexto;

        public ClassificacaoTributariaServicoTestes()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
        }

        public void Dispose() => _contexto.Dispose();

        [Fact]
        public void NaturezaDoServicoEDentroDoEstadoComAsDuasCidadesNoEstadoEForaQuandoOClienteNaoTemCidade()
        {
            BancoTeste.Recriar<Entidade>(); BancoTeste.Recriar<Cidade>(); BancoTeste.Recriar<Material>();
            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                // Client 1 in city 10, client 3 with no city row, branch entity 2 in city 20; both cities in state 42.
                db.Execute("INSERT INTO \"TBL_ENTIDADES\" (\"CD_ENTIDADE\", \"CD_CIDADE\") VALUES (1, 10), (2, 20), (3, NULL)");
                db.Execute("INSERT INTO \"TBL_ENDERECO_CIDADES\" (\"CD_CIDADE\", \"CD_ESTADO\") VALUES (10, 42), (20, 42)");
                db.Execute("INSERT INTO \"TBL_MATERIAIS\" (\"CD_MATERIAL\", \"CD_CME_DUF\", \"CD_CME_FUF\") VALUES (7, 5933, 6933)");
            }

            var servico = new ClassificacaoTributariaServico(_contexto);

            Assert.Equal(5933, servico.BuscarNaturezaServico("1", "2", "7"));
            Assert.Equal(6933, servico.BuscarNaturezaServico("3", "2", "7"));
        }
    }
}
