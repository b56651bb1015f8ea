/*
 * Implicit values 0 to 2 follow declaration order, so reordering the members changes stored
 * values.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoLancamentoImpostoServico
    {
        NOTA_FATURAMENTO,
        PEDIDO,
        ORCAMENTO      
    }
}
