/*
 * Whether a productive unit is an entry (1) or an exit (2).
 */
namespace Mivorio.Empresarial.Entities.Cereais.Enumeradores
{
    public enum TipoUnidadeProdutiva
    {
        Entrada = 1,
        Saida = 2,
    }
}
