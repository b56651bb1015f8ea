/*
 * Maps an error response body: a message, a loosely typed error list and an internal code.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class DuimpRetornoErro
    {
        public string message { get; set; }
        public List<object> errors { get; set; }

        /// <summary>
        /// The key contains a hyphen, which no C# identifier can hold, so it is mapped explicitly.
        /// </summary>
        [JsonProperty("internal-code")]
        public string internalcode { get; set; }
    }
}
