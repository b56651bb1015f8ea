namespace Mivorio.Empresarial.Dominio.Entidades.Flex.LancamentoItem
{
    /// <summary>
    /// Item line of a sale checked against the variation balance.
    /// </summary>
    public class LancamentoItem
    {
        #region Propriedades

        public int? CodigoIdentificacao { get; set; }

        public int CodigoItem { get; set; }

        public int CodigoLancamento { get; set; }

        public int CodigoProduto { get; set; }

        public int? CodigoVendedor { get; set; }

        public decimal Quantidade { get; set; }

        /// <summary>
        /// Marks a promotional price, kept so promotional items can be told apart from others.
        /// </summary>
        public bool ValorVendaPromocional { get; set; }

        public decimal ValorTotal { get; set; }

        #endregion Propriedades
    }
}
