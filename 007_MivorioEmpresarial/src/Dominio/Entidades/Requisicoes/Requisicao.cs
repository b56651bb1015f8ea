/*
 * Maps one row of TBL_REQUISICAO and supplies the SELECT that reads it. ObterSql aliases every
 * column to the property of the same name, so a mapper that matches by name can fill a Requisicao
 * straight from the result. The query has no filter or ordering; the caller appends those after
 * the closing FROM line. Property types follow the column prefixes: CD and NR columns become int,
 * DS string, DT DateTime, VL decimal and X bool.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades.Requisicoes
{
    /// <summary>
    /// Each public property has one aliased column in ObterSql; a property added here without its
    /// column would get no value from that query.
    /// </summary>
    public class Requisicao
    {
        #region Propriedades
        public int CodigoCarteira { get; set; }
        public int CodigoCentroCusto { get; set; }
        public int CodigoCereais { get; set; }
        public int CodigoContaContabil { get; set; }
        public int CodigoContaGerencial { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoEntidade { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoFormaPagamento { get; set; }
        public int CodigoFuncionario { get; set; }
        public int CodigoLancamentoOrigem { get; set; }
        public int CodigoObra { get; set; }
        public int CodigoOperacao { get; set; }
        public int CodigoOrdemProducao { get; set; }
        public int CodigoOrdemServico { get; set; }
        public int CodigoOrigemDados { get; set; }
        public int CodigoPedido { get; set; }
        public int CodigoRequisicao { get; set; }
        public int CodigoStatus { get; set; }
        public int CodigoStatusSituacao { get; set; }
        public int CodigoTabelaContabil { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAutorizou { get; set; }
        public int CodigoUsuarioEditandoRegistro { get; set; }
        /// <summary>
        /// Keep this spelling and the alias CodigoUsuarioat in ObterSql in step when renaming
        /// either.
        /// </summary>
        public int CodigoUsuarioat { get; set; }
        public int CodigoVendedor { get; set; }
        public string MotivoNaoAutorizacao { get; set; }
        public string NumeroControle { get; set; }
        public string Observacao { get; set; }
        public string ObservacaoInterna { get; set; }
        public string DescricaoOrdemTrabalho { get; set; }
        public string Requisitante { get; set; }
        public DateTime DataAtualizacao { get; set; }
        public DateTime DataAutorizacao { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataEntrega { get; set; }
        /// <summary>
        /// Read from DT_HORA_LCTO as a full DateTime, so a date part comes with the time and is not
        /// stripped here.
        /// </summary>
        public DateTime HoraLancamento { get; set; }
        public int Itens { get; set; }
        /// <summary>
        /// An int read from NR_REGISTRO_BLOQUEADO_EDICAO rather than a bool, beside
        /// CodigoUsuarioEditandoRegistro; this class gives its values no meaning.
        /// </summary>
        public int RegistroBloqueadoEdicao { get; set; }
        public decimal ValorDescontoItem { get; set; }
        public decimal ValorMateriais { get; set; }
        public decimal ValorServicos { get; set; }
        public decimal ValorTotal { get; set; }
        /// <summary>
        /// Read from X_REQUISICAO_IMPRESSA; X-prefixed columns map to bool both here and in
        /// RequisicaoConfiguracao.
        /// </summary>
        public bool RequisicaoImpressa { get; set; }

        /// <summary>
        /// Builds the text in a fresh StringBuilder on every call, so it shares no state between
        /// calls and always returns the same query.
        /// </summary>
        public static string ObterSql()
        {
            var script = new StringBuilder();
            // The first column carries SELECT and each later line starts with a comma, so a new
            // column is one more ",COLUMN AS Property" line placed before FROM.
            script.AppendLine("SELECT CD_CARTEIRA AS CodigoCarteira");
            script.AppendLine("      ,CD_CENTRO_CUSTO AS CodigoCentroCusto");
            script.AppendLine("      ,CD_CEREAIS AS CodigoCereais");
            script.AppendLine("      ,CD_CONTA_CONTABIL AS CodigoContaContabil");
            script.AppendLine("      ,CD_CONTA_GERENCIAL AS CodigoContaGerencial");
            script.AppendLine("      ,CD_EMPRESA AS CodigoEmpresa");
            script.AppendLine("      ,CD_ENTIDADE AS CodigoEntidade");
            script.AppendLine("      ,CD_FILIAL AS CodigoFilial");
            script.AppendLine("      ,CD_FORMA_PAGAMENTO AS CodigoFormaPagamento");
            script.AppendLine("      ,CD_FUNCIONARIO AS CodigoFuncionario");
            script.AppendLine("      ,CD_LANCAMENTO_ORIGEM AS CodigoLancamentoOrigem");
            script.AppendLine("      ,CD_OBRA AS CodigoObra");
            script.AppendLine("      ,CD_OPERACAO AS CodigoOperacao");
            script.AppendLine("      ,CD_ORDEM_PRODUCAO AS CodigoOrdemProducao");
            script.AppendLine("      ,CD_ORDEM_SERVICO AS CodigoOrdemServico");
            script.AppendLine("      ,CD_ORIGEM_DADOS AS CodigoOrigemDados");
            script.AppendLine("      ,CD_PEDIDO AS CodigoPedido");
            script.AppendLine("      ,CD_REQUISICAO AS CodigoRequisicao");
            script.AppendLine("      ,CD_STATUS AS CodigoStatus");
            script.AppendLine("      ,CD_STATUS_SITUACAO AS CodigoStatusSituacao");
            script.AppendLine("      ,CD_TABELA_CONTABIL AS CodigoTabelaContabil");
            script.AppendLine("      ,CD_USUARIO AS CodigoUsuario");
            script.AppendLine("      ,CD_USUARIO_AUTORIZOU AS CodigoUsuarioAutorizou");
            script.AppendLine("      ,CD_USUARIO_EDITANDO_REGISTRO AS CodigoUsuarioEditandoRegistro");
            script.AppendLine("      ,CD_USUARIOAT AS CodigoUsuarioat");
            script.AppendLine("      ,CD_VENDEDOR AS CodigoVendedor");
            script.AppendLine("      ,DS_MOTIVO_NAO_AUTORIZACAO AS MotivoNaoAutorizacao");
            script.AppendLine("      ,DS_NRO_CONTROLE AS NumeroControle");
            script.AppendLine("      ,DS_OBS AS Observacao");
            script.AppendLine("      ,DS_OBS_INTERNA AS ObservacaoInterna");
            script.AppendLine("      ,DS_ORDEM_TRABALHO AS DescricaoOrdemTrabalho");
            script.AppendLine("      ,DS_REQUISITANTE AS Requisitante");
            script.AppendLine("      ,DT_ATUALIZACAO AS DataAtualizacao");
            script.AppendLine("      ,DT_AUTORIZACAO AS DataAutorizacao");
            script.AppendLine("      ,DT_CADASTRO AS DataCadastro");
            script.AppendLine("      ,DT_EMISSAO AS DataEmissao");
            script.AppendLine("      ,DT_ENTREGA AS DataEntrega");
            script.AppendLine("      ,DT_HORA_LCTO AS HoraLancamento");
            script.AppendLine("      ,NR_ITENS AS Itens");
            script.AppendLine("      ,NR_REGISTRO_BLOQUEADO_EDICAO AS RegistroBloqueadoEdicao");
            script.AppendLine("      ,VL_DESCONTO_ITEM AS ValorDescontoItem");
            script.AppendLine("      ,VL_MATERIAIS AS ValorMateriais");
            script.AppendLine("      ,VL_SERVICOS AS ValorServicos");
            script.AppendLine("      ,VL_TOTAL AS ValorTotal");
            script.AppendLine("      ,X_REQUISICAO_IMPRESSA AS RequisicaoImpressa");
            // AppendLine ends the text with a line break after the table name, so a caller can
            // concatenate WHERE or ORDER BY directly without adding whitespace.
            script.AppendLine("FROM TBL_REQUISICAO");

            // ToString turns the built text into a new string; the builder is discarded
            // afterwards.
            return script.ToString();
        }
        #endregion
    }
}
