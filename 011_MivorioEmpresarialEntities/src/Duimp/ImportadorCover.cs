/*
 * Holds TipoImportador and Ni strings for IdentificacaoDuimpConsultaCover.Importador.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ImportadorCover
    {
        public string TipoImportador { get; set; }
        public string Ni { get; set; }
    }
}
