/*
 * Holds an Indicador and an Ni, both strings that default to null.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CaracterizacaoImportacaoConsultaItemCover
    {
        public string Indicador { get; set; }
        public string Ni { get; set; }
    }
}
