/*
 * Adds the entity code to the base posting contract.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface ILancamentoEntidade : ILancamentoBase
    {
        //QU/QM - CD_ENTIDADE
        int CodigoEntidade { get; set; }
    }
}
