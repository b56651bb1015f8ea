/*
 * Siproquim entry kinds: 0 for none, then purchase, transfer, donation, stored goods,
 * industrialized goods, goods for industrialization, other receipts, import and ContaEOrdem,
 * numbered 1 to 9.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes
{
    public enum MovimentacaoEntrada
    {
        Nenhum = 0,
        Compra = 1,
        RecebimentoTranferencia = 2,
        RecebimentoDoacao = 3,
        RecebimentoProdutoArmazenado = 4,
        RecebimentoProdutoIndustrializado = 5,
        RecebimentoProdutoParaIndustrializacao = 6,
        OutrosRecebimentos = 7,
        Importacao = 8,
        ContaEOrdem = 9,
    }
}
