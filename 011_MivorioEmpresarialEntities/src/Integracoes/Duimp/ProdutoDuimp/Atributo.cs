/*
 * One product attribute as a name string and a value string.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ProdutoDuimp
{
    using Newtonsoft.Json;

    public class Atributo
    {
        /// <summary>
        /// C# forbids a member with the same name as its enclosing type, so the atributo key gets a
        /// doubled name.
        /// </summary>
        [JsonProperty("atributo")]
        public string AtributoAtributo { get; set; }

        [JsonProperty("valor")]
        public string Valor { get; set; }
    }
}
