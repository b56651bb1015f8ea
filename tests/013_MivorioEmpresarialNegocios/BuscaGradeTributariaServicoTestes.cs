using System;
using System.Linq;
using LinqToDB;
using LinqToDB.Configuration;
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
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(Opcoes());
            Recriar<NotaFiscal>(); Recriar<Material>(); Recriar<MaterialSubgrupo>(); Recriar<Entidade>(); Recriar<Cidade>();
            Recriar<EntidadeClassificacao>(); Recriar<GradeTributariaItem>(); Recriar<Estado>(); Recriar<NaturezaMaterial>();
            Recriar<ConfiguracoesPadraoSistema>();
        }

        public void Dispose() => _contexto.Dispose();

        private static LinqToDbConnectionOptions Opcoes()
        {
            var builder = new LinqToDbConnectionOptionsBuilder();
            builder.UseSqlServer(BancoTeste.ConnectionString);
            return builder.Build();
        }

        /// <summary>
        /// The table of T with the columns linq2db reads (the ones skipped on fetch are screen or
        /// navigation state), all nullable.
        /// </summary>
        private static void Recriar<T>() where T : class
        {
            using (var db = new DataConnection(Opcoes()))
            {
                var descritor = db.MappingSchema.GetEntityDescriptor(typeof(T));
                var colunas = descritor.Columns.Where(c => !c.SkipOnEntityFetch).GroupBy(c => c.ColumnName).Select(g => g.First()).Select(c => $"\"{c.ColumnName}\" {Tipo(c.MemberType)}");
                db.Execute($"DROP TABLE IF EXISTS \"{descritor.Name.Name}\"");
                db.Execute($"CREATE TABLE \"{descritor.Name.Name}\" ({string.Join(", ", colunas)})");
            }
        }

        private static string Tipo(Type tipo)
        {
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (tipo == typeof(string)) return "text";
            if (tipo == typeof(bool)) return "boolean";
            if (tipo == typeof(DateTime)) return "timestamp";
            if (tipo == typeof(decimal) || tipo == typeof(double) || tipo == typeof(float)) return "numeric";
            if (tipo == typeof(long)) return "bigint";
            if (tipo == typeof(byte[])) return "bytea";
            if (tipo == typeof(TimeSpan)) return "interval";
            return "integer";
        }

        private void Inserir<T>(T registro) where T : class
        {
            using (var db = new DataConnection(Opcoes()))
                db.Insert(registro);
        }

        [Fact]
        public void ClassificacaoDeFornecedorComGradeEscolheALinhaDaUfDoCliente()
        {
            Inserir(new ConfiguracoesPadraoSistema { ValidarNaturezaSaidaGradeTributaria = false });
            Inserir(new Estado { Codigo = 42, Uf = "SC" });
            Inserir(new Estado { Codigo = 41, Uf = "PR" });
            Inserir(new Cidade { Codigo = 100, Uf = "SC", CodigoEstado = 42, Nome = "Chapecó" });
            Inserir(new EntidadeClassificacao { Codigo = 3, UsaGradeTributaria = false });
            Inserir(new EntidadeClassificacao { Codigo = 5, UsaGradeTributaria = true });
            Inserir(new Entidade { CodigoCidade = 100, CodigoClassificacao = 3, CodigoClassificacaoFornecedor = 5 });
            using (var db = new DataConnection(Opcoes()))
                db.Execute("UPDATE \"TBL_ENTIDADES\" SET \"CD_ENTIDADE\" = 10"); // the code is the database's identity
            Inserir(new MaterialSubgrupo { Codigo = 2, CodigoGradeTributaria = 9 });
            Inserir(new Material { Codigo = 1, CodigoSubGrupo = 2, CodigoGradeTributaria = 7 });
            Inserir(new NaturezaMaterial { Codigo = 5102, Descricao = "VENDA" });
            Inserir(new NotaFiscal { Codigo = 50, CodigoEntidade = 10, CodigoEmpresa = 1, CodigoFilial = 1 });
            Inserir(new GradeTributariaItem { Codigo = 1, CodigoGrade = 7, CodigoClassificacao = 3, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 12 });
            Inserir(new GradeTributariaItem { Codigo = 2, CodigoGrade = 7, CodigoClassificacao = 5, CodigoEstado = 41, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 7 });
            Inserir(new GradeTributariaItem { Codigo = 3, CodigoGrade = 9, CodigoClassificacao = 5, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 6102, AliquotaIcms = 4 });
            Inserir(new GradeTributariaItem { Codigo = 4, CodigoGrade = 7, CodigoClassificacao = 5, CodigoEstado = 42, CodigoEmpresa = 1, CodigoFilial = 1, CodigoNaturezaSaida = 5102, AliquotaIcms = 17 });

            var dados = new BuscaGradeTributariaServico(_contexto, OrigemPagamento.NotasFiscais, 50).Buscar(1);

            Assert.Equal(17m, dados.AliquotaIcms);
            Assert.Equal(5102, dados.CodigoCmeSaida);
            Assert.Equal("VENDA", dados.DescricaoCmeSaida);
            Assert.Equal("SC", dados.DescricaoUf);
            Assert.Equal(5, dados.CodigoClassificacaoEntidade);
            Assert.Null(dados.DescricaoCmeEntrada);
        }
    }
}
