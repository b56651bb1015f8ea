using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    /// <summary>
    /// Maps the quote settings of one company and branch to TBL_CONFIGURACOES_ORCAMENTOS. No column
    /// is marked as primary key. The boolean columns switch on checks and behaviour that other code
    /// reads, such as the best due day, the wallet on instalments, typed cost and commission. They
    /// must never be null in the table, because bool cannot hold a database null.
    /// </summary>
    [Table(Name = "TBL_CONFIGURACOES_ORCAMENTOS")]
    public class ConfiguracaoOrcamento : IConfiguracaoFaturamento
    {
        /// <summary>
        /// Código identificador do registro.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO")]
        public int Codigo { get; set; }

        /// <summary>
        /// Código da Empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Código da Filial.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Se valida a melhor data pediodo, que todas
        /// as parcelas sejam vencidas em datas validas para esse periodo.
        /// </summary>        
        [Column(Name = "X_VALIDAR_MELHOR_DIA_FORMA_PAGAMENTO")]
        public bool ValidarMelhorDiaFormaPagamento { get; set; }

        /// <summary>
        /// Se valida se a carteira da forma de pagemnto e a mesma da carteira selecionada
        /// para a parcela.
        /// </summary>        
        [Column(Name = "X_VALIDAR_CARTEIRA_FORMA_PAGAMENTO")]
        public bool ValidarCarteiraFormaPagamento { get; set; }

        /// <summary>
        /// Se habilita utiliza valor unitario digitado em logistica no modulo faturamento 
        /// para gerar movimentação de estoque.
        /// </summary>        
        [Column(Name = "X_UTILIZAR_VL_CUSTO_DIGITADO")]
        public bool UtilizaCustoDigitado { get; set; }

        /// <summary>
        /// Se habilita comissao na configuracao.
        /// </summary>        
        [Column(Name = "X_HABILITAR_COMISSAO")]
        public bool HabilitaComissao { get; set; }
    }
}
