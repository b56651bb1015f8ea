/*
 * Identifies integration service kinds by explicit numbers, so each member keeps its value if
 * members are reordered.
 */
namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores
{
    public enum TipoServicoIntegracao
    {
        /// <summary>
        /// These two take negative values, apart from the services numbered from 0.
        /// </summary>
        Nenhum = -2,
        AdminstradorIntegracao = -1,
        SEO = 0,
        Marca = 1,
        Categoria = 2,
        Produto = 3,
        ImagemProduto = 4,
        PrecoProduto = 5,
        EstoqueProduto = 6,
        PedidoImportacao = 7,
        PedidoExportacao = 8,
        FormaPagamento = 9,
        Cliente = 10,
        Promocoes = 11,
        /// <summary>
        /// No member has value 12, so casting 12 to this enum gives an unnamed value.
        /// </summary>
        TabelaPreco = 13,
        TabelaPrecoItem = 14,
        Pedido = 15,
        PedidoItem = 16,
        MotivoBloqueio = 17,
        NotaFiscal = 18,
        PluggTo = 19,
        PluggToProduto = 20,
        PluggToPedido = 21,
        EnvioPluggto = 22,
        IntegracoesPluggTo = 23,
        PedidoMercosCadastrado = 24
    }
}
