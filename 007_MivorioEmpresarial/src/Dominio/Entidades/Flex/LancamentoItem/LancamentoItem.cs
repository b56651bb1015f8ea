/*
 * Describes one item of a flex-balance source launch and serves as the base for the readers of
 * each source. Criar maps an OrigemSaldoFlex value to a subclass in Servico.Flex, and callers then
 * read through ObterLancamento or ObterLancamentos on that instance, which dispatch to the
 * subclass overrides. The base class itself cannot read anything.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex.LancamentoItem
{
    public class LancamentoItem
    {
        #region Propriedades

        public int? CodigoIdentificacao { get; set; }

        public int CodigoItem { get; set; }

        public int CodigoLancamento { get; set; }

        public int CodigoProduto { get; set; }

        public int? CodigoVendedor { get; set; }

        public decimal Quantidade { get; set; }

        public bool ValorProdutoPromocional { get; set; }

        public decimal ValorTotal { get; set; }

        #endregion Propriedades

        #region Métodos

        // Um item lido do banco é desta classe; cada origem lê os seus pelas sobrescritas em Servico.Flex.

        /// <summary>
        /// Leitor dos itens do lançamento de cada origem de saldo; uma origem sem leitor gera FlexException.
        /// </summary>
        public static LancamentoItem Criar(Enumerador.OrigemSaldoFlex origem)
        {
            // Each call returns a new instance; e.g. Criar(OrigemSaldoFlex.Pedido) yields a
            // LancamentoItemPedido typed as LancamentoItem, so a later ObterLancamentos call runs
            // that subclass's override.
            switch (origem)
            {
                case Enumerador.OrigemSaldoFlex.NotaFaturamento:
                    return new Servico.Flex.LancamentoItemNotaFaturamento();
                case Enumerador.OrigemSaldoFlex.Orcamento:
                    return new Servico.Flex.LancamentoItemOrcamento();
                case Enumerador.OrigemSaldoFlex.OrdemServico:
                    return new Servico.Flex.LancamentoItemOrdemServico();
                case Enumerador.OrigemSaldoFlex.Pedido:
                    return new Servico.Flex.LancamentoItemPedido();
                case Enumerador.OrigemSaldoFlex.PreVenda:
                    return new Servico.Flex.LancamentoItemPreVenda();
                // Reached for any value not listed above, including integers cast to the enum that
                // have no named member.
                default:
                    throw new Excecoes.FlexException("Origem de saldo inexistente");
            }
        }

        /// <summary>
        /// Fallback when a bare LancamentoItem or a subclass without an override is asked for one
        /// item; it throws with the same message as Criar's default case.
        /// </summary>
        public virtual LancamentoItem ObterLancamento(int codigoIdentificacao) => throw new Excecoes.FlexException("Origem de saldo inexistente");

        /// <summary>
        /// Not an iterator, so the exception is thrown at the call itself rather than when the
        /// result is first enumerated.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<LancamentoItem> ObterLancamentos(int codigoLancamento) => throw new Excecoes.FlexException("Origem de saldo inexistente");

        #endregion Métodos
    }
}
