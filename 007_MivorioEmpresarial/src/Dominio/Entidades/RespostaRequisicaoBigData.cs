/*
 * JSON reply wrapper: codBancoCentral fills Sucesso, and data stays untyped in Dados.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class RespostaRequisicaoBigData
    {
        [JsonProperty(PropertyName = "codBancoCentral")]
        public bool Sucesso;

        [JsonProperty(PropertyName = "data")]
        public object Dados;
    }
}
