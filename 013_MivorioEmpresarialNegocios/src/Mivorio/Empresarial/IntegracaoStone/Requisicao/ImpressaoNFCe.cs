using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoStone.Requisicao
{
    /// <summary>
    /// Imagem (base64) da nota que o terminal imprime depois do pagamento do pedido.
    /// </summary>
    public class ImpressaoNFCe
    {
        [JsonProperty("type")]
        public string Tipo { get; set; }

        [JsonProperty("size_v")]
        public int TamanhoVertical { get; set; }

        [JsonProperty("size_h")]
        public int TamanhoHorizontal { get; set; }

        [JsonProperty("format")]
        public string Formato { get; set; }

        [JsonProperty("content")]
        public string Conteudo { get; set; }
    }
}
