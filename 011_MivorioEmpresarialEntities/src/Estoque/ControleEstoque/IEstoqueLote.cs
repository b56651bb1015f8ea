using System;

namespace Mivorio.Empresarial.Entities.Estoque.ControleEstoque
{
    /// <summary>
    /// Stock posting tied to a lot with its entry and expiry dates.
    /// </summary>
    public interface IEstoqueLote : IEstoque
    {
        /// <summary>
        /// Código em nossa tabela da tabela de lote
        /// </summary>
        int CodigoLote { get; set; }
        /// <summary>
        /// Both dates are nullable because a lot may have none.
        /// </summary>
        DateTime? DataEntrada { get; set; }
        DateTime? DataVencimento { get; set; }
        decimal QuantidadeLote { get; set; }
    }
}
