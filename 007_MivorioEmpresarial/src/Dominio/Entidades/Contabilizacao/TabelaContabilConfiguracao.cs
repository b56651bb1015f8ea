using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.Dominio.Entidades.Contabilizacao
{
    /// <summary>
    /// Armazena as informações que se encontram na tabela TBL_CONTABIL_TABELA_CONTABIL com base no id da tabela contábil.
    /// </summary>
    public sealed class TabelaContabilConfiguracao
    {
        /// <summary>
        /// Código da conta contábil de crédito.
        /// </summary>
        public int? CodigoContaContabilCredito { get; set; }
        
        /// <summary>
        /// Código da conta contábil de débito.
        /// </summary>
        public int? CodigoContaContabilDebito { get; set; }

        /// <summary>
        /// Código do histórico contábil.
        /// </summary>
        public int CodigoHistoricoContabil { get; set; }
        
        /// <summary>
        /// Descrição do histórico contábil.
        /// </summary>
        public string DescricaoHistoricoContabil { get; set; }
        
        /// <summary>
        /// Tipo de origem da conta contábil de crédito.
        /// </summary>
        public OrigemCreditoDebitoContabilizacao OrigemContaContabilCredito { get; set; }

        /// <summary>
        /// Tipo de origem da conta contábil de débito.
        /// </summary>
        public OrigemCreditoDebitoContabilizacao OrigemContaContabilDebito { get; set; }

        /// <summary>
        /// Regra.
        /// </summary>
        public string Regra { get; set; }
    }
}
