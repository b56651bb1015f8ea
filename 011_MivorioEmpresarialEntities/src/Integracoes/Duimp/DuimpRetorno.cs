/*
 * Root object for reading a declaration query response with Newtonsoft. Each JsonProperty maps a
 * top-level key to a nested class from this namespace. Items come back in Itens only as index and
 * link pairs, and QuantidadeItens is a separate count. Full item detail uses the ItemDuimpRetorno
 * type and is held in a list the serializer skips.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    using ItemDuimpNamespace = Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp;

    public class DuimpRetorno
    {
        [JsonProperty("identificacao")]
        public Identificacao Identificacao { get; set; }

        [JsonProperty("situacao")]
        public Situacao Situacao { get; set; }

        [JsonProperty("equipesTrabalho")]
        public EquipeTrabalho[] EquipesTrabalho { get; set; }

        [JsonProperty("resultadoAnaliseRisco")]
        public ResultadoAnaliseRisco ResultadoAnaliseRisco { get; set; }

        [JsonProperty("carga")]
        public Carga Carga { get; set; }

        [JsonProperty("documentos")]
        public Documentos Documentos { get; set; }

        [JsonProperty("adicoes")]
        public Adicao[] Adicoes { get; set; }

        [JsonProperty("tributos")]
        public Tributos Tributos { get; set; }

        [JsonProperty("pagamentos")]
        public Pagamento[] Pagamentos { get; set; }

        [JsonProperty("tratamentoAdministrativo")]
        public TratamentoAdministrativo TratamentoAdministrativo { get; set; }

        [JsonProperty("quantidadeItens")]
        public long QuantidadeItens { get; set; }

        [JsonProperty("itens")]
        public Item[] Itens { get; set; }

        /// <summary>
        /// JsonIgnore keeps this list out of both reading and writing. The initializer makes it
        /// empty instead of null, so items can be added without a null check.
        /// </summary>
        [JsonIgnore]
        public List<ItemDuimpNamespace.ItemDuimpRetorno> ItemDuimpRetornos { get; set; } = new List<ItemDuimpNamespace.ItemDuimpRetorno>();
    }
}
