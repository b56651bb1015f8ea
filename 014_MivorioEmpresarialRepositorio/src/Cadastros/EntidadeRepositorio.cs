/*
 * Reads and updates entity records in TBL_ENTIDADES and the related city, state, country, document
 * type and branch tables. Every method builds either a WHERE condition or a full SQL text and
 * passes it to _respositorioBase. That field is the shared
 * RepositorioBaseEmpresarial.ObterInstancia when the parameterless constructor is used, or the
 * caller's IRepositorioBase otherwise. Integer arguments are interpolated as they are, and string
 * arguments have single quotes doubled. Private RetornaSql helpers at the end supply the fixed SQL
 * for the supplier, client and seller lists and for the client flag update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio.Cadastros
{
    public class EntidadeRepositorio
    {
        private readonly IRepositorioBase _respositorioBase;

        public EntidadeRepositorio()
        {
            _respositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public EntidadeRepositorio(IRepositorioBase repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        /// <summary>
        /// Only the condition is passed, so codigoEntidade 42 gives "CD_ENTIDADE = 42".
        /// </summary>
        public Entidade ObterEntidade(int codigoEntidade)
        {
            return _respositorioBase.BuscarPorQueryGerador<Entidade>($"CD_ENTIDADE = {codigoEntidade}");
        }

        public Entidade ObterEntidadeFuncionario(int codigoEntidade)
        {
            // The extra X_FUNCIONARIO = 1 test means an existing entity that is not flagged as an
            // employee yields no row. A null from GerarSqlSelecaoControles is replaced by an empty
            // string through ??.
            return _respositorioBase.BuscarPorQuery<Entidade>(new GeradorSql().GerarSqlSelecaoControles<Entidade>($"CD_ENTIDADE = {codigoEntidade} AND X_FUNCIONARIO = 1") ?? "");
        }

        public Entidade ObterEntidadeTransportador(int codigoEntidade)
        {
            // Works like ObterEntidadeFuncionario but requires X_TRANSPORTADOR = 1.
            return _respositorioBase.BuscarPorQuery<Entidade>(new GeradorSql().GerarSqlSelecaoControles<Entidade>($"CD_ENTIDADE = {codigoEntidade} AND X_TRANSPORTADOR = 1") ?? "");
        }

        /// <summary>
        /// The three list methods return Mivorio.Empresarial.BD.Tabelas.Entidade, a different type
        /// from the Entidade used by the single-record methods. Only the columns aliased in the
        /// matching private RetornaSqlBuscaTodos helper are selected, and ToList materializes the
        /// rows.
        /// </summary>
        public List<Mivorio.Empresarial.BD.Tabelas.Entidade> ObterFornecedores()
        {
            return _respositorioBase.BuscarTodosPorQuery<Mivorio.Empresarial.BD.Tabelas.Entidade>(RetornaSqlBuscaTodosFornecedores()).ToList();
        }

        public List<Mivorio.Empresarial.BD.Tabelas.Entidade> ObterClientes()
        {
            return _respositorioBase.BuscarTodosPorQuery<Mivorio.Empresarial.BD.Tabelas.Entidade>(RetornaSqlBuscaTodosClientes()).ToList();
        }

        public List<Mivorio.Empresarial.BD.Tabelas.Entidade> ObterVendedores()
        {
            return _respositorioBase.BuscarTodosPorQuery<Mivorio.Empresarial.BD.Tabelas.Entidade>(RetornaSqlBuscaTodosVendedores()).ToList();
        }

        /// <summary>
        /// Quotes are doubled, so 12'3 becomes '12''3'. A null argument interpolates as nothing,
        /// which gives NR_CPFCNPJ = ''.
        /// </summary>
        public Entidade ObterEntidadeCpfCnpj(string CodigoCpfCnpj)
        {
            return _respositorioBase.BuscarPorQueryGerador<Entidade>($"NR_CPFCNPJ = '{CodigoCpfCnpj?.Replace("'", "''")}'");
        }

        /// <summary>
        /// Columns are qualified with table names because both joined tables have CD_ENTIDADE, and
        /// null is passed for the extra select fields. Note the argument order here is filial and
        /// then empresa, unlike ObterDadosCabecalhoRelatorio.
        /// </summary>
        public Entidade BuscarEntidadeFilial(int codigoFilial, int codigoEmpresa)
        {
            var join = "INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE";
            var where = $"TBL_EMPRESAS_FILIAIS.CD_EMPRESA = {codigoEmpresa} AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}";

            return _respositorioBase.BuscarPorQueryGeradorComJoin<Entidade>(where, join, null);
        }
        /// <summary>
        /// Adds the city's DS_UF under the alias UFRG. Because the join is INNER, an entity whose
        /// CD_CIDADE has no city row returns nothing.
        /// </summary>
        public Entidade ObterEntidadeCpfCnpjJoinEndereco(string CodigoCpfCnpj)
        {
            var where = $"NR_CPFCNPJ = '{CodigoCpfCnpj?.Replace("'", "''")}'";
            var camposJoin = new List<string> { "TBL_ENDERECO_CIDADES.DS_UF AS UFRG" };
            var join = "INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE";

            return _respositorioBase.BuscarPorQueryGeradorComJoin<Entidade>(where, join, camposJoin);
        }


        public Cidade ObterCidade(int codigoCidade)
        {
            return _respositorioBase.BuscarPorQueryGerador<Cidade>($"CD_CIDADE = {codigoCidade}");
        }

        /// <summary>
        /// Returns the CD_CME column of the document type, with the same filter as
        /// ObterDescricaoEstoque.
        /// </summary>
        public int ObterNaturezaEstoque(int tipoDocumento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_CME ");
            sql.AppendLine("FROM TBL_TIPO_DOCUMENTOS ");
            sql.AppendLine($"WHERE CD_TIPODOCUMENTO = {tipoDocumento}");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }
        public string ObterDescricaoEstoque(int tipoDocumento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT DS_TIPODOCUMENTO ");
            sql.AppendLine("FROM TBL_TIPO_DOCUMENTOS ");
            sql.AppendLine($"WHERE CD_TIPODOCUMENTO = {tipoDocumento}");

            return _respositorioBase.BuscarPorQuery<string>(sql.ToString());
        }

        /// <summary>
        /// Works like ObterEntidadeFuncionario but requires X_PRODUTOR_RURAL = 1.
        /// </summary>
        public Entidade ObterEntidadeProdutorRural(int codigoEntidade)
        {
            return _respositorioBase.BuscarPorQuery<Entidade>(new GeradorSql().GerarSqlSelecaoControles<Entidade>($"CD_ENTIDADE = {codigoEntidade} AND X_PRODUTOR_RURAL = 1") ?? "");
        }

        /// <summary>
        /// Fills only UF and CodigoBacenPais of the returned Cidade, following entity to city to
        /// state to country. The country join is LEFT, so a state without a country row gives a
        /// null CodigoBacenPais.
        /// </summary>
        public Cidade ObterEnderecoEntidade(int codigoEntidade)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT dbo.TBL_ENDERECO_ESTADOS.DS_UF as UF, ");
            sql.AppendLine("       dbo.TBL_ENDERECO_PAIS.CD_PAIS_BACEN as CodigoBacenPais");
            sql.AppendLine("FROM TBL_ENTIDADES");
            sql.AppendLine("LEFT JOIN dbo.TBL_ENDERECO_CIDADES ON dbo.TBL_ENTIDADES.CD_CIDADE = dbo.TBL_ENDERECO_CIDADES.CD_CIDADE ");
            sql.AppendLine("RIGHT JOIN dbo.TBL_ENDERECO_ESTADOS ON dbo.TBL_ENDERECO_CIDADES.CD_ESTADO = dbo.TBL_ENDERECO_ESTADOS.CD_ESTADO ");
            sql.AppendLine("LEFT JOIN dbo.TBL_ENDERECO_PAIS ON dbo.TBL_ENDERECO_PAIS.CD_PAIS = dbo.TBL_ENDERECO_ESTADOS.CD_PAIS ");
            sql.AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}");

            return _respositorioBase.BuscarPorQuery<Cidade>(sql.ToString());
        }
        /// <summary>
        /// Every join is INNER, so a missing city, state or country link yields no row.
        /// </summary>
        public string ObterNomePaisEntidade(int codigoEntidade)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT DS_PAIS FROM TBL_ENTIDADES ");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ON TBL_ENDERECO_CIDADES.CD_ESTADO = TBL_ENDERECO_ESTADOS.CD_ESTADO");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_PAIS ON TBL_ENDERECO_ESTADOS.CD_PAIS = TBL_ENDERECO_PAIS.CD_PAIS");
            sql.AppendLine($"WHERE TBL_ENTIDADES.CD_ENTIDADE = {codigoEntidade}");

            return _respositorioBase.BuscarPorQuery<string>(sql.ToString());
        }

        /// <summary>
        /// Builds report header data for one company branch from the branch entity and its city.
        /// FONE concatenates DDD, '-' and phone, so 11 and 5555 give 11-5555. Under SQL Server's
        /// default null handling, a NULL in either part makes FONE NULL.
        /// </summary>
        public DadosCabecalhoRelatorio ObterDadosCabecalhoRelatorio(int codigoEmpresa, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT NR_CPFCNPJ AS CNPJ, ");
            sql.AppendLine("       DS_ENTIDADE AS RAZAOSOCIAL, ");
            sql.AppendLine("       DS_FANTASIA AS FANTASIA, ");
            sql.AppendLine("       DS_ENDERECO AS ENDERECO, ");
            sql.AppendLine("       DS_EMAIL AS EMAIL, ");
            sql.AppendLine("       (NR_DDD + '-' + NR_TELEFONE) AS FONE, ");
            sql.AppendLine("       NR_CRC_CONTADOR AS CR,");
            sql.AppendLine("\t    TBL_ENDERECO_CIDADES.NR_CEP AS CEP,");
            sql.AppendLine("\t    TBL_ENDERECO_CIDADES.DS_CIDADE AS CIDADE,");
            sql.AppendLine("\t    TBL_ENDERECO_CIDADES.DS_UF AS UF,");
            sql.AppendLine("\t    NR_NUMERO AS NUMERO,");
            sql.AppendLine("\t    DS_LETRA AS LETRA,");
            sql.AppendLine("\t    DS_BAIRRO AS BAIRRO");
            sql.AppendLine("FROM TBL_EMPRESAS_FILIAIS ");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE ");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE");
            sql.AppendLine($"WHERE CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"  AND TBL_EMPRESAS_FILIAIS.CD_FILIAL = {codigoFilial}");

            return _respositorioBase.BuscarPorQuery<DadosCabecalhoRelatorio>(sql.ToString());
        }

        /// <summary>
        /// An entity can have several delivery addresses, so all rows matching CD_ENTIDADE are
        /// returned.
        /// </summary>
        public IEnumerable<EnderecoEntrega> ObterEnderecoEntrega(int codigoEntidade)
        {
            return _respositorioBase.BuscarTodosPorQueryGerador<EnderecoEntrega>($"CD_ENTIDADE = {codigoEntidade}");
        }

        /// <summary>
        /// There is no WHERE clause, so rows for every entity are returned. The inner JOIN drops
        /// any row whose CD_CLASSIFICACAO has no description row in TBL_ENTIDADES_CLASSIFICACAO.
        /// </summary>
        public IEnumerable<MultiplasClassificacoes> ObterMultiplasClassificacoes()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_ID as Codigo,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_ITEM as CodigoItem,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_ENTIDADE as CodigoCliente,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_CLASSIFICACAO as CodigoClassificacao,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO.DS_CLASSIFICACAO as DescricaoClassificacao,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_USUARIO as CodigoUsuario,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_USUARIOAT as CodigoUsuarioAtualizacao,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.DT_CADASTRO as DataCadastro,");
            sql.AppendLine("       TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.DT_ATUALIZACAO as DataAtualizacao");
            sql.AppendLine("FROM TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA");
            sql.AppendLine("JOIN TBL_ENTIDADES_CLASSIFICACAO ON TBL_ENTIDADES_CLASSIFICACAO.CD_CLASSIFICACAO = TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA.CD_CLASSIFICACAO");

            return _respositorioBase.BuscarTodosPorQuery<MultiplasClassificacoes>(sql.ToString());
        }

        /// <summary>
        /// Sends the UPDATE through ExecutarComando. Nothing here checks whether any row matched.
        /// </summary>
        public void AtualizaClassificacaoEntidade(int codigoClassificacao, int codigoEntidade)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_ENTIDADES");
            sql.AppendLine($"SET CD_CLASSIFICACAO = {codigoClassificacao}");
            sql.AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}");

            _respositorioBase.ExecutarComando(sql.ToString());
        }
        /// <summary>
        /// The SQL comes from RetornaSqlAlteracaoEntidadeCliente, which turns the bool into 1 or 0.
        /// </summary>
        public void AtualizarEntidadeCliente(bool cliente, int codigoEntidade)
        {
            _respositorioBase.ExecutarComando(RetornaSqlAlteracaoEntidadeCliente(cliente, codigoEntidade));
        }

        /// <summary>
        /// Looks up the X_PAF_ECF value for a state code. For example, "SP" gives WHERE DS_UF =
        /// 'SP';. Quotes are doubled, and null gives an empty literal.
        /// </summary>
        public int ObterCodigoConfiguracaoPafEcPorEstado(string estado)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_ENDERECO_ESTADOS.X_PAF_ECF");
            sql.AppendLine("FROM TBL_ENDERECO_ESTADOS");
            sql.AppendLine("WHERE TBL_ENDERECO_ESTADOS.DS_UF = '" + estado?.Replace("'", "''") + "';");

            return _respositorioBase.BuscarPorQuery<int>(sql.ToString());
        }

        /// <summary>
        /// For cliente true and codigoEntidade 10, this gives UPDATE TBL_ENTIDADES SET X_CLIENTE =
        /// 1 WHERE CD_ENTIDADE = 10.
        /// </summary>
        private string RetornaSqlAlteracaoEntidadeCliente(bool cliente, int codigoEntidade)
        {
            return new StringBuilder()
                .AppendLine("UPDATE TBL_ENTIDADES")
                .AppendLine($"SET X_CLIENTE = {(cliente ? 1 : 0)}")
                .AppendLine($"WHERE CD_ENTIDADE = {codigoEntidade}")
                .ToString();
        }

        /// <summary>
        /// Suppliers get DS_FANTASIA as NomeFantasia, while clients and sellers get DS_ENTIDADE as
        /// Nome.
        /// </summary>
        private string RetornaSqlBuscaTodosFornecedores()
        {
            return new StringBuilder()
                .AppendLine("SELECT CD_ENTIDADE AS Codigo,")
                .AppendLine("      NR_CPFCNPJ AS NumeroCPFCNPJ,")
                .AppendLine("      DS_FANTASIA AS NomeFantasia")
                .AppendLine("FROM TBL_ENTIDADES")
                .AppendLine("WHERE X_FORNECEDOR = 1")
                .ToString();
        }

        private string RetornaSqlBuscaTodosClientes()
        {
            return new StringBuilder()
                .AppendLine("SELECT CD_ENTIDADE AS Codigo,")
                .AppendLine("      NR_CPFCNPJ AS NumeroCPFCNPJ,")
                .AppendLine("      DS_ENTIDADE AS Nome")
                .AppendLine("FROM TBL_ENTIDADES")
                .AppendLine("WHERE X_CLIENTE = 1")
                .ToString();
        }

        /// <summary>
        /// Unlike suppliers and clients, sellers are listed without the CPF/CNPJ column.
        /// </summary>
        private string RetornaSqlBuscaTodosVendedores()
        {
            return new StringBuilder()
                .AppendLine("SELECT CD_ENTIDADE AS Codigo,")
                .AppendLine("      DS_ENTIDADE AS Nome")
                .AppendLine("FROM TBL_ENTIDADES")
                .AppendLine("WHERE X_VENDEDOR = 1")
                .ToString();
        }
    }
}
