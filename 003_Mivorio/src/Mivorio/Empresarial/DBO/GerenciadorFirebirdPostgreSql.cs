using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO.Enumeradoes;

namespace Mivorio.Empresarial.DBO
{
    /// <summary>
    /// Gerenciador de conexões com Firebird e PostgreSQL
    /// </summary>
    public class GerenciadorFirebirdPostgreSql
    {
        /// <summary>
        /// Conexão atual com o banco de dados
        /// </summary>
        private IDbConnection _conexao;

        /// <summary>
        /// Serviço de descriptografia de senhas
        /// </summary>
        private CriptografiaServico _criptografiaServico;

        /// <summary>
        /// Dicionário de conversões de tipos
        /// </summary>
        private Dictionary<Type, Func<object, object>> _conversores
        {
            // Every read builds a new dictionary, so callers should look it up once per
            // conversion. The numeric converters use the invariant culture, so "1.5" always parses
            // with '.' as the decimal mark.
            get
            {
                return new Dictionary<Type, Func<object, object>>
                {
                    { typeof(decimal), v => Convert.ToDecimal(v, CultureInfo.InvariantCulture) },
                    { typeof(double), v => Convert.ToDouble(v, CultureInfo.InvariantCulture) },
                    { typeof(int), v => Convert.ToInt32(v, CultureInfo.InvariantCulture) },
                    { typeof(long), v => Convert.ToInt64(v, CultureInfo.InvariantCulture) },
                    { typeof(short), v => Convert.ToInt16(v, CultureInfo.InvariantCulture) },
                    { typeof(DateTime), v => ConvertToDateTime(v) },
                    { typeof(bool), v => Convert.ToBoolean(v) },
                    { typeof(string), v => v.ToString() }
                };
            }
        }

        /// <summary>
        /// Formatos de data suportados
        /// </summary>
        private string[] _dateFormats
        {
            // Every read builds a new array. TryParseExact tries the formats in this order and
            // keeps the first match, so an ambiguous "03/04/2024" becomes 3 April ("dd/MM/yyyy")
            // and never 4 March ("MM/dd/yyyy").
            get
            {
                return new[]
                {
                    "dd-MM-yyyy", "yyyy-MM-dd", "dd/MM/yyyy", "yyyy/MM/dd", "MM/dd/yyyy",
                    "yyyy.MM.dd", "MM-dd-yyyy", "MM.dd.yyyy", "yyyy-MM-dd HH:mm",
                    "MM/dd/yyyy HH:mm", "dd-MM-yyyy HH:mm", "yyyy-MM-ddTHH:mm:ss",
                    "dd/MM/yyyy HH:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss",
                    "yyyy-MM-ddTHH:mm:ss.fff", "d/M/yyyy", "M/d/yyyy", "yyyyMMdd",
                    "ddMMyyyy", "MMddyyyy"
                };
            }
        }

        /// <summary>
        /// Conexão com o banco de dados
        /// </summary>
        private IDbConnection Conexao
        {
            get
            {
                // Reading this property opens the connection if it is closed, so even a null or
                // state check through it connects.
                VerificarConexao();

                return _conexao;
            }
            set => _conexao = value;
        }

        /// <summary>
        /// Código da conexão
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Descrição da conexão
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Descrição do servidor
        /// </summary>
        public string DescricaoServidor { get; set; }

        /// <summary>
        /// Nome do banco de dados
        /// </summary>
        public string NomeBanco { get; set; }

        /// <summary>
        /// Número da porta de conexão
        /// </summary>
        public int NumeroPorta { get; set; }

        /// <summary>
        /// Senha do banco de dados
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Usuário do banco de dados
        /// </summary>
        public string Usuario { get; set; }

        /// <summary>
        /// Converte um valor para o tipo especificado se necessário (apenas PostgreSQL)
        /// </summary>
        /// <param name="targetType">Tipo de destino</param>
        /// <param name="value">Valor a ser convertido</param>
        /// <returns>Valor convertido</returns>
        public object ConverterValorParaTipagemPostgreSql(Type targetType, object value)
        {
            // For Firebird the value is returned untouched, before the null checks, so null is
            // only rejected for PostgreSQL.
            if (ObterTipoBanco() != TipoBanco.PostgreSQL) return value;

            if (targetType == null) throw new ArgumentNullException(nameof(targetType), "O tipo de destino não pode ser nulo.");
            if (value == null) throw new ArgumentNullException(nameof(value), "O valor não pode ser nulo.");

            // The DateTime converter may return the original value when no format matches, so the
            // result is not always of targetType.
            if (_conversores.TryGetValue(targetType, out var converter))
            {
                return converter(value);
            }

            // Types outside the table fall back to Convert.ChangeType without a culture argument,
            // so the current culture applies there.
            return Convert.ChangeType(value, targetType);
        }

        /// <summary>
        /// Adiciona um parâmetro ao comando
        /// </summary>
        /// <param name="comando">Comando SQL</param>
        /// <param name="nome">Nome do parâmetro</param>
        /// <param name="valor">Valor do parâmetro</param>
        /// <param name="dataTable">Tabela de dados para verificar o tipo de coluna</param>
        public void AdicionarParametro(DbCommand comando, string nome, object valor, DataTable dataTable = null)
        {
            var paramValue = valor;

            // Null and blank values skip conversion; null is then sent as DBNull.
            if (dataTable != null && valor != null && !string.IsNullOrWhiteSpace(valor.ToString()))
            {
                var nomeLimpo = nome.StartsWith("@") ? nome.Substring(1) : nome;
                // Strips the "@" prefix and a "FILTRO" suffix so the parameter maps to its column,
                // e.g. "@CODIGOFILTRO" gives "CODIGO".
                nomeLimpo = nomeLimpo.EndsWith("FILTRO") ? nomeLimpo.Substring(0, Math.Min(nomeLimpo.Length - 6, nomeLimpo.Length)) : nomeLimpo;

                // The column match ignores case and takes the first matching column.
                var coluna = dataTable.Columns.Cast<DataColumn>()
                    .FirstOrDefault(x => x.ColumnName.Equals(nomeLimpo, StringComparison.OrdinalIgnoreCase));

                if (coluna != null)
                {
                    // The value is converted to the column's CLR type, for example a string
                    // "20240315" into a DateTime for a date column.
                    paramValue = ConverterValorParaTipagemPostgreSql(coluna.DataType, paramValue);
                }
            }

            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
            {
                comando.Parameters.Add(new NpgsqlParameter(nome, paramValue ?? DBNull.Value));
            }
            else
            {
                comando.Parameters.Add(new FbParameter(parameterName: nome, value: paramValue ?? DBNull.Value));
            }
        }

        /// <summary>
        /// Cria um comando SQL
        /// </summary>
        /// <param name="query">Query SQL</param>
        /// <returns>Comando criado</returns>
        public DbCommand CriarComando(string query)
        {
            VerificarConexao();

            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
            {
                // The cast assumes the connection was created for the current ObterTipoBanco().
                // Changing Descricao between "PG_" and another prefix after first use makes this
                // cast throw.
                return new NpgsqlCommand(query, (NpgsqlConnection)Conexao);
            }

            return new FbCommand(query, (FbConnection)Conexao);
        }

        /// <summary>
        /// Define os parâmetros de conexão
        /// </summary>
        /// <param name="codigo">Código da conexão</param>
        /// <param name="usuario">Usuário do banco</param>
        /// <param name="senha">Senha do banco</param>
        /// <param name="nomeBanco">Nome do banco</param>
        /// <param name="servidor">Servidor</param>
        /// <param name="porta">Porta</param>
        /// <param name="descricaoConexao">Descrição da conexão</param>
        public void DefinirConexao(string codigo, string usuario, string senha, string nomeBanco,
            string servidor, string porta, string descricaoConexao)
        {
            // Unparsable code or port becomes 0.
            Codigo = int.TryParse(codigo, out var cod) ? cod : 0;
            NumeroPorta = int.TryParse(porta, out var p) ? p : 0;
            Usuario = usuario?.Trim();
            // Senha is kept encrypted. It is only decrypted when the connection string is built.
            Senha = senha?.Trim();
            NomeBanco = nomeBanco?.Trim();
            Descricao = descricaoConexao?.Trim();
            DescricaoServidor = servidor?.Trim();
        }

        /// <summary>
        /// Executa um comando SQL
        /// </summary>
        /// <param name="comando">Comando a ser executado</param>
        public void ExecutarComando(DbCommand comando)
        {
            VerificarConexao();

            // The command passed in is disposed here, so callers must not reuse it.
            using (comando)
            {
                try
                {
                    // Only a Closed connection is opened. Any other state is used as it is.
                    if (comando.Connection.State == ConnectionState.Closed)
                    {
                        comando.Connection.Open();
                    }

                    comando.ExecuteNonQuery();
                }
                finally
                {
                    // The shared connection is closed after every command. The next access through
                    // Conexao reopens it.
                    if (comando.Connection.State == ConnectionState.Open)
                    {
                        comando.Connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Fecha a conexão com o banco
        /// </summary>
        public void FecharConexao()
        {
            // Both reads go through Conexao, which first opens a closed connection.
            if (Conexao != null && Conexao.State == ConnectionState.Open)
            {
                Conexao.Close();
            }
        }

        /// <summary>
        /// Obtém um adaptador de dados
        /// </summary>
        /// <param name="query">Query SQL</param>
        /// <returns>Adaptador configurado</returns>
        public DbDataAdapter ObterAdapter(string query)
        {
            // The adapter's command is bound to this manager's shared connection.
            return CriarDataAdapter(CriarComando(query));
        }

        /// <summary>
        /// Obtém o tipo de banco de dados conforme a descrição da conexão
        /// </summary>
        /// <returns>Tipo do banco</returns>
        public TipoBanco ObterTipoBanco()
        {
            string descricaoOrigem = Descricao;

            // With no description, Firebird is assumed.
            if (string.IsNullOrEmpty(descricaoOrigem))
            {
                return TipoBanco.Firebird;
            }

            // Only a "PG_" prefix, in any case, selects PostgreSQL. Everything else is treated as
            // Firebird.
            return descricaoOrigem.ToUpper().StartsWith("PG_") ? TipoBanco.PostgreSQL : TipoBanco.Firebird;
        }

        /// <summary>
        /// Monta a string de conexão conforme o tipo de banco
        /// </summary>
        /// <returns>String de conexão</returns>
        public string RetornarStringConexao()
        {
            if (ObterTipoBanco() != TipoBanco.PostgreSQL)
            {
                return RetornarStringConexaoBancoFireBird();
            }

            return RetornarStringConexaoBancoPostgreSQL();
        }

        /// <summary>
        /// Converte um valor para DateTime suportando múltiplos formatos
        /// </summary>
        /// <param name="valor">Valor a ser convertido</param>
        /// <returns>DateTime convertido</returns>
        private object ConvertToDateTime(object valor)
        {
            // Null and DBNull both become DBNull.
            if (valor == null || valor == DBNull.Value) return DBNull.Value;

            // DateTimeStyles.None rejects leading or trailing spaces, so " 2024-03-15" falls
            // through.
            if (DateTime.TryParseExact(valor.ToString(), _dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt))
            {
                return dt;
            }

            // Unparsed input is returned as it came, typically still a string.
            return valor;
        }

        /// <summary>
        /// Cria um adaptador de dados
        /// </summary>
        /// <param name="comando">Comando SQL</param>
        /// <returns>Adaptador criado</returns>
        private DbDataAdapter CriarDataAdapter(DbCommand comando)
        {
            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
            {
                // The cast requires a command created by CriarComando for the same database type.
                return new NpgsqlDataAdapter((NpgsqlCommand)comando);
            }

            return new FbDataAdapter((FbCommand)comando);
        }

        /// <summary>
        /// Monta string de conexão para Firebird
        /// </summary>
        /// <returns>String de conexão Firebird</returns>
        private string RetornarStringConexaoBancoFireBird()
        {
            _criptografiaServico = new CriptografiaServico();

            StringBuilder descricao = new StringBuilder();

            // Values are inserted as they stand. The password is decrypted on every build.
            descricao
                .Append($"user={Usuario};")
                .Append($"Password={_criptografiaServico.DescriptografarTexto(Senha)};")
                .Append($"Database={NomeBanco};")
                .Append($"DataSource={DescricaoServidor};")
                .Append($"Port={NumeroPorta};")
                .Append($"Dialect=3;Charset=NONE;Role=;Connection lifetime=15;Pooling=true;Packet Size=8192;ServerType=0;");

            return descricao.ToString();
        }

        /// <summary>
        /// Monta string de conexão para PostgreSQL
        /// </summary>
        /// <returns>String de conexão PostgreSQL</returns>
        private string RetornarStringConexaoBancoPostgreSQL()
        {
            _criptografiaServico = new CriptografiaServico();

            var descricao = new StringBuilder();

            descricao
                .Append($"Host={DescricaoServidor};")
                .Append($"Port={NumeroPorta};")
                .Append($"Username={Usuario};")
                .Append($"Password={_criptografiaServico.DescriptografarTexto(Senha)};")
                .Append($"Database={NomeBanco};");

            return descricao.ToString();
        }

        /// <summary>
        /// Verifica e estabelece conexão com o banco
        /// </summary>
        private void VerificarConexao()
        {
            // The provider is chosen once, when the connection is first created.
            if (_conexao == null)
            {
                _conexao = ObterTipoBanco() == TipoBanco.PostgreSQL ? new NpgsqlConnection(RetornarStringConexao()) : new FbConnection(RetornarStringConexao());
            }

            if (_conexao.State == ConnectionState.Closed)
            {
                _conexao.Open();
            }
        }
    }
}
