using System;
using Dapper;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Base of every tax integration: the business database, the tax database of the company
    /// (Firebird or PostgreSQL, as its configured connection says), the company and branch codes on
    /// both sides, and the row this run keeps in the automated integration queue
    /// (TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA), which IntegracaoAutomatizada reads.
    /// </summary>
    public abstract class IntegracaoModel
    {
        #region Propriedades
        protected readonly RepositorioBase _repositorioEmpresarial;
        protected readonly RepositorioBase _repositorioFirebird;
        protected readonly int _codigoEmpresa;
        protected readonly int _codigoFilial;
        protected readonly int _codigoUsuario;
        protected readonly string _tokenSessao;
        protected readonly TipoIntegracao _tipoIntegracao;
        protected readonly int _codigoEmpresaTributario;
        protected readonly int _codigoFilialTributario;

        /// <summary>
        /// When this integration last finished for the company and branch; the searches start from
        /// it when no date range is given. Null on the first run.
        /// </summary>
        protected readonly DateTime? _dataInicialPadrao;
        #endregion

        #region Construtores
        protected IntegracaoModel(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao, int? codigoConexao = null)
            : this(new RepositorioBase(), CriarRepositorioTributario(new UtilitariosBusca(codigoEmpresa, codigoFilial).BuscarConexaoBancoFireBird(codigoConexao)),
                   codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao) { }

        protected IntegracaoModel(RepositorioBase repositorioBaseSql, RepositorioBase repositorioBaseFireBird, int codigoEmpresa, int codigoFilial,
            int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao)
        {
            _repositorioEmpresarial = repositorioBaseSql;
            _repositorioFirebird = repositorioBaseFireBird;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            _tokenSessao = codigoSessao;
            _tipoIntegracao = tipoIntegracao;

            var busca = new UtilitariosBusca(codigoEmpresa, codigoFilial);
            _codigoEmpresaTributario = busca.BuscarCodigoEmpresaTributario();
            _codigoFilialTributario = busca.BuscarCodigoFilialTributario();

            _dataInicialPadrao = _repositorioEmpresarial.ConexaoBanco.ExecuteScalar<DateTime?>(
                "SELECT MAX(DT_FINALIZACAO) FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA " +
                "WHERE CD_EMPRESA = @CodigoEmpresa AND CD_FILIAL = @CodigoFilial AND NR_TIPO_INTEGRACAO = @Tipo", ParametrosFila());
            ColocarIntegracaoFila();
        }
        #endregion

        #region Metodos
        private static RepositorioBase CriarRepositorioTributario(DBO.GerenciadorFirebirdPostgreSql conexao)
        {
            return new RepositorioBase(conexao.RetornarStringConexao(), conexao.ObterTipoBanco());
        }

        private object ParametrosFila()
        {
            return new { CodigoEmpresa = _codigoEmpresa, CodigoFilial = _codigoFilial, Tipo = (int)_tipoIntegracao, Sessao = _tokenSessao, Agora = DateTime.Now };
        }

        /// <summary>
        /// The company keeps one row per integration type: a later run takes the row over for its
        /// session and marks it unfinished again.
        /// </summary>
        private void ColocarIntegracaoFila()
        {
            var atualizadas = _repositorioEmpresarial.ConexaoBanco.Execute(
                "UPDATE TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA SET DS_ID_SESSAO = @Sessao, X_FINALIZADA = 0, DT_ATUALIZACAO = @Agora " +
                "WHERE CD_EMPRESA = @CodigoEmpresa AND CD_FILIAL = @CodigoFilial AND NR_TIPO_INTEGRACAO = @Tipo", ParametrosFila());

            if (atualizadas == 0)
                _repositorioEmpresarial.ConexaoBanco.Execute(
                    "INSERT INTO TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA(CD_EMPRESA, CD_FILIAL, DS_ID_SESSAO, NR_TIPO_INTEGRACAO, X_FINALIZADA, DT_CADASTRO, DT_ATUALIZACAO) " +
                    "VALUES(@CodigoEmpresa, @CodigoFilial, @Sessao, @Tipo, 0, @Agora, @Agora)", ParametrosFila());
        }

        /// <summary>
        /// Marks this run's queue row finished, so the automated integration counts it as done
        /// until its next cycle.
        /// </summary>
        protected void RetirarIntegracaoFila()
        {
            _repositorioEmpresarial.ConexaoBanco.Execute(
                "UPDATE TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA SET X_FINALIZADA = 1, DT_FINALIZACAO = @Agora, DT_ATUALIZACAO = @Agora " +
                "WHERE CD_EMPRESA = @CodigoEmpresa AND CD_FILIAL = @CodigoFilial AND NR_TIPO_INTEGRACAO = @Tipo", ParametrosFila());
        }

        /// <summary>
        /// Closes both databases' connections.
        /// </summary>
        protected void FecharConexoes()
        {
            _repositorioEmpresarial.ConexaoBanco.Close();
            _repositorioFirebird.ConexaoBanco.Close();
        }

        /// <summary>
        /// Integrations that audit nothing or integrate no single record keep these.
        /// </summary>
        public bool ExecutarAuditoria()
        {
            throw new NotSupportedException();
        }

        public bool ExecutarIntegracaoIndividual<tipo>(tipo RegistroIntegrar)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
