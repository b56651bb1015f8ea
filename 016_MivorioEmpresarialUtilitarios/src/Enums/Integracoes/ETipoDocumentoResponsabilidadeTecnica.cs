/*
 * Kind of technical-responsibility document: Art is zero, Trt is one.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Integracoes
{
    public enum ETipoDocumentoResponsabilidadeTecnica
    {
        Art = 0,
        Trt = 1
    }
}
