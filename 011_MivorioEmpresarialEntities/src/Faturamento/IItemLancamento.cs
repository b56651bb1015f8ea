namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// An item line inside a posting, referenced back through CodigoLancamento.
    /// </summary>
    public interface IItemLancamento
    {
        int CodigoItem { get; set; }
        /// <summary>
        /// Usado para referência, deve estar preenchido antes de realizar o cadastro na classe especialista
        /// </summary>
        long CodigoMaterial { get; set; }
        int CodigoLancamento { get; set; }
        /// <summary>
        /// Quantity of the item in this posting.
        /// </summary>
        decimal Quantidade { get; set; }
    }
}
