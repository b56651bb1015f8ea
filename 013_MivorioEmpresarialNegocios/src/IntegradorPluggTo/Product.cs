/*
 * Creates or updates a product on the hub through the shared Enviar path and turns the JSON answer
 * into a ProductResponse. The rest holds the product payload and its nested parts as classes
 * mapped to the hub's JSON names. Whether a SKU is given decides both the HTTP verb and the path.
 */
using System;
using System.Collections.Generic;
using IntegradorPluggTo.Contracts;
using IntegradorPluggTo.Contracts.NotificatrionHandle;
using IntegradorPluggTo.Entities.Product;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IntegradorPluggTo
{
    public partial class IntegrationPluggTo
    {
        /// <summary>
        /// Updates the hub's product of the SKU, or creates the product when no SKU is given; the
        /// value is the product the hub returns (ProductResponse).
        /// </summary>
        public INotificationHandle ProductIntegrator(Product product, string sku)
        {
            // A null or empty sku sends POST to products; any other sku sends PUT to skus/{sku}.
            // For example, "AB 1" gives skus/AB%201. The cast holds because Enviar returns a
            // NotificationHandle.
            var retorno = (NotificationHandle)Enviar(string.IsNullOrEmpty(sku) ? System.Net.Http.HttpMethod.Post : System.Net.Http.HttpMethod.Put,
                string.IsNullOrEmpty(sku) ? "products" : "skus/" + Uri.EscapeDataString(sku),
                new System.Net.Http.StringContent(JsonConvert.SerializeObject(product), System.Text.Encoding.UTF8, "application/json"));
            // Only a parsed answer is converted; after a failure or a blank body Value is null and
            // is left as it is. If the JSON does not fit ProductResponse, ToObject throws here,
            // outside Enviar's catch, so the exception reaches the caller.
            if (retorno.Value is JToken produto)
                retorno.Value = produto.ToObject<ProductResponse>();
            return retorno;
        }
    }
}

namespace IntegradorPluggTo.Enums
{
    /// <summary>
    /// The product's origin, by the NF-e origin code.
    /// </summary>
    public enum EOriginProduct
    {
        National = 0,
        Estrageira_ImportacaoDireta = 1,
        Estrageira_MercadoInterno = 2,
        Nacional_ConteudoAcima_40 = 3,
        Estrageira_ImportacaoDireta_SemSimilarNacional = 6
    }
}

namespace IntegradorPluggTo.Entities.Product
{
    using IntegradorPluggTo.Enums;

    /// <summary>
    /// A product sent to the hub; External is the ERP's material code.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Serialized with default settings. Unset strings, lists and objects are sent as null and
        /// unset numbers as 0, so an update sends a zero price or quantity unless those fields are
        /// filled.
        /// </summary>
        [JsonProperty("sku")] public string Sku { get; set; }
        [JsonProperty("ean")] public string Ean { get; set; }
        [JsonProperty("ncm")] public string Ncm { get; set; }
        [JsonProperty("cest")] public string Cest { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("external")] public string External { get; set; }
        [JsonProperty("quantity")] public long Quantity { get; set; }
        [JsonProperty("special_price")] public double SpecialPrice { get; set; }
        [JsonProperty("price")] public double Price { get; set; }
        [JsonProperty("short_description")] public string ShortDescription { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("brand")] public string Brand { get; set; }
        [JsonProperty("model")] public string Model { get; set; }
        [JsonProperty("cost")] public double Cost { get; set; }
        [JsonProperty("warranty_time")] public long WarrantyTime { get; set; }
        [JsonProperty("warranty_message")] public string WarrantyMessage { get; set; }
        [JsonProperty("link")] public string Link { get; set; }
        /// <summary>
        /// Untyped, so each item is written in the shape of its runtime type.
        /// </summary>
        [JsonProperty("available")] public List<object> Available { get; set; }
        [JsonProperty("location")] public string Location { get; set; }
        [JsonProperty("categories")] public List<Categorie> Categories { get; set; }
        [JsonProperty("handling_time")] public int HandlingTime { get; set; }
        /// <summary>
        /// No converter is attached, so Newtonsoft writes the number; for example,
        /// Estrageira_MercadoInterno is sent as 2.
        /// </summary>
        [JsonProperty("origin")] public EOriginProduct Origin { get; set; }
        [JsonProperty("manufacture_time")] public int ManufactureTime { get; set; }
        [JsonProperty("dimension")] public Dimension Dimension { get; set; }
        /// <summary>
        /// Inside this namespace Attribute means the class declared below, not System.Attribute,
        /// because members of the enclosing namespace take precedence over the file's using System.
        /// </summary>
        [JsonProperty("attributes")] public List<Attribute> Attributes { get; set; }
        [JsonProperty("photos")] public List<Photo> Photos { get; set; }
        [JsonProperty("price_table")] public List<PriceTable> PriceTable { get; set; }
        [JsonProperty("stock_table")] public List<StockTable> StockTable { get; set; }
        [JsonProperty("variations")] public List<Variation> Variations { get; set; }
    }

    public class Categorie
    {
        [JsonProperty("name")] public string Name { get; set; }
    }

    public class Dimension
    {
        [JsonProperty("length")] public double Length { get; set; }
        [JsonProperty("width")] public double Width { get; set; }
        [JsonProperty("height")] public double Height { get; set; }
        [JsonProperty("weight")] public double Weight { get; set; }
    }

    public class Attribute
    {
        [JsonProperty("code")] public string Code { get; set; }
        [JsonProperty("label")] public string Label { get; set; }
    }

    public class Photo
    {
        /// <summary>
        /// Uri values are written as their string form.
        /// </summary>
        [JsonProperty("url")] public Uri Url { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("order")] public int Order { get; set; }
        [JsonProperty("external")] public Uri External { get; set; }
    }

    public class PriceTable
    {
        [JsonProperty("code")] public string Code { get; set; }
        [JsonProperty("label")] public string Label { get; set; }
        [JsonProperty("price")] public double Price { get; set; }
        [JsonProperty("special_price")] public double SpecialPrice { get; set; }
        [JsonProperty("action")] public string Action { get; set; }
        [JsonProperty("percentage")] public double Percentage { get; set; }
        [JsonProperty("minimum_price")] public double MinimumPrice { get; set; }
        [JsonProperty("maximum_price")] public double MaximumPrice { get; set; }
    }

    public class StockTable
    {
        [JsonProperty("code")] public string Code { get; set; }
        [JsonProperty("type")] public string Type { get; set; }
        [JsonProperty("priority")] public string Priority { get; set; }
        [JsonProperty("quantity")] public long Quantity { get; set; }
        [JsonProperty("price")] public double Price { get; set; }
        [JsonProperty("special_price")] public double SpecialPrice { get; set; }
        [JsonProperty("handling_time")] public int HandlingTime { get; set; }
    }

    public class Variation
    {
        [JsonProperty("sku")] public string Sku { get; set; }
    }
}
