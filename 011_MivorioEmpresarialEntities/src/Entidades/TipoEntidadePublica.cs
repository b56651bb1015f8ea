/*
 * Public-entity setting: default configuration (0), public entity (1) or cooperative (2).
 */
namespace Mivorio.Empresarial.Entities.Entidades
{
    public enum TipoEntidadePublica
    {
        ConfiguracaoPadrao = 0,
        EntidadePublica = 1,
        Cooperativa = 2
    }
}
