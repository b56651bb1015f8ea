/*
 * One inventory row: average cost and stock quantity at a position, a material and reference, Seq
 * and Cst, and two pairs of company and branch codes, the plain pair and a suffixed pair, kept
 * side by side.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.IntegracaoTributario
{
	public class InventarioH020
	{
        #region Propridades
        public decimal ValorCustoMedioPosicao { get; set; } 
        public decimal NrEstoquePosicao { get; set; } 
        public int CodigoEmpresa { get; set; } 
        public int CodigoFilial { get; set; } 
        public int CodigoFilialMivorio { get; set; } 
        public int CodigoEmpresaMivorio { get; set; } 
        public int CodigoMaterial { get; set; } 
        public int CodigoReferencia { get; set; } 
        public int Seq { get; set; } 
        public int Cst { get; set; }
        #endregion
    }
}
