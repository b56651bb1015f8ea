/*
 * One installment of an imported invoice, linked by nChave. Its number, due date and amount stay
 * unparsed strings.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nDuplicata
    {
        public string nChave { get; set; }
        public string nDup { get; set; }
        public string dVenc { get; set; }
        public string vDup { get; set; }
    }
}
