/*
 * Numero and Versao strings, with the same shape as IdentificacaoDuimpRespostaApi.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificadorDuimpCover
    {
        public string Numero { get; set; }
        public string Versao { get; set; }
    }
}
