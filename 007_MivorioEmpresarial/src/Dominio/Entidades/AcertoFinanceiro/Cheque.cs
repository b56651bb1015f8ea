/*
 * Describes one cheque: its current accounts, accounting history and account, operation, branch,
 * entry and document codes, face value, monthly interest and fine, and total balance.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
    public class Cheque
    {
        #region Propriedades
        /// <summary>
        /// Nullable, unlike CodigoContaCorrenteEntrada, so null marks a cheque with no current
        /// account set; read Value only after checking HasValue.
        /// </summary>
        public int? CodigoContaCorrente { get; set; } 
        public int CodigoContaCorrenteEntrada { get; set; }
        public int CodigoHistoricoContabil { get; set; } 
        public int CodigoEmpresa { get; set; } 
        public int CodigoFilial { get; set; } 
        public int CodigoLancamento { get; set; } 
        public int NumeroDocumento { get; set; } 
        public string Observacao { get; set; }
        public decimal ValorCheque { get; set; } 
        public decimal ValorJurosMensal { get; set; } 
        public decimal ValorMultaMensal { get; set; } 
        public decimal ValorSaldoTotal { get; set; }
        public int CodigoOperacao { get; set; } 
        public int CodigoContaContabil { get; set; } 
        #endregion
    }
}
