/*
 * An unmapped holder that pairs a subgroup and a cost center with an optional CodigoContaGerencial
 * and two decimal amounts. Nothing here links ValorParcela to ValorVenda.
 */
namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class DadosDesdobramentoCustoPorSubgrupo
    {
        #region Propriedades
        public int CodigoSubgrupo { get; set; }
        public int CodigoCentroCusto { get; set; }
        public int? CodigoContaGerencial { get; set; }
        public decimal ValorParcela { get; set; }
        public decimal ValorVenda { get; set; }
        #endregion
    }
}
