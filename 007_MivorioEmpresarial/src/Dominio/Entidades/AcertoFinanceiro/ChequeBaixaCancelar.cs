/*
 * Identifies a cheque write-off to cancel by its movement item, entry and transfer codes.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class ChequeBaixaCancelar
	{
        #region Propriedades
        public int CodigoItemMovimentacao { get; set; }
        public int CodigoLancamento { get; set; } 
        public int CodigoTransferencia { get; set; }
        #endregion
    }
}
