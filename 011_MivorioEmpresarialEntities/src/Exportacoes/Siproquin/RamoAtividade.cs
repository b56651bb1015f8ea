/*
 * Siproquim activity branches numbered 1 to 7: national or international trade, production,
 * transformation, consumption, manufacturing and transport.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin
{
    public enum RamoAtividade
    {
        ComercializacaoNacional = 1,
        ComercializacaoInternacional = 2,
        Producao = 3,
        Transformacao = 4,
        Consumo = 5,
        Fabricacao = 6,
        Transporte = 7
    }
}
