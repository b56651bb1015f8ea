/*
 * Turns ERP order, invoice, stock and XML updates into calls on the hub's REST resources. Each
 * public method picks a verb, a path under orders or skus and a body, then hands them to Enviar,
 * which opens one HttpClient, gets a fresh token from ObterToken and sends the request with it.
 * Order statuses travel as the text of their Description attribute: Descricao reads it for the
 * status-only update, and DescricaoConverter reads it when an Invoice is serialized. The entity
 * classes only fix the JSON names. A handle with notifications and no Value marks a failed call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using IntegradorPluggTo.Contracts;
using IntegradorPluggTo.Contracts.NotificatrionHandle;
using IntegradorPluggTo.Entities.Config;
using IntegradorPluggTo.Entities.NotificationHandle;
using IntegradorPluggTo.Entities.Order;
using IntegradorPluggTo.Entities.Place;
using IntegradorPluggTo.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IntegradorPluggTo
{
    /// <summary>
    /// Client of the PluggTo hub's REST API. The address comes from the setting "UrlApiPluggTo"; each
    /// call signs in first (OAuth password grant with the application and user credentials) and
    /// answers with a notification handle instead of throwing.
    /// </summary>
    public partial class IntegrationPluggTo
    {
        /// <summary>
        /// ObterToken reads Client and User from this object on every call, so both must be set
        /// before any public method runs.
        /// </summary>
        private readonly DataAccess _dadosAcesso;
        /// <summary>
        /// Read once per instance. A trailing slash is trimmed before each path is added, so a base
        /// with or without a final '/' gives the same URLs. If the setting is absent the value is
        /// null, and every call ends with a NullReferenceException notification raised inside
        /// Enviar's try.
        /// </summary>
        private readonly string _urlBase = ConfigurationManager.AppSettings["UrlApiPluggTo"];

        public IntegrationPluggTo(DataAccess dadosAcesso)
        {
            _dadosAcesso = dadosAcesso;
        }

        /// <summary>
        /// Sets the order's status (the status's description is the hub's name for it).
        /// </summary>
        public INotificationHandle UpdateOrderStatus(EStatusOrder status, string orderId)
            => Enviar(HttpMethod.Put, "orders/" + Uri.EscapeDataString(orderId ?? string.Empty),
                new StringContent(JsonConvert.SerializeObject(new { status = Descricao(status) }), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Sets the order's invoice: its status and the shipment with the invoice and tracking data.
        /// </summary>
        public INotificationHandle UpdateOrderInvoice(Invoice invoice, string orderId)
            => Enviar(HttpMethod.Put, "orders/" + Uri.EscapeDataString(orderId ?? string.Empty),
                new StringContent(JsonConvert.SerializeObject(invoice, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Sends an invoice's XML file to the order's shipment.
        /// </summary>
        public INotificationHandle XmlIntegrator(byte[] xml, string fileName, string orderId, string shipmentId)
        {
            // The XML is sent as the multipart field named file, and a null array goes as an empty
            // file. The .xml extension is added to fileName, so "nota" becomes "nota.xml".
            var conteudo = new MultipartFormDataContent();
            conteudo.Add(new ByteArrayContent(xml ?? new byte[0]), "file", fileName + ".xml");
            // Each id is escaped and a null id becomes an empty segment. For order "A1" and
            // shipment "S 2" the path is orders/A1/shipments/S%202/xml.
            return Enviar(HttpMethod.Post, "orders/" + Uri.EscapeDataString(orderId ?? string.Empty) + "/shipments/" + Uri.EscapeDataString(shipmentId ?? string.Empty) + "/xml", conteudo);
        }

        /// <summary>
        /// Sets the product's price and stock at one branch (stock point).
        /// </summary>
        public INotificationHandle StockIntegrator(StockPoint stockPoint, string sku, string branchCode)
            => Enviar(HttpMethod.Put, "skus/" + Uri.EscapeDataString(sku ?? string.Empty) + "/places/" + Uri.EscapeDataString(branchCode ?? string.Empty),
                new StringContent(JsonConvert.SerializeObject(stockPoint), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Looks up the enum field that has the member's name and returns its Description text, or
        /// the member name when there is none; for example, EStatusOrder.WaitingForPayment gives
        /// "pending". The value must be a defined member, because a bare number has no field to
        /// read. For UpdateOrderStatus this runs before Enviar, outside its catch.
        /// </summary>
        private static string Descricao(Enum valor)
        {
            var atributo = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(valor.GetType().GetField(valor.ToString()), typeof(System.ComponentModel.DescriptionAttribute));
            return atributo?.Description ?? valor.ToString();
        }

        /// <summary>
        /// Signs in on the same HttpClient that the main request will use, and returns the
        /// access_token field of the JSON answer. A non-success status is thrown as an
        /// HttpRequestException that carries the code and the body. Enviar turns it into a
        /// notification, so a refused sign-in stops the call before the main request.
        /// </summary>
        private string ObterToken(HttpClient cliente)
        {
            var formulario = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "password",
                ["client_id"] = _dadosAcesso.Client.ClientId,
                ["client_secret"] = _dadosAcesso.Client.ClientSecret,
                ["username"] = _dadosAcesso.User.UserName,
                ["password"] = _dadosAcesso.User.Password
            });
            using (var resposta = cliente.PostAsync(_urlBase.TrimEnd('/') + "/oauth/token", formulario).Result)
            {
                var texto = resposta.Content.ReadAsStringAsync().Result;
                if (!resposta.IsSuccessStatusCode)
                    throw new HttpRequestException($"PluggTo (HTTP {(int)resposta.StatusCode}): {texto}");
                // A missing access_token gives null. A body that is not a JSON object throws, and
                // that also ends as a notification.
                return (string)JObject.Parse(texto)["access_token"];
            }
        }

        /// <summary>
        /// Shared by every public method. A token is fetched on each call, so every hub operation
        /// costs two HTTP requests. The content is attached to the request message and is disposed
        /// with it when the call ends.
        /// </summary>
        private INotificationHandle Enviar(HttpMethod metodo, string recurso, HttpContent conteudo)
        {
            var retorno = new NotificationHandle();
            try
            {
                using (var cliente = new HttpClient())
                {
                    var token = ObterToken(cliente);
                    using (var requisicao = new HttpRequestMessage(metodo, _urlBase.TrimEnd('/') + "/" + recurso) { Content = conteudo })
                    {
                        requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                        using (var resposta = cliente.SendAsync(requisicao).Result)
                        {
                            var texto = resposta.Content.ReadAsStringAsync().Result;
                            // On success a blank body leaves Value null, and any other body is
                            // parsed as JSON; a non-JSON body throws and becomes a notification
                            // instead. A failure status is recorded with the number as its key,
                            // for example "404", and the raw body as its text.
                            if (resposta.IsSuccessStatusCode)
                                retorno.Value = string.IsNullOrWhiteSpace(texto) ? null : JToken.Parse(texto);
                            else
                                retorno.AddNotification(((int)resposta.StatusCode).ToString(), texto);
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                // The key is the exception type and the text is the innermost message. A failure
                // surfacing through .Result gives the key "AggregateException" with the inner
                // error's message.
                retorno.AddNotification(erro.GetType().Name, erro.GetBaseException().Message);
            }
            return retorno;
        }
    }
}

namespace IntegradorPluggTo.Contracts.NotificatrionHandle
{
    /// <summary>
    /// The outcome of a hub call: its value, or the notifications of what failed.
    /// </summary>
    public interface INotificationHandle
    {
        /// <summary>
        /// True once any notification was added. A failed call also leaves Value null, so this is
        /// the test for failure rather than ExistingValue.
        /// </summary>
        bool ExistingFailure { get; }

        bool ExistingValue { get; }

        IReadOnlyList<NotificationMessage> Notifications { get; }

        object Value { get; }
    }
}

namespace IntegradorPluggTo.Contracts
{
    using IntegradorPluggTo.Contracts.NotificatrionHandle;

    /// <summary>
    /// Enviar returns this concrete type, and ProductIntegrator casts to it to replace Value after
    /// the call, so Enviar must keep returning it.
    /// </summary>
    public class NotificationHandle : INotificationHandle
    {
        private readonly List<NotificationMessage> _notifications = new List<NotificationMessage>();

        public bool ExistingFailure => _notifications.Count > 0;

        public bool ExistingValue => Value != null;

        public IReadOnlyList<NotificationMessage> Notifications => _notifications;

        public object Value { get; set; }

        public void AddNotification(string key, string value) => _notifications.Add(new NotificationMessage(key, value));
    }
}

namespace IntegradorPluggTo.Enums
{
    using System.ComponentModel;

    /// <summary>
    /// Order statuses; the description is the hub's name.
    /// </summary>
    public enum EStatusOrder
    {
        /// <summary>
        /// BILLED and NotaEmitida both send "invoiced", so the hub sees the same status for either
        /// one.
        /// </summary>
        [Description("invoiced")]
        BILLED = 1,
        [Description("invoiced")]
        NotaEmitida = 2,
        [Description("waiting_invoice")]
        NotaFaturarComPrecoFinal = 3,
        [Description("received")]
        Received = 4,
        [Description("approved")]
        Approved = 5,
        [Description("preauthorized")]
        Preauthorized = 6,
        [Description("disapproved")]
        Disapproved = 7,
        [Description("refunded")]
        Refunded = 8,
        [Description("in_protest")]
        InProtest = 9,
        [Description("payment_refused")]
        PaymentRefused = 10,
        [Description("deposit_refunded")]
        DepositRefunded = 11,
        [Description("waiting_refund")]
        WaitingRefund = 12,
        /// <summary>
        /// Sent as "pending", a name that cannot be derived from the member name.
        /// </summary>
        [Description("pending")]
        WaitingForPayment = 13,
        [Description("canceled")]
        Canceled = 14,
        [Description("in_mediation")]
        InMediation = 15,
        [Description("chargeback")]
        Chargeback = 16
    }
}

namespace IntegradorPluggTo.Entities.Product
{
    /// <summary>
    /// A product as the hub returns it (the product under "Product"); External is the ERP's code.
    /// </summary>
    public class ProductResponse
    {
        /// <summary>
        /// ProductIntegrator fills this type from the parsed answer of a product create or update.
        /// </summary>
        [JsonProperty("Product")]
        public ReturnProduct Product { get; set; }
    }

    public class ReturnProduct
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("external")]
        public string External { get; set; }
    }
}

namespace IntegradorPluggTo.Entities.Place
{
    /// <summary>
    /// Price and stock of a product at one branch.
    /// </summary>
    public class StockPoint
    {
        /// <summary>
        /// Serialized whole with default settings. Price, SpecialPrice, Quantity and HandlingTime
        /// are always sent, as 0 when unset, and null strings go out as null.
        /// </summary>
        [JsonProperty("code")]
        public string BranchCode { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("price")]
        public double Price { get; set; }

        [JsonProperty("special_price")]
        public double SpecialPrice { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("handling_time")]
        public int HandlingTime { get; set; }
    }
}

namespace IntegradorPluggTo.Entities.Order
{
    using System;
    using System.Collections.Generic;
    using IntegradorPluggTo.Enums;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// An order of the hub with its items.
    /// </summary>
    public partial class Order
    {
        /// <summary>
        /// Starts as an empty list, so a new Order serializes "items": [] rather than null.
        /// </summary>
        [JsonProperty("items")]
        public List<Item> Items { get; set; } = new List<Item>();
    }

    /// <summary>
    /// An order item: the product's SKU, the quantity and the unit price and discount.
    /// </summary>
    public class Item
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("discount")]
        public decimal Discount { get; set; }
    }

    /// <summary>
    /// The invoice of an order: the status it moves to and the shipments that carry the invoice.
    /// </summary>
    public class Invoice
    {
        /// <summary>
        /// Written through DescricaoConverter, so the status goes out as the hub's name instead of
        /// its number; for example, Canceled is sent as "canceled".
        /// </summary>
        [JsonProperty("status")]
        [JsonConverter(typeof(DescricaoConverter))]
        public EStatusOrder Status { get; set; }

        /// <summary>
        /// UpdateOrderInvoice ignores nulls, so an unset list is left out of the body rather than
        /// sent as null.
        /// </summary>
        [JsonProperty("shipments")]
        public List<ShipmentInvoice> Shipments { get; set; }
    }

    public class ShipmentInvoice
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("shipping_company")]
        public string ShippingCompany { get; set; }

        [JsonProperty("shipping_method")]
        public string ShippingMethod { get; set; }

        [JsonProperty("track_code")]
        public string TrackCode { get; set; }

        [JsonProperty("track_url")]
        public string TrackUrl { get; set; }

        /// <summary>
        /// Nullable, so under UpdateOrderInvoice's Ignore setting an unknown estimate is left out.
        /// DateShipped and NfeDate are not nullable and are always sent, as DateTime.MinValue when
        /// unset.
        /// </summary>
        [JsonProperty("estimate_delivery_date")]
        public DateTime? EstimateDeliveryDate { get; set; }

        [JsonProperty("date_shipped")]
        public DateTime DateShipped { get; set; }

        [JsonProperty("nfe_key")]
        public string NfeKey { get; set; }

        [JsonProperty("nfe_link")]
        public string NfeLink { get; set; }

        [JsonProperty("nfe_number")]
        public string NfeNumber { get; set; }

        [JsonProperty("nfe_serie")]
        public string NfeSerie { get; set; }

        [JsonProperty("nfe_date")]
        public DateTime NfeDate { get; set; }

        [JsonProperty("cfops")]
        public string Cfops { get; set; }
    }

    /// <summary>
    /// Writes a status by its description, the hub's name for it.
    /// </summary>
    internal class DescricaoConverter : JsonConverter
    {
        /// <summary>
        /// Accepts any enum type, but it runs only where it is attached by attribute, as on
        /// Invoice.Status.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType.IsEnum;

        /// <summary>
        /// With CanRead false, Newtonsoft reads the property in its default way, so ReadJson is not
        /// reached through the serializer.
        /// </summary>
        public override bool CanRead => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The same lookup as Descricao: the member's Description text, or its name when there
            // is none.
            var atributo = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DescriptionAttribute));
            writer.WriteValue(atributo?.Description ?? value.ToString());
        }
    }
}
