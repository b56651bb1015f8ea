/*
 * Pairs a TEF menu option's index, stored as a string, with its description.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class OpcaoMenuTef
    {
        public string IndiceOpcao { get; set; }
        public string DescricaoOpcao { get; set; }
    }
}
