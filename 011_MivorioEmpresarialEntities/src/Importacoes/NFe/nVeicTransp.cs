/*
 * Transport vehicle's state and plate, kept as strings.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nVeicTransp
    {
        public string UF { get; set; }
        public string Placa { get; set; }
    }
}
