using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoStone.Entidades.Conta
{
    /// <summary>
    /// Ativação do Stone Code da conta para a integração com os terminais.
    /// </summary>
    public class AtivacaoConta
    {
        [JsonProperty("stone_settings")]
        public ConfiguracoesStone ConfiguracoesStone { get; set; }
    }

    public class ConfiguracoesStone
    {
        [JsonProperty("stone_code")]
        public string CodigoStone { get; set; }

        [JsonProperty("enabled")]
        public bool Habilitado { get; set; }

        [JsonProperty("integration_settings")]
        public ConfiguracaoIntegracao ConfiguracaoIntegracao { get; set; }
    }

    /// <summary>
    /// Fluxo do terminal: "order_selection" (lista os pedidos abertos) ou "direct_payment".
    /// </summary>
    public class ConfiguracaoIntegracao
    {
        [JsonProperty("payment_type")]
        public string TipoPagamento { get; set; }

        [JsonProperty("printer_integration_enabled")]
        public bool IntegracaoImpressoraHabilitada { get; set; }
    }
}
