/*
 * Talks to the order hub through the shared Enviar method. GetAllOrders reads a page of orders and
 * turns its JSON into Result objects. The two PUT calls send either a receipt confirmation or an
 * error log for one order. The entity classes mirror the hub's snake_case JSON, and
 * EnumNomeConverter maps the hub's status and payment-type names onto enum members.
 * ErrorIntegration collects messages through CreateNewLogHistory before UpdateOrderInvoice sends
 * it as the request body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using IntegradorPluggTo.Contracts;
using IntegradorPluggTo.Contracts.NotificatrionHandle;
using IntegradorPluggTo.Entities.Order;
using IntegradorPluggTo.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IntegradorPluggTo
{
    public partial class IntegrationPluggTo
    {
        /// <summary>
        /// The hub's orders after the given one (all when it is null); the value is the list of
        /// results, each with its order.
        /// </summary>
        public INotificationHandle GetAllOrders(string lastOrderId)
        {
            // The id is escaped into the query string, so "abc 1" gives "orders?next=abc%201", and
            // a null or empty id requests the first page. The cast needs Enviar's result to be a
            // NotificationHandle, because Value is reassigned below.
            var retorno = (NotificationHandle)Enviar(HttpMethod.Get, "orders" + (string.IsNullOrEmpty(lastOrderId) ? string.Empty : "?next=" + Uri.EscapeDataString(lastOrderId)), null);
            // Only a JToken value is converted; any other value, including null, is returned
            // unchanged. A reply with no "result" key yields an empty list, not null.
            if (retorno.Value is JToken lista)
                retorno.Value = (lista["result"] ?? new JArray()).ToObject<List<Result>>();
            return retorno;
        }

        /// <summary>
        /// Confirms to the hub that the order was brought in, with the ERP's order code as its
        /// external code.
        /// </summary>
        public INotificationHandle UpdateOrderReceiptConfirmation(string orderId, string external)
            => Enviar(HttpMethod.Put, "orders/" + Uri.EscapeDataString(orderId ?? string.Empty),
                new StringContent(JsonConvert.SerializeObject(new { external }), Encoding.UTF8, "application/json"));

        /// <summary>
        /// Writes the missing fields that kept the order out into the order's history.
        /// </summary>
        public INotificationHandle UpdateOrderInvoice(ErrorIntegration errorIntegration, string orderId)
            => Enviar(HttpMethod.Put, "orders/" + Uri.EscapeDataString(orderId ?? string.Empty),
                new StringContent(JsonConvert.SerializeObject(errorIntegration), Encoding.UTF8, "application/json"));
    }
}

namespace IntegradorPluggTo.Enums
{
    /// <summary>
    /// Payment types of a hub order.
    /// </summary>
    public enum EPaymentTypes
    {
        /// <summary>
        /// EnumNomeConverter reads these by name and writes the name, so these numbers do not
        /// appear in JSON that goes through that converter.
        /// </summary>
        Credit = 1,
        Debit = 2,
        Ticket = 3,
        ATM = 4,
        Gateway = 5
    }
}

namespace IntegradorPluggTo.Entities.Order
{
    /// <summary>
    /// One result of the order list.
    /// </summary>
    public class Result
    {
        /// <summary>
        /// When reading, Json.NET falls back to case-insensitive name matching, so an "order" key
        /// also binds here.
        /// </summary>
        [JsonProperty("Order")]
        public Order Order { get; set; }
    }

    /// <summary>
    /// The order's header as the hub gives it: payer, totals, payments and shipments.
    /// </summary>
    public partial class Order
    {
        [JsonProperty("id")] public string Id { get; set; }
        /// <summary>
        /// A status name the converter does not recognise leaves this null instead of failing the
        /// whole order.
        /// </summary>
        [JsonProperty("status"), JsonConverter(typeof(EnumNomeConverter))] public EStatusOrder? Status { get; set; }
        /// <summary>
        /// Not nullable, so an order without "created" gets DateTime.MinValue.
        /// </summary>
        [JsonProperty("created")] public DateTime Created { get; set; }
        /// <summary>
        /// Total becomes 0 when absent. Discount and shipping stay null instead, so only for those
        /// two can a missing value be told apart from zero.
        /// </summary>
        [JsonProperty("total")] public double Total { get; set; }
        [JsonProperty("discount")] public double? Discount { get; set; }
        [JsonProperty("shipping")] public double? Shipping { get; set; }
        [JsonProperty("payer_name")] public string PayerName { get; set; }
        [JsonProperty("payer_lastname")] public string PayerLastname { get; set; }
        [JsonProperty("payer_company_name")] public string PayerCompanyName { get; set; }
        [JsonProperty("payer_razao_social")] public string PayerRazaoSocial { get; set; }
        [JsonProperty("payer_cpf")] public string PayerCpf { get; set; }
        [JsonProperty("payer_cnpj")] public string PayerCnpj { get; set; }
        [JsonProperty("payer_city")] public string PayerCity { get; set; }
        [JsonProperty("payer_neighborhood")] public string PayerNeighborhood { get; set; }
        [JsonProperty("payer_zipcode")] public string PayerZipcode { get; set; }
        [JsonProperty("payer_email")] public string PayerEmail { get; set; }
        [JsonProperty("payer_address_number")] public string PayerAddressNumber { get; set; }
        [JsonProperty("payer_address_complement")] public string PayerAddressComplement { get; set; }
        [JsonProperty("payer_phone_area")] public string PayerPhoneArea { get; set; }
        [JsonProperty("payer_phone")] public string PayerPhone { get; set; }
        [JsonProperty("receiver_address")] public string ReceiverAddress { get; set; }
        [JsonProperty("payment_type"), JsonConverter(typeof(EnumNomeConverter))] public EPaymentTypes? PaymentType { get; set; }
        [JsonProperty("payment_method")] public string PaymentMethod { get; set; }
        [JsonProperty("payment_installments")] public string PaymentInstallments { get; set; }
        /// <summary>
        /// These start as empty lists, so an order whose JSON lacks the key still has a list to
        /// iterate.
        /// </summary>
        [JsonProperty("payments")] public List<Payment> Payments { get; set; } = new List<Payment>();
        [JsonProperty("shipments")] public List<Shipment> Shipments { get; set; } = new List<Shipment>();
    }

    public class Payment
    {
        [JsonProperty("payment_type"), JsonConverter(typeof(EnumNomeConverter))] public EPaymentTypes? PaymentType { get; set; }
        [JsonProperty("payment_method")] public string PaymentMethod { get; set; }
        [JsonProperty("payment_installments")] public string PaymentInstallments { get; set; }
        [JsonProperty("payment_total")] public double PaymentTotal { get; set; }
    }

    public class Shipment
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("shipping_company")] public string ShippingCompany { get; set; }
        [JsonProperty("shipping_method")] public string ShippingMethod { get; set; }
        /// <summary>
        /// Nullable, so a shipment with no estimate reads as null rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty("estimate_delivery_date")] public DateTime? EstimateDeliveryDate { get; set; }
    }

    /// <summary>
    /// The messages written into the order's history on the hub.
    /// </summary>
    public class ErrorIntegration
    {
        /// <summary>
        /// This is get-only, so callers add messages through CreateNewLogHistory. It serializes as
        /// {"log_history":[{"date":...,"message":...}]}, the body that UpdateOrderInvoice sends.
        /// </summary>
        [JsonProperty("log_history")]
        public List<LogHistory> LogHistory { get; } = new List<LogHistory>();

        /// <summary>
        /// Stamps each message with the machine's local time, which Json.NET writes in ISO 8601
        /// with the local offset. Messages keep the order in which they were added.
        /// </summary>
        public void CreateNewLogHistory(string message) => LogHistory.Add(new LogHistory { Date = DateTime.Now, Message = message });
    }

    public class LogHistory
    {
        [JsonProperty("date")] public DateTime Date { get; set; }
        [JsonProperty("message")] public string Message { get; set; }
    }

    /// <summary>
    /// Reads a status or payment type by the hub's name (the description, or the member's name
    /// without underscores, any case); a name not known gives null.
    /// </summary>
    internal class EnumNomeConverter : JsonConverter
    {
        /// <summary>
        /// Accepts any type; the attributes above decide which properties use it.
        /// </summary>
        public override bool CanConvert(Type objectType) => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Unwraps nullable targets, e.g. EPaymentTypes? to EPaymentTypes, because
            // Enum.GetValues needs the enum type itself.
            var tipo = Nullable.GetUnderlyingType(objectType) ?? objectType;
            // Underscores are removed from the incoming text and from each Description. For
            // example, "a_t_m" becomes "atm", which matches ATM when compared without case.
            var nome = reader.Value?.ToString()?.Replace("_", "");
            // The first member whose name or Description matches is returned. If nothing matches,
            // FirstOrDefault gives null, which the nullable enum properties accept.
            return Enum.GetValues(tipo).Cast<Enum>().FirstOrDefault(v =>
                string.Equals(v.ToString(), nome, StringComparison.OrdinalIgnoreCase)
                || string.Equals(((System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(tipo.GetField(v.ToString()), typeof(System.ComponentModel.DescriptionAttribute)))?.Description?.Replace("_", ""), nome, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the member name, e.g. Ticket, not its Description, and writes null for a null
        /// value.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value?.ToString());
    }
}
