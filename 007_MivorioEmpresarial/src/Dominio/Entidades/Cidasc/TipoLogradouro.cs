/*
 * Maps one entry under the JSON keys idTipoLogradouro and nmTipoLogradouro, which the property
 * names repeat, and shows them as grid columns Código then Tipo Logradouro.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations; //Atributo para dar nome aos títulos dos campos do grid
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class TipoLogradouro
    {
        [Display(Order = 0)]
        [DisplayName("Código")]
        [JsonPropertyAttribute("idTipoLogradouro")]
        public int idTipoLogradouro { get; set; }
        [Display(Order = 1)]
        [DisplayName("Tipo Logradouro")]
        [JsonPropertyAttribute("nmTipoLogradouro")]
        public string nmTipoLogradouro { get; set; }
    }
}
