/*
 * Nenhum is 0, so a default-initialised value reads as Nenhum.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums
{
    public enum EStatusReceituarioTransmissao
    {
        Nenhum = 0,

        Pendente = 1,

        Integrado = 2,

        Cancelado = 3
    }
}
