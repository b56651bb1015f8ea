/*
 * Holds a customer's productive unit: city, state, description and producer registration, all as
 * plain strings with no validation attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class UnidadeProdutivaCliente
    {
        public string Cidade { get; set; }
        public string Uf { get; set; }
        public string Descricao { get; set; }
        public string InscricaoProdutor { get; set; }
    }
}
