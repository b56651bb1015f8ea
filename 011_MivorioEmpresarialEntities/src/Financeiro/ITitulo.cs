using Mivorio.Empresarial.Entities.Faturamento;
using System;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    /// <summary>
    /// Combines the base entity, entry and movement contracts with the title's own fields.
    /// </summary>
    public interface ITitulo : IEntidadeBase, ILancamentoBase, IMovimentacao
    {
        /// <summary>
        /// Obtem ou define a observação do pagamento.
        /// </summary>
        string Referente { get; set; }
        /// <summary>
        /// Obtem ou define a referência do titulo quando lançado pelo faturamento, ou o número de documento quando lançado manualmente.
        /// </summary>
        string NumeroDocumento { get; set; }
        /// <summary>
        /// Obtem ou define a data de lançamento do titulo.
        /// </summary>
        DateTime DataLancamento { get; set; }
        /// <summary>
        /// Obtém ou define o código da filial.
        /// </summary>
        int CodigoFilial { get; set; }
        /// <summary>
        /// Obtem ou define o código da empresa.
        /// </summary>
        int CodigoEmpresa { get; set; }
        /// <summary>
        /// Obtem ou define o código da pessoa/cliente.
        /// </summary>
        int CodigoEntidade { get; set; }
    }
}
