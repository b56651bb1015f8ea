using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioJson
    {
        #region Constantes
        /// <summary>
        /// Define como o JSON será gerado
        /// </summary>
        private static readonly JsonSerializerSettings _configuracao = new JsonSerializerSettings()
        {
            Formatting = Formatting.None,
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore
        };
        #endregion

        #region Métodos
        /// <summary>
        /// Converte uma String JSON para uma instância do tipo informado
        /// </summary>
        /// <param name="json">A string JSON a ser convertida</param>
        /// <returns>Uma instância da classe</returns>
        public static T DesserializarJson<T>(string json) where T : class
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                // Blank input gives null instead of a Newtonsoft parse error.
                return null;
            }

            return JsonConvert.DeserializeObject<T>(json, _configuracao);
        }

        /// <summary>
        /// Converte o objeto enviado e converte para JSON
        /// </summary>
        /// <typeparam name="T">Tipo do Objeto</typeparam>
        /// <param name="objeto">Objeto a ser convertido</param>
        /// <returns>String Json</returns>
        public static string SerializarParaJson<T>(T objeto) where T : class
        {
            if (objeto == null)
            {
                // A null object gives "{}", not "null", so it reads back as an empty instance
                // rather than null.
                return "{}";
            }

            return JsonConvert.SerializeObject(objeto, _configuracao);
        }
        #endregion
    }
}
