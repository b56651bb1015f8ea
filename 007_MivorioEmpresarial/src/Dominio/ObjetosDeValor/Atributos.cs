/*
 * Holds six values as plain strings, including dates and the amount, so any parsing is left to the
 * code that uses them.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class Atributos
    {
        public string DataVencimento { get; set; }
        public string DataCompetencia { get; set; }
        public string DataPublicacao { get; set; }
        public string Colaborador { get; set; }
        public string Valor { get; set; }
        public string TipoCalculo { get; set; }
    }
}
