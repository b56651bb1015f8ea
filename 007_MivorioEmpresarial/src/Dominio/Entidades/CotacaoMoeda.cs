/*
 * Shapes one currency quote for Json.NET, which maps the JSON keys named in each JsonProperty to
 * and from these public fields; DataCotacao stays an unparsed string.
 */
using Newtonsoft.Json;
using RestSharp.Deserializers;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class CotacaoMoeda
    {
        [JsonProperty(PropertyName = "codBancoCentral")]
        public string CodigoMoedaBancoCentral;    
        [JsonProperty(PropertyName = "compra")]
        public decimal ValorCompra;
        [JsonProperty(PropertyName = "venda")]
        public decimal ValorVenda;
        [JsonProperty(PropertyName = "dataCotacao")]
        public string DataCotacao;
    }
}
