namespace Mivorio.Empresarial.Entities.Estoque.ControleEstoque
{
    /// <summary>
    /// Stock per warehouse, on top of the lot and base stock data.
    /// </summary>
    public interface IEstoqueAlmoxarifado: IEstoque, IEstoqueLote
    {
        /// <summary>
        /// Código em nossa tabela do almoxarifado
        /// </summary>
        int CodigoAlmoxarifado { get; set; }
        /// <summary>
        /// Quantidade total do item em questão neste almoxarifado
        /// </summary>
        decimal QuantidadeAlmoxarifado { get; set; }
        /// <summary>
        /// Quantidade na data em questão para o lote e almoxarifado em questão
        /// </summary>
        decimal QuantidadeLoteAlmoxarifado { get; set; }
    }
}
