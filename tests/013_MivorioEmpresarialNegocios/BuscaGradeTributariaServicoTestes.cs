/*
 * Builds the tax-grid tables on PostgreSQL from their linq2db mappings and checks which grid row
 * `BuscaGradeTributariaServico` picks for one invoice. The constructor recreates every table the
 * search reads before each test. The test then fills in a customer whose supplier classification
 * uses grids and a product with grids on both itself and its subgroup. It adds decoy rows that
 * differ from the expected one in one key each.
 */
using System;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The tax-grid row of an invoice's product on the PostgreSQL stand-in, tables created from
    /// their linq2db mappings: the customer's UF and classification pick the row of the product's grid.
    /// </summary>
    public class BuscaGradeTributariaServicoTestes : IDisposable
    {
        private readonly BancoContexto _contexto;

        public BuscaGradeTributariaServicoTestes()
        {
            // Must be set before the context is built, so the context and the tables made from the
            // mappings use PostgreSQL.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
            BancoTeste.Recriar<NotaFiscal>(); BancoTeste.Recriar<Material>(); BancoTeste.Recriar<MaterialSubgrupo>(); BancoTeste.Recriar<Entidade>(); BancoTeste.Recriar<Cidade>();
            BancoTeste.Recriar<EntidadeClassificacao>(); BancoTeste.Recriar<GradeTributariaItem>(); BancoTeste.Recriar<Estado>(); BancoTeste.Recriar<NaturezaMaterial>();
            BancoTeste.Recriar<ConfiguracoesPadraoSistema>();
        }

        public void Dispose() => _contexto.Dispose();

        [Fact]
        public void ClassificacaoDeFornecedorComGradeEscolheALinhaDaUfDoCliente()
        {
            BancoTeste.Inserir(new ConfiguracoesPadraoSistema { ValidarNaturezaSaidaGradeTributaria = false });
            BancoTeste.Inserir(new Estado { Codigo = 42, Uf = "SC" });
            BancoTeste.Inserir(new Estado { Codigo = 41, Uf = "PR" });
            BancoTeste.Inserir(new Cidade { Codigo = 100, Uf = "SC", CodigoEstado = 42, Nome = "Chapecó" });
            // Classification 3 has no grid and 5 has one; the entity below carries 3 as customer
            // and 5 as supplier.
            BancoTeste.Inserir(new EntidadeClassificacao { Codigo = 3, UsaGradeTributaria = false });
            BancoTeste.Inserir(new EntidadeClassificacao { Codigo = 5, UsaGradeTributaria = true });
            BancoTeste.Inserir(new Entidade { CodigoCidade = 100, CodigoClassificacao = 3, CodigoClassificacaoFornecedor = 5 });
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                db.Execute("UPDATE \"TBL_ENTIDADES\" SET \"CD_ENTIDADE\" = 10"); // the code is the database's identity
            // The subgroup points to grid 9 and the material to grid 7, so the test shows which of
            // the two grids is used.
            BancoTeste.Inserir(new MaterialSubgrupo { Codigo = 2, CodigoGradeTributaria = 9 });
            BancoTeste.Inserir(new Material { Codigo = 1, CodigoSubGrupo = 2, CodigoGradeTributaria = 7 });
            BancoTeste.Inserir(new NaturezaMaterial { Codigo = 5102, Descricao = "VENDA" });
            BancoTeste.Inserir(new NotaFiscal { Codigo = 50, CodigoEntidade = 10, CodigoEmpresa = 1, CodigoFilial = 1 });
            // Decoys: row 1 has the grid-less classification 3, row 2 has state 41 (PR) instead of
            // the customer's SC, and row 3 belongs to the subgroup's grid 9.
            BancoTeste.Inserir(new GradeTributariaItem { Codigo = 1, CodigoGrade = 7, CodigoClassificacao = 3, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 12 });
            BancoTeste.Inserir(new GradeTributariaItem { Codigo = 2, CodigoGrade = 7, CodigoClassificacao = 5, CodigoEstado = 41, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 7 });
            BancoTeste.Inserir(new GradeTributariaItem { Codigo = 3, CodigoGrade = 9, CodigoClassificacao = 5, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 4 });
            // The only row with grid 7, classification 5, state 42 and the invoice's company and
            // branch, so it is the expected pick with its 17% rate and nature 5102.
            BancoTeste.Inserir(new GradeTributariaItem { Codigo = 4, CodigoGrade = 7, CodigoClassificacao = 5, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 5102, AliquotaIcms = 17 });

            var dados = new BuscaGradeTributariaServico(_contexto, OrigemPagamento.NotasFiscais, 50).Buscar(1);

            Assert.Equal(17m, dados.AliquotaIcms);
            Assert.Equal(5102, dados.CodigoCmeSaida);
            // The description comes from the `NaturezaMaterial` with code 5102, not from the grid
            // row.
            Assert.Equal("VENDA", dados.DescricaoCmeSaida);
            Assert.Equal("SC", dados.DescricaoUf);
            Assert.Equal(5, dados.CodigoClassificacaoEntidade);
            // No entry nature is set anywhere, so its description stays null.
            Assert.Null(dados.DescricaoCmeEntrada);
        }
    }
}
