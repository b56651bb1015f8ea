namespace Mivorio.Empresarial.Utilitarios
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Efetua tratativas relacionadas a dados em formato JSON
    /// </summary>
    public static class UtilitariosJson
    {
        /// <summary>
        /// Configurações padrão para serialização e desserialização de objetos JSON
        /// </summary>
        private static readonly JsonSerializerSettings _configuracao = new JsonSerializerSettings()
        {
            Formatting = Formatting.None,
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>
        /// Desserializa um json string para o tipo informado
        /// </summary>
        /// <typeparam name="T">Tipo de saida</typeparam>
        /// <param name="json">Json</param>
        /// <returns>Objeto tipado T</returns>
        public static T DesserializarJson<T>(string json) where T : class
        {
            // Texto vazio resulta em nulo
            if (string.IsNullOrWhiteSpace(json))
            {
                // Null, empty or whitespace input gives null instead of a parse error.
                return null;
            }

            // Uses camelCase names and ignores JSON members with no matching property.
            return JsonConvert.DeserializeObject<T>(json, _configuracao);
        }

        /// <summary>
        /// Serializa o objeto recebido por parâmetro para Json, retornando sua string correspondente
        /// </summary>
        /// <typeparam name="T">Tipo do parâmetro</typeparam>
        /// <param name="objeto">Objeto a ser Serializado</param>
        public static string SerializarParaJson<T>(T objeto) where T : class
        {
            // Se for nulo, irá retornar um json vazio...
            if (objeto == null)
            {
                // A null object serializes to "{}", not "null".
                return "{}";
            }

            // Null properties are left out of the output.
            return JsonConvert.SerializeObject(objeto, _configuracao);
        }
    }
}
