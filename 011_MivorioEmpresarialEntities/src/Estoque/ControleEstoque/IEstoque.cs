using System;

namespace Mivorio.Empresarial.Entities.Estoque.ControleEstoque
{
    /// <summary>
    /// One stock posting for an item in a company and branch.
    /// </summary>
    public interface IEstoque
    {
        /// <summary>
        /// Chave para referenciar de quem o estoque em questão pertence
        /// </summary>
        int CodigoLancamento { get; set; }
        /// <summary>
        /// Referencia do dado origem
        /// </summary>
        int CodigoOrigem { get; set; }
        /// <summary>
        /// Código em nossa tabela do item master
        /// </summary>
        int CodigoItem { get; set; }
        int CodigoEmpresa { get; set; }
        int CodigoFilial { get; set; }
        DateTime DataLancamento { get; set; }
        /// <summary>
        /// Entry and exit are kept in separate fields; the balance is entries minus exits.
        /// </summary>
        decimal QuantidadeEntrada { get; set; }
        decimal QuantidadeSaida { get; set; }
    }
}
