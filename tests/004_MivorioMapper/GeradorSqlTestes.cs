/*
 * Tests the reflection-based SQL generator and the field comparer. The generator writes insert,
 * select and update text from a type's mapping attributes, or from the class and member names when
 * the type has none. One test runs against a PostgreSQL test database through Npgsql and Dapper.
 * It creates the table from the entity's own Table and Column attributes, inserts a row with the
 * generated INSERT and reads it back with the generated SELECT. The other tests compare only the
 * generated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Mivorio.Empresarial.Entities.Cereais.Contratos;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes.Base;
using Mivorio.Mapper.Enumeradores;
using Mivorio.Mapper.Excecoes;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.MivorioMapper
{
    public enum UnidadeTeste { Unidade, Caixa, Quilo }

    /// <summary>Sem Table/Column: tabela e colunas levam os nomes da classe e dos membros.</summary>
    public class EmbalagemTeste
    {
        public string Descricao { get; set; }
        public decimal Peso { get; set; }
        public bool Ativo { get; set; }
        public UnidadeTeste Unidade { get; set; }
        public int? Quantidade { get; set; }

        /// <summary>
        /// Marked to be ignored, so it must stay out of the INSERT column list even when it has a
        /// value.
        /// </summary>
        [Campo(Ignorar = true)]
        public string Rotulo { get; set; }

        /// <summary>
        /// A list property: the generated INSERT leaves it out.
        /// </summary>
        public List<int> Itens { get; set; }
    }

    /// <summary>Só um campo binário.</summary>
    public class AnexoTeste
    {
        public byte[] Conteudo { get; set; }
    }

    public class GeradorSqlTestes
    {
        /// <summary>
        /// Codigo 99 never reaches the database because the insert omits the key. The serial column
        /// therefore assigns 1 in the freshly created table.
        /// </summary>
        private static MaterialAgregado Agregado() => new MaterialAgregado
        {
            Codigo = 99,
            CodigoItem = 1,
            CodigoMaterialAgregado = 2,
            CodigoMaterial = 3,
            Material = "so em memoria",
            Quantidade = 4m,
            DescricaoObservacao = "caixa d'agua",
            CodigoUsuario = 5,
            CodigoUsuarioAtualizou = 6,
            DataCadastro = new DateTime(2024, 5, 1, 10, 30, 0),
            DataAtualizacao = new DateTime(2024, 5, 2, 8, 0, 0)
        };

        /// <summary>A tabela sai das colunas que a entidade mapeia; a chave é gerada pelo banco.</summary>
        private static string CriarTabela(Type tipo)
        {
            // Reads the attributes by type name through their attribute data. A type without a
            // Table attribute that carries Name makes First throw.
            var tabela = (string)tipo.GetCustomAttributesData().First(a => a.AttributeType.Name == "TableAttribute")
                .NamedArguments.First(a => a.MemberName == "Name").TypedValue.Value;
            // Only properties with a Column attribute become columns. One that names IsPrimaryKey
            // becomes serial primary key, whatever the value. Strings become text, DateTime
            // becomes timestamp, and every other type becomes integer.
            var colunas = tipo.GetProperties().Select(p => new { p.PropertyType, Dados = p.GetCustomAttributesData().FirstOrDefault(a => a.AttributeType.Name == "ColumnAttribute") })
                .Where(c => c.Dados != null)
                .Select(c => (string)c.Dados.NamedArguments.First(a => a.MemberName == "Name").TypedValue.Value + " " +
                             (c.Dados.NamedArguments.Any(a => a.MemberName == "IsPrimaryKey") ? "serial primary key"
                              : c.PropertyType == typeof(string) ? "text" : c.PropertyType == typeof(DateTime) ? "timestamp" : "integer"));
            // Dropping the table first means each run starts empty, which is why the serial key
            // comes back as 1.
            return $"DROP TABLE IF EXISTS {tabela}; CREATE TABLE {tabela} ({string.Join(", ", colunas)})";
        }

        [Fact]
        public void EntidadeGravadaPeloSqlGeradoVoltaPelaSelecaoGerada()
        {
            var gerador = new GeradorSql();

            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Execute(CriarTabela(typeof(MaterialAgregado)));
                conexao.Execute(gerador.GerarSqlInsercaoControles(Agregado()));

                // The filter is passed as raw text and Dapper binds @codigo. Here 3 is the
                // CodigoMaterial set in Agregado.
                var lido = conexao.Query<MaterialAgregado>(gerador.GerarSqlSelecaoControles<MaterialAgregado>("CD_MATERIAL = @codigo"), new { codigo = 3 }).Single();

                Assert.Equal(1, lido.Codigo);
                Assert.Equal(2, lido.CodigoMaterialAgregado);
                Assert.Equal("caixa dagua", lido.DescricaoObservacao);
                Assert.Equal(6, lido.CodigoUsuarioAtualizou);
                Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), lido.DataCadastro);
                // The generated PostgreSQL insert lists no value for Material, so it comes back
                // null. The apostrophe in the description was removed on the way in.
                Assert.Null(lido.Material);
            }
        }

        [Fact]
        public void InsercaoDeixaDeForaChaveIgnoradosEListasEFormataCadaTipo()
        {
            // With no attributes, the table and columns take the class and property names. The
            // apostrophe is dropped, the decimal uses a dot, true becomes 1, Quilo becomes its
            // ordinal 2 and the null int? becomes null.
            Assert.Equal("INSERT INTO EmbalagemTeste(Descricao, Peso, Ativo, Unidade, Quantidade)" + Environment.NewLine +
                         "                           VALUES('Cafe dOuro', 12.5, 1, 2, null)" + Environment.NewLine,
                         new GeradorSql().GerarSqlInsercaoControles(new EmbalagemTeste
                         {
                             Descricao = "Cafe d'Ouro", Peso = 12.5m, Ativo = true, Unidade = UnidadeTeste.Quilo, Rotulo = "fora", Itens = new List<int> { 1 }
                         }));

            // For PostgreSQL, both dates are written date-only and the times set in Agregado are
            // dropped.
            Assert.EndsWith("VALUES(1, 2, 3, 'caixa dagua', 5, 6, '2024-05-01', '2024-05-02')" + Environment.NewLine,
                            new GeradorSql(TipoBanco.PostgreSQL).GerarSqlInsercaoControles(Agregado()));
        }

        [Fact]
        public void InsercaoGravaOsBytesDoCampoBinario()
        {
            // The byte array is written as a hex literal cast to VARBINARY(MAX), so bytes 1 and
            // 255 become 0x01FF.
            Assert.EndsWith("VALUES(CAST(0x01FF AS VARBINARY(MAX)))" + Environment.NewLine,
                            new GeradorSql().GerarSqlInsercaoControles(new AnexoTeste { Conteudo = new byte[] { 1, 255 } }));
        }

        [Fact]
        public void FiltroPelaChaveNaSelecaoENaAlteracaoQueIgnoraValoresPadrao()
        {
            var gerador = new GeradorSql();

            // The select qualifies each column with the bracketed table and aliases it to its
            // property name. The value 7 is matched against the key column.
            var selecao = gerador.GerarSqlSelecao<TabelaDesconto>(7);
            Assert.StartsWith("SELECT [TBL_CEREAIS_TABELAS_DESCONTOS].CD_TABELA AS CodigoTabela, [TBL_CEREAIS_TABELAS_DESCONTOS].CD_DESCONTO AS CodigoDesconto,", selecao);
            Assert.EndsWith("FROM [TBL_CEREAIS_TABELAS_DESCONTOS]" + Environment.NewLine + " where CD_TABELA = 7" + Environment.NewLine, selecao);

            // Only properties that differ from their type's default go into SET: CodigoMaterial 12
            // and ValorGrau 3.5. The key 7 goes to the where clause instead.
            Assert.Equal("UPDATE [TBL_CEREAIS_TABELAS_DESCONTOS] SET" + Environment.NewLine +
                         "CD_MATERIAL = 12, NR_GRAU = 3.5" + Environment.NewLine +
                         "where CD_TABELA = 7" + Environment.NewLine,
                         gerador.GerarSqlAlteracaoControlesIgnorandoPadrao(new TabelaDesconto { CodigoTabela = 7, CodigoMaterial = 12, ValorGrau = 3.5m }));
        }

        [Fact]
        public void OrdenacaoDeItensSemChaveEstrangeiraParaOCabecalhoFalha()
        {
            // MaterialAgregado is passed as the item type and TabelaDesconto as the header type.
            // The call throws because the item has no foreign key to that header.
            Assert.Throws<EntidadeSemChaveEstrangeiraExcecao>(() => new GeradorSql().GerarSqlOrdenacaoItens<MaterialAgregado, TabelaDesconto>(Agregado()));
        }

        [Fact]
        public void ComparadorIncluirComparaSoOsCamposListados()
        {
            var primeiro = new EmbalagemTeste { Descricao = "Saco", Peso = 1m };
            var segundo = new EmbalagemTeste { Descricao = "Caixa", Peso = 1m };

            // Incluir compares only the listed fields. Peso is equal and Ativo is false on both,
            // so the result is true despite the different Descricao. Ignorar skips the listed
            // fields and compares the rest, which also match. With the second constructor argument
            // true, the difference in Descricao raises CampoValorDiferenteExcecao.
            Assert.True(new Comparador(TipoAcaoLista.Incluir).Comparar(primeiro, segundo, new List<string> { "Peso", "Ativo" }));
            Assert.True(new Comparador(TipoAcaoLista.Ignorar).Comparar(primeiro, segundo, new List<string> { "Descricao", "Itens" }));
            Assert.Throws<CampoValorDiferenteExcecao>(() => new Comparador(TipoAcaoLista.Incluir, true).Comparar(primeiro, segundo, new List<string> { "Descricao" }));
        }
    }
}
