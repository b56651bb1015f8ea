using Newtonsoft.Json;

namespace Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido
{
    /// <summary>
    /// Pedido enviado à API de pedidos da Stone: em aberto, listado no terminal (POS) até ser pago
    /// ou fechado. Valores em centavos.
    /// </summary>
    public class Pedido
    {
        [JsonProperty("customer")]
        public Cliente Cliente { get; set; }

        [JsonProperty("closed")]
        public bool Fechado { get; set; }

        [JsonProperty("items")]
        public System.Collections.Generic.List<Item> Itens { get; set; }

        [JsonProperty("poi_payment_settings")]
        public PagamentoPOI PagamentoPOI { get; set; }
    }

    public class Cliente
    {
        [JsonProperty("name")]
        public string Nome { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }

    public class Item
    {
        [JsonProperty("description")]
        public string Descricao { get; set; }

        [JsonProperty("quantity")]
        public int Quantidade { get; set; }

        [JsonProperty("amount")]
        public long Resultado { get; set; }
    }

    /// <summary>
    /// Configuração do pagamento no terminal: os terminais (números de série) que o listam e o
    /// meio de pagamento.
    /// </summary>
    public class PagamentoPOI
    {
        [JsonProperty("visible")]
        public string Visivel { get; set; }

        [JsonProperty("devices_serial_number")]
        public string[] NumeroSerialDispositivo { get; set; }

        [JsonProperty("print_order_receipt")]
        public bool ImprimirPedidoRecibo { get; set; }

        [JsonProperty("display_name")]
        public string NomeExibicao { get; set; }

        [JsonProperty("payment_setup")]
        public PagamentoPOIConfiguracao POIConfiguracao { get; set; }
    }

    public class PagamentoPOIConfiguracao
    {
        [JsonProperty("type")]
        public string Tipo { get; set; }

        [JsonProperty("installments")]
        public int QuantidadeParcelas { get; set; }

        [JsonProperty("installment_type")]
        public string TipoParcelamento { get; set; }
    }

    /// <summary>
    /// Metadados do pedido no formato anterior da integração (terminais e meio de pagamento).
    /// </summary>
    public class Metadados
    {
        [JsonProperty("showOrderReceipt")]
        public bool ImpressaoReciboPedido { get; set; }

        [JsonProperty("terminals")]
        public string Terminais { get; set; }

        [JsonProperty("transactionType")]
        public string TransactionType { get; set; }

        [JsonProperty("installmentType")]
        public string TipoParcela { get; set; }

        [JsonProperty("installments")]
        public int Parcelas { get; set; }

        [JsonProperty("displayName")]
        public string NomeExibicaoPedido { get; set; }
    }

    /// <summary>
    /// O pedido criado, como a API o devolve.
    /// </summary>
    public class RetornoPedido
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
