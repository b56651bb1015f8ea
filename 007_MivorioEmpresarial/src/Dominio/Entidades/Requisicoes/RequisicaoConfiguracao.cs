/*
 * Maps one row of TBL_CONFIGURACOES_REQUISICAO, the requisition settings, and supplies the SELECT
 * that reads it. Each column alias equals a property name, so a name-matching mapper can fill the
 * object from ObterSql's result. The query reads every row with no filter, so any WHERE must be
 * appended after the final FROM line. Column prefixes set the types: CD and NR give int, DT
 * DateTime and X bool.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades.Requisicoes
{
	/// <summary>
	/// Every property has one matching aliased column in ObterSql; keep both lists in step when
	/// adding or renaming a setting.
	/// </summary>
	public class RequisicaoConfiguracao
	{
        #region Propriedades
        public int CodigoCarteira { get; set; } 
        public int CodigoClientePadrao { get; set; } 
        public int CodigoConfiguracao { get; set; } 
        public int CodigoEmpresa { get; set; } 
        public int CodigoFilial { get; set; } 
        public int CodigoFormaPagamento { get; set; } 
        public int CodigoFrete { get; set; } 
        public int CodigoPrazoEntrega { get; set; } 
        public int CodigoStatusSituacao { get; set; } 
        public int CodigoUsuario { get; set; } 
        public int CodigoUsuarioAt { get; set; } 
        public int CodigoVendedorPadrao { get; set; } 
        public DateTime DataAtualizacao { get; set; } 
        public DateTime DataCadastro { get; set; } 
        /// <summary>
        /// These three NR columns are read as int, not bool, so they can hold more than two values;
        /// this class attaches no meaning to any of them.
        /// </summary>
        public int ConfiguracaoValorUnitario { get; set; } 
        public int GerarProdutosFichaTecnica { get; set; } 
        public int TelaRequisicaoAbrir { get; set; }
        public bool AbrirCustoAutomaticamente { get; set; } 
        public bool CalcularCustoMedio { get; set; } 
        public bool EmitirSomAlertaRequisicaoPendente { get; set; } 
        public bool ExibirConsultaEstoqueLotes { get; set; } 
        public bool GerarItemOrdemServicoVinculada { get; set; } 
        public bool GerarLancamentoContabil { get; set; } 
        public bool GravarItensPesquisa { get; set; } 
        public bool HabilitarDescontoJanelaGravarItens { get; set; } 
        /// <summary>
        /// Read from X_METODO_CUSTO_OPERACOES_SAIDA as a bool even though the name suggests a
        /// method choice; only true and false can be stored.
        /// </summary>
        public bool MetodoCustoOperacoesSaida { get; set; } 
        public bool ObrigaContaContabil { get; set; } 
        public bool ValidaEstoque { get; set; }

        /// <summary>
        /// Builds the query fresh on every call in a local StringBuilder and returns identical text
        /// each time.
        /// </summary>
        public static string ObterSql()
        {
            var script = new StringBuilder();
            // Unlike Requisicao.ObterSql, commas here trail each line; a new column goes before
            // FROM, and the line above it must then gain a comma.
            script.AppendLine("SELECT CD_CARTEIRA AS CodigoCarteira,");
            script.AppendLine("   CD_CLIENTE_PADRAO AS CodigoClientePadrao,");
            script.AppendLine("   CD_CONFIGURACAO AS CodigoConfiguracao,");
            script.AppendLine("   CD_EMPRESA AS CodigoEmpresa,");
            script.AppendLine("   CD_FILIAL AS CodigoFilial,");
            script.AppendLine("   CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
            script.AppendLine("   CD_FRETE AS CodigoFrete,");
            script.AppendLine("   CD_PRAZO_ENTREGA AS CodigoPrazoEntrega,");
            script.AppendLine("   CD_STATUS_SITUACAO AS CodigoStatusSituacao,");
            script.AppendLine("   CD_USUARIO AS CodigoUsuario,");
            script.AppendLine("   CD_USUARIOAT AS CodigoUsuarioAt,");
            script.AppendLine("   CD_VENDEDOR_PADRAO AS CodigoVendedorPadrao,");
            script.AppendLine("   DT_ATUALIZACAO AS DataAtualizacao,");
            script.AppendLine("   DT_CADASTRO AS DataCadastro,");
            script.AppendLine("   NR_CONFIGURACAO_VALOR_UNITARIO AS ConfiguracaoValorUnitario,");
            script.AppendLine("   NR_GERAR_PRODUTOS_FICHA_TECNICA AS GerarProdutosFichaTecnica,");
            script.AppendLine("   NR_TELA_REQUISICAO_ABRIR AS TelaRequisicaoAbrir,");
            script.AppendLine("   X_ABRIR_CUSTO_AUTOMATICAMENTE AS AbrirCustoAutomaticamente,");
            script.AppendLine("   X_CALCULAR_CUSTO_MEDIO AS CalcularCustoMedio,");
            script.AppendLine("   X_EMITIR_SOM_ALERTA_REQUISICAO_PENDENTE AS EmitirSomAlertaRequisicaoPendente,");
            script.AppendLine("   X_EXIBIR_CONSULTA_ESTOQUE_LOTES AS ExibirConsultaEstoqueLotes,");
            script.AppendLine("   X_GERAR_ITEM_ORDEM_SERVICO_VINCULADA AS GerarItemOrdemServicoVinculada,");
            script.AppendLine("   X_GERAR_LANCAMENTO_CONTABIL AS GerarLancamentoContabil,");
            script.AppendLine("   X_GRAVAR_ITENS_PESQUISA AS GravarItensPesquisa,");
            script.AppendLine("   X_HABILITAR_DESCONTO_JANELA_GRAVAR_ITENS AS HabilitarDescontoJanelaGravarItens,");
            script.AppendLine("   X_METODO_CUSTO_OPERACOES_SAIDA AS MetodoCustoOperacoesSaida,");
            script.AppendLine("   X_OBRIGA_CONTA_CONTABIL AS ObrigaContaContabil,");
            // The last column has no trailing comma because FROM follows; the text ends with a
            // line break, so a WHERE can be appended directly.
            script.AppendLine("   X_VALIDA_ESTOQUE AS ValidaEstoque");
            script.AppendLine("FROM TBL_CONFIGURACOES_REQUISICAO");

            return script.ToString();
        }
        #endregion
    }
}
