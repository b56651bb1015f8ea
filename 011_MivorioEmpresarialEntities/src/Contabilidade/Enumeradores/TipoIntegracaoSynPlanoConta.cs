/*
 * Whether a chart-of-accounts integration targets a person (1) or a supplier (2).
 */
namespace Mivorio.Empresarial.Entities.Contabilidade.Enumeradores
{
    public enum TipoIntegracaoSynPlanoConta
    {
        Pessoa = 1,
        Fornecedor = 2
    }
}
