/*
 * Settings for change: entry and exit accounting accounts, a current account, a history code and
 * LimiteTroco, which stays zero when unset.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class ConfiguracaoTroco
	{
        #region Propriedades
        public int CodigoContaContabil { get; set; }
        public int CodigoContaContabilSaida { get; set; } 
        public int CodigoContaCorrente { get; set; } 
        public int CodigoHistoricoContabil { get; set; }
        public decimal LimiteTroco { get; set; }
        #endregion
    }
}
