using System;
using System.Collections.Generic;
using System.Data.SqlClient;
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
        /// Cadastra no sistema empresarial um título a pagar (ou a receber) com as parcelas e
        /// devolve o código do lançamento criado. A chave do registro de origem no tributário vai em
        /// CD_REGISTRO_INTEGRACAO e a origem em NR_ORIGEM_INTEGRACAO.
        /// </summary>
        protected int CadastrarTitulo(bool pagar, Titulo titulo, DateTime dataEmissao, DateTime dataLancamento, string chaveNfe, IList<TituloParcela> parcelas, int origem)
        {
            var tabela = pagar ? "TBL_FINANCEIRO_TITULOS_APAGAR" : "TBL_FINANCEIRO_TITULOS_ARECEBER";
            var agora = DateTime.Now;
            var sql = $"INSERT INTO {tabela}(CD_EMPRESA, CD_FILIAL, {(pagar ? "CD_FORNECEDOR" : "CD_CLIENTE")}, CD_FORMA_PAGAMENTO, CD_CARTEIRA, " +
                      "DS_ESPECIE, DS_REFERENTE, DS_OBS, NR_DOCUMENTO, NR_CHAVE_NFE, NR_PARCELAS, VL_TITULO, DT_EMISSAO, DT_LANCAMENTO, CD_USUARIO, CD_USUARIOAT, " +
                      "DT_CADASTRO, DT_ATUALIZACAO, CD_REGISTRO_INTEGRACAO, NR_ORIGEM_INTEGRACAO) " +
                      "VALUES(@CodigoEmpresa, @CodigoFilial, @CodigoEntidade, @CodigoFormaPagamento, @CodigoCarteira, @Especie, @Referente, @Observacao, @Documento, " +
                      "@ChaveNfe, @Parcelas, @ValorTitulo, @DataEmissao, @DataLancamento, @Usuario, @Usuario, @Agora, @Agora, @CodigoLancamento, @Origem)";
            sql += _repositorioEmpresarial.ConexaoBanco is SqlConnection ? "; SELECT CAST(SCOPE_IDENTITY() AS INT)" : " RETURNING CD_LANCAMENTO";

            var codigoLancamento = _repositorioEmpresarial.ConexaoBanco.ExecuteScalar<int>(sql, new
            {
                CodigoEmpresa = _codigoEmpresa,
                CodigoFilial = _codigoFilial,
                titulo.CodigoEntidade,
                titulo.CodigoFormaPagamento,
                titulo.CodigoCarteira,
                titulo.Especie,
                titulo.Referente,
                titulo.Observacao,
                Documento = titulo.CodigoDocumentoFiscal,
                ChaveNfe = chaveNfe,
                Parcelas = parcelas.Count,
                titulo.ValorTitulo,
                DataEmissao = dataEmissao,
                DataLancamento = dataLancamento,
                Usuario = _codigoUsuario,
                Agora = agora,
                titulo.CodigoLancamento,
                Origem = origem
            });

            foreach (var parcela in parcelas)
                _repositorioEmpresarial.ConexaoBanco.Execute(
                    $"INSERT INTO {tabela}_PARCELAS(CD_LANCAMENTO, NR_PARCELA, DS_NUMERO_PARCELA_TRIBUTARIO, DT_VENCIMENTO, VL_PARCELA, VL_SALDO, " +
                    $"{(pagar ? "" : "CD_CARTEIRA, ")}CD_USUARIO, CD_USUARIOAT, DT_CADASTRO, DT_ATUALIZACAO) " +
                    $"VALUES(@CodigoLancamento, @Numero, @NumeroParcela, @DataVencimento, @Valor, @Valor, {(pagar ? "" : "@CodigoCarteira, ")}@Usuario, @Usuario, @Agora, @Agora)",
                    new
                    {
                        CodigoLancamento = codigoLancamento,
                        Numero = int.Parse(parcela.NumeroParcela),
                        parcela.NumeroParcela,
                        parcela.DataVencimento,
                        parcela.Valor,
                        CodigoCarteira = parcela.CodigoCarteira == 0 ? titulo.CodigoCarteira : parcela.CodigoCarteira,
                        Usuario = _codigoUsuario,
                        Agora = agora
                    });

            return codigoLancamento;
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
