/*
 * Adds the customer wallet code to a posting tied to an entity.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface ILancamentoCarteira: ILancamentoEntidade
    {
        //QU/QM - CD_CARTEIRACLIENTE
        int CodigoCarteira { get; set; }
    }
}
