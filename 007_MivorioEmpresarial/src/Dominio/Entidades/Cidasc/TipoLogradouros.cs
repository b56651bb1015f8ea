/*
 * Wraps the list of TipoLogradouro entries found under the JSON key tipos.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class TipoLogradouros
    {
        [JsonProperty("tipos")]
        public List<TipoLogradouro> tipos { get; set; }
    }
}
