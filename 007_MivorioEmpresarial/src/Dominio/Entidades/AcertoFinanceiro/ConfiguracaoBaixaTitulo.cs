/*
 * Pairs the accounting account and history codes applied when a title is written off.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class ConfiguracaoBaixaTitulo
	{
        #region Propriedades
        public int CodigoContaContabil { get; set; } 
        public int CodigoHistorico { get; set; }
        #endregion
    }
}
