/*
 * Base contract for configurations scoped to a company and branch and identified by their own
 * code.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IConfiguracao
    {
        int Codigo { get; set; }
        int CodigoEmpresa { get; set; }
        int CodigoFilial { get; set; }
    }
}
