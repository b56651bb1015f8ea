/*
 * Two environment codes: Producao is 0 and Homologacao is 1.
 */
namespace Mivorio.Empresarial.Design.ViewModels.Agco.Enum
{
    public enum AmbienteEnum
    {
        Producao = 0,
        Homologacao = 1,
    }
}
