/*
 * Notification kinds; AvisoCondicoes and AvisoComercial take the implicit values 3 and 4.
 */
namespace Mivorio.Empresarial.Entities.NotificacaoForm
{
    public enum TipoNotificacao
    {
        Sucesso = 0,
        Aviso = 1,
        Erro = 2,
        AvisoCondicoes,
        AvisoComercial
    }
}
