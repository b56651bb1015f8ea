/*
 * Wraps one database connection, either Firebird or PostgreSQL depending on the Descricao prefix,
 * and hands out commands, parameters and data adapters for the matching provider. DefinirConexao
 * fills in the connection settings. The first call to VerificarConexao, whether through
 * CriarComando, the Conexao property or ExecutarComando, builds the provider connection from
 * RetornarStringConexao, caches it in _conexao and opens it. AdicionarParametro can convert a raw
 * value to the type of a same-named DataTable column before binding it, using _conversores and,
 * for dates, the _dateFormats list. ExecutarComando runs a non-query and then closes the shared
 * connection, so later calls reopen it.
 */
using Dapper;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using Npgsql;
using System.Globalization;

namespace Mivorio.Empresarial.DBO
{
    public class ConexaoBancoFirebird
    {
        /// <summary>
        /// Rebuilt on each read. Maps a column type to a converter that parses with the invariant
        /// culture, so "1.5" becomes 1.5m whatever the machine culture; DateTime goes through
        /// ConvertToDateTime, which may return its input unchanged.
        /// </summary>
        private Dictionary<Type, Func<object, object>> _conversores
        {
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
        /// TryParseExact tries these formats in order, and the first match wins. This matters for
        /// ambiguous input: "03/04/2024" matches "dd/MM/yyyy" before "MM/dd/yyyy" and becomes April
        /// 3. Insert new formats with that order in mind.
        /// </summary>
        private string[] _dateFormats
        {
            get
            {
                return new[]
            {
                "dd-MM-yyyy",        // Formato padrão brasileiro
                "yyyy-MM-dd",        // Formato ISO padrão
                "dd/MM/yyyy",        // Formato brasileiro com barras
                "yyyy/MM/dd",        // Formato ISO com barras
                "MM/dd/yyyy",        // Formato americano
                "yyyy.MM.dd",        // Formato com pontos
                "MM-dd-yyyy",        // Formato americano com hífen
                "MM.dd.yyyy",        // Formato americano com pontos
                "yyyy-MM-dd HH:mm",  // Formato com hora
                "MM/dd/yyyy HH:mm",  // Formato americano com hora
                "dd-MM-yyyy HH:mm",  // Formato brasileiro com hora
                "yyyy-MM-ddTHH:mm:ss", // Formato ISO completo
                "dd/MM/yyyy HH:mm:ss", // Formato brasileiro completo com barras
                "yyyy/MM/dd HH:mm:ss", // Formato ISO completo com barras
                "yyyy-MM-ddTHH:mm:ss.fff", // Formato com milissegundos
                "d/M/yyyy",          // Formato brasileiro sem zeros à esquerda
                "M/d/yyyy",          // Formato americano sem zeros à esquerda
                "yyyyMMdd",          // Formato compacto
                "ddMMyyyy",          // Formato brasileiro compacto
                "MMddyyyy"           // Formato americano compacto
            };
            }
        }
        private IDbConnection _conexao;
        /// <summary>
        /// Every read goes through VerificarConexao, so reading this property creates the
        /// connection if needed and leaves it open; the setter stores the value without opening it.
        /// </summary>
        private IDbConnection Conexao
        {
            get
            {
                VerificarConexao();
                return _conexao;
            }
            set
            {
                _conexao = value;
            }
        }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string DescricaoServidor { get; set; }
        public string NomeBanco { get; set; }
        public int NumeroPorta { get; set; }
        public string Senha { get; set; }
        public string Usuario { get; set; }

        /// <summary>
        /// Adds a provider-specific parameter, binding null as DBNull.Value. Conversion only
        /// happens when a DataTable is given and the value's text is not blank, so blank strings
        /// are bound as they are.
        /// </summary>
        public void AdicionarParametro(DbCommand comando, string nome, object valor, DataTable dataTable = null)
        {
            object vlr = valor;

            // Processamento de conversão de tipo baseado no DataTable
            if (dataTable != null && valor != null && !string.IsNullOrWhiteSpace(valor.ToString()))
            {
                // Normaliza o nome do parâmetro
                string nomeLimpo = nome.StartsWith("@") ? nome.Substring(1) : nome;
                // Strips a trailing "FILTRO" so a filter parameter finds its column:
                // "@DATAINICIOFILTRO" becomes "DATAINICIOFILTRO" and then "DATAINICIO". This
                // suffix test is case-sensitive, unlike the column lookup below.
                nomeLimpo = nomeLimpo.EndsWith("FILTRO") ?
                    nomeLimpo.Substring(0, Math.Min(nomeLimpo.Length - 6, nomeLimpo.Length)) :
                    nomeLimpo;

                // Busca a coluna correspondente com comparação case-insensitive
                DataColumn coluna = dataTable.Columns.Cast<DataColumn>()
                    .FirstOrDefault(x => x.ColumnName.Equals(nomeLimpo, StringComparison.OrdinalIgnoreCase));

                // With no matching column the value is bound without conversion.
                if (coluna != null)
                {
                    // Aplica o conversor apropriado
                    if (_conversores.TryGetValue(coluna.DataType, out var conversor))
                    {
                        vlr = conversor(vlr);
                    }
                    else
                    {
                        // Types missing from _conversores fall back to Convert.ChangeType, which
                        // throws if the value cannot become the column type.
                        vlr = Convert.ChangeType(vlr, coluna.DataType);
                    }
                }
            }

            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
            {
                comando.Parameters.Add(new NpgsqlParameter(nome, vlr ?? DBNull.Value));
                return;
            }

            FbParameter param = new FbParameter(nome, vlr ?? DBNull.Value);
            comando.Parameters.Add(param);
        }

        /// <summary>
        /// Opens the connection first, then casts it to the provider type that ObterTipoBanco
        /// reports at this moment; the cast expects the cached connection to have been built for
        /// that same type.
        /// </summary>
        public DbCommand CriarComando(string query)
        {
            VerificarConexao();

            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
                return new NpgsqlCommand(query, (NpgsqlConnection)Conexao);
            return new FbCommand(query, (FbConnection)Conexao);
        }

        public void DefinirConexao(string codigo, string usuario, string senha, string nomeBanco, string servidor, string porta, string descricaoConexao)
        {
            // A code or port that is null or not a number becomes 0 instead of throwing, and the
            // port then goes into the connection string as Port=0. These assignments leave an
            // already created _conexao with the string it was built from.
            Codigo = int.TryParse(codigo, out int codigoConvertido) ? codigoConvertido : 0;
            NumeroPorta = int.TryParse(porta, out int portaConvertida) ? portaConvertida : 0;
            Usuario = usuario?.Trim();
            Senha = senha?.Trim();
            NomeBanco = nomeBanco?.Trim();
            Descricao = descricaoConexao?.Trim();
            DescricaoServidor = servidor?.Trim();
        }

        public void ExecutarComando(DbCommand comando)
        {
            VerificarConexao();
            // The command is disposed after it runs, so the caller cannot reuse it.
            using (comando)
            {
                try
                {
                    if (comando.Connection.State == ConnectionState.Closed)
                        comando.Connection.Open();

                    comando.ExecuteNonQuery();
                }
                finally
                {
                    // Closes the shared connection even when the command fails; the next
                    // VerificarConexao call reopens it.
                    if (comando.Connection.State == ConnectionState.Open)
                        comando.Connection.Close();
                }
            }
        }

        public void FecharConexao()
        {
            if (Conexao != null && Conexao.State == ConnectionState.Open)
                Conexao.Close();
        }

        public DbDataAdapter ObterAdapter(string query)
        {
            return CriarDataAdapter(CriarComando(query));
        }

        /// <summary>
        /// Any Descricao starting with "PG_" in any case, such as "pg_vendas", selects PostgreSQL;
        /// null, empty or any other text selects Firebird. Every provider choice in the class calls
        /// this on demand.
        /// </summary>
        public TipoBanco ObterTipoBanco()
        {
            if (string.IsNullOrEmpty(Descricao) || !Descricao.ToUpper().StartsWith("PG_"))
                return TipoBanco.Firebird;
            else
                return TipoBanco.PostgreSQL;
        }

        public string RetornarStringConexao()
        {
            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
                return RetornarStringConexaoBancoPostgreSQL();
            else
                return RetornarStringConexaoBancoFireBird();
        }

        /// <summary>
        /// Returns DBNull.Value for null, the parsed DateTime for the first format that matches,
        /// and otherwise the original object, which is then bound as it came.
        /// </summary>
        private object ConvertToDateTime(object valor)
        {
            if (valor == null || valor == DBNull.Value)
                return DBNull.Value;

            // Tenta converter usando os formatos específicos
            if (DateTime.TryParseExact(
                valor.ToString(),
                _dateFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime data))
            {
                return data;
            }

            // Se falhar, retorna o valor original
            return valor;
        }

        /// <summary>
        /// Casts the command to the provider selected by the current description, so it expects a
        /// command made by CriarComando.
        /// </summary>
        private DbDataAdapter CriarDataAdapter(DbCommand comando)
        {
            if (ObterTipoBanco() == TipoBanco.PostgreSQL)
                return new NpgsqlDataAdapter((NpgsqlCommand)comando);

            return new FbDataAdapter((FbCommand)comando);
        }

        /// <summary>
        /// Values are inserted exactly as given; the trailing options set Firebird dialect 3, no
        /// charset, and pooled connections with a 15-second lifetime.
        /// </summary>
        private string RetornarStringConexaoBancoFireBird()
        {
            StringBuilder strConexao = new StringBuilder();

            strConexao.Append("user=" + Usuario + ";");
            strConexao.Append("Password=" + Senha + ";");
            strConexao.Append("Database=" + NomeBanco + ";");
            strConexao.Append("DataSource=" + DescricaoServidor + ";");
            strConexao.Append($"Port={NumeroPorta};");
            strConexao.Append("Dialect=3;Charset=NONE;Role=;Connection lifetime=15;Pooling=true;Packet Size=8192;ServerType=0;");

            return strConexao.ToString();
        }

        /// <summary>
        /// Builds the Npgsql keys from the same properties as the Firebird string, without any
        /// further options.
        /// </summary>
        private string RetornarStringConexaoBancoPostgreSQL()
        {
            StringBuilder strConexao = new StringBuilder();

            strConexao.Append("Host=" + DescricaoServidor + ";");
            strConexao.Append($"Port={NumeroPorta};");
            strConexao.Append("Username=" + Usuario + ";");
            strConexao.Append("Password=" + Senha + ";");
            strConexao.Append("Database=" + NomeBanco + ";");

            return strConexao.ToString();
        }

        /// <summary>
        /// Creates the provider connection on first use and opens it whenever it is closed; later
        /// changes to the connection properties are not applied to an existing _conexao.
        /// </summary>
        private void VerificarConexao()
        {
            if (_conexao == null)
                _conexao = ObterTipoBanco() == TipoBanco.PostgreSQL ? new NpgsqlConnection(RetornarStringConexao()) : new FbConnection(RetornarStringConexao());

            if (_conexao.State == ConnectionState.Closed)
                _conexao.Open();
        }
    }
}
