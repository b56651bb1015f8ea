/*
 * Siproquim exit kinds: 0 for none, then sale, transfer, returns of stored or industrialized
 * goods, donation, remittances, export and ContaEOrdem, numbered 1 to 10.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    public enum MovimentacaoSaida
    {
        Nenhum = 0,
        Venda = 1,
        Transferencia = 2,
        DevolucaoRetornoProdutoArmazenado = 3,
        DevolucaoRetornoProdutoIndustrializado = 4,
        Doacao = 5,
        RemessaPorArmazenagem = 6,
        RemessaProdutoParaIndustrializacao = 7,
        OutrasRemessas = 8,
        Exportacao = 9,
        ContaEOrdem = 10
    }
}
