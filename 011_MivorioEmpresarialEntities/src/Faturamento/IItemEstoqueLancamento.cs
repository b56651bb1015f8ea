namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IItemEstoqueLancamento : IItemLancamento
    {
        /// <summary>
        /// Usado para referência, deve estar preenchido antes de realizar o cadastro na classe especialista
        /// </summary>
        int? CodigoLote { get; set; }
        /// <summary>
        /// Null when the item is not tied to a warehouse.
        /// </summary>
        int? CodigoAlmoxarifado { get; set; }
    }
}
