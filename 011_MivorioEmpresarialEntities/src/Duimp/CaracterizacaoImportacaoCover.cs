/*
 * Same two string fields, Indicador and Ni, as CaracterizacaoImportacaoConsultaItemCover.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CaracterizacaoImportacaoCover
    {
        public string Indicador { get; set; }
        public string Ni { get; set; }
    }
}
