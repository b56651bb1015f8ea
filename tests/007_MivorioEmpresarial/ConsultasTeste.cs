using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.SpedFiscal.Consultas;
using Xunit;

namespace Mivorio.Empresarial.Tests.SpedFiscal
{
    /// <summary>
    /// As consultas dos blocos do SPED são T-SQL (WITH (NOLOCK)); o repositório do sistema recebe
    /// aqui uma conexão que devolve, para cada consulta, as linhas que o teste dá.
    /// </summary>
    internal static class ConsultasTeste
    {
        internal static DataTable Tabela(params (string Nome, Type Tipo)[] colunas)
        {
            var tabela = new DataTable();
            foreach (var coluna in colunas) tabela.Columns.Add(coluna.Nome, coluna.Tipo);
            return tabela;
        }

        /// <summary>As linhas dadas sob as colunas nomeadas, cada coluna do tipo do seu valor na primeira linha.</summary>
        internal static DataTable Linhas(string[] colunas, params object[][] linhas)
        {
            var tabela = new DataTable();
            for (int i = 0; i < colunas.Length; i++) tabela.Columns.Add(colunas[i], linhas[0][i].GetType());
            foreach (var linha in linhas) tabela.Rows.Add(linha);
            return tabela;
        }

        internal static void UsarConsultas(Func<string, DataTable> linhasDaConsulta)
        {
            // PostgreSQL como nos outros testes: o construtor também fixa o dialeto (estático) do DapperExtensions.
            var repositorio = new RepositorioBase(BancoTeste.ConnectionString, Mivorio.Empresarial.DBO.Enumeradoes.TipoBanco.PostgreSQL);
            typeof(RepositorioBase).GetProperty(nameof(RepositorioBase.ConexaoBanco)).SetValue(repositorio, new ConexaoConsultas(linhasDaConsulta));
            RepositorioBaseEmpresarial.InjetarInstancia(repositorio);
        }

        /// <summary>Conexão que responde a cada consulta com as linhas que o teste dá para ela.</summary>
        private sealed class ConexaoConsultas : IDbConnection
        {
            private readonly Func<string, DataTable> _linhasDaConsulta;

            public ConexaoConsultas(Func<string, DataTable> linhasDaConsulta) => _linhasDaConsulta = linhasDaConsulta;

            public string ConnectionString { get; set; } = "";
            public int ConnectionTimeout => 0;
            public string Database => "";
            public ConnectionState State { get; private set; } = ConnectionState.Closed;
            public IDbTransaction BeginTransaction() => throw new NotSupportedException();
            public IDbTransaction BeginTransaction(IsolationLevel il) => throw new NotSupportedException();
            public void ChangeDatabase(string databaseName) { }
            public void Close() => State = ConnectionState.Closed;
            public void Open() => State = ConnectionState.Open;
            public IDbCommand CreateCommand() => new Comando(this);
            public void Dispose() { }

            private sealed class Comando : IDbCommand
            {
                private readonly ConexaoConsultas _conexao;
                private readonly SqlCommand _parametros = new SqlCommand();

                public Comando(ConexaoConsultas conexao) => _conexao = conexao;

                public string CommandText { get; set; }
                public int CommandTimeout { get; set; }
                public CommandType CommandType { get; set; }
                public IDbConnection Connection { get => _conexao; set { } }
                public IDataParameterCollection Parameters => _parametros.Parameters;
                public IDbTransaction Transaction { get; set; }
                public UpdateRowSource UpdatedRowSource { get; set; }
                public void Cancel() { }
                public IDbDataParameter CreateParameter() => new SqlParameter();
                public void Dispose() { }
                public int ExecuteNonQuery() => throw new NotSupportedException();
                public IDataReader ExecuteReader() => _conexao._linhasDaConsulta(CommandText).CreateDataReader();
                public IDataReader ExecuteReader(CommandBehavior behavior) => ExecuteReader();
                public object ExecuteScalar() => throw new NotSupportedException();
                public void Prepare() { }
            }
        }
    }

    /// <summary>
    /// Os totais do B440 somados por participante e operação, a consulta das outras notas rodada
    /// no PostgreSQL e as demais sem linhas.
    /// </summary>
    public class ConsultasBlocoBTestes
    {
        [Fact]
        public void B440DasOutrasNotasLevaOParticipanteDaNota()
        {
            BancoTeste.Executar(
                "DROP TABLE IF EXISTS TBL_NOTAS_EMITIDAS, TBL_NOTAS_EMITIDAS_ITENS, TBL_MATERIAIS, TBL_TIPO_DOCUMENTOS",
                "CREATE TABLE TBL_NOTAS_EMITIDAS (CD_NOTA int, CD_EMPRESA int, CD_ENTIDADE int, CD_TIPODOCUMENTO int)",
                "CREATE TABLE TBL_NOTAS_EMITIDAS_ITENS (CD_NOTA int, CD_MATERIAL int, VL_TOTAL numeric)",
                "CREATE TABLE TBL_MATERIAIS (CD_MATERIAL int, X_SERVICO int)",
                "CREATE TABLE TBL_TIPO_DOCUMENTOS (CD_TIPODOCUMENTO int, CD_OPERACAO int)",
                BancoTeste.FuncaoIif,
                "INSERT INTO TBL_NOTAS_EMITIDAS VALUES (1, 1, 40, 2)",
                "INSERT INTO TBL_NOTAS_EMITIDAS_ITENS VALUES (1, 9, 100)",
                "INSERT INTO TBL_MATERIAIS VALUES (9, 1)",
                "INSERT INTO TBL_TIPO_DOCUMENTOS VALUES (2, 2)");
            var semLinhas = ConsultasTeste.Tabela(("IND_OPER", typeof(int)), ("COD_PART", typeof(int)), ("VL_CONT_RT", typeof(decimal)));
            ConsultasTeste.UsarConsultas(sql => sql.Contains("TBL_NOTAS_EMITIDAS") ? BancoTeste.ConsultarTSql(sql) : semLinhas);
            try
            {
                var b440 = new ConsultasBlocoBRegistroB440().ConsultarTotalizadoresRetidosNotasRegistroB440("CD_EMPRESA = 1").Single();

                // O serviço da nota vai para a entidade da nota, não para um participante 0.
                Assert.Equal(40, b440.COD_PART);
                Assert.Equal(100m, b440.VL_CONT_RT);
            }
            finally
            {
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }
        }
    }
}
