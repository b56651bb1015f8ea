using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.ComunicaoRestSharp.Interfaces
{
    /// <summary>
    /// Asynchronous REST calls on the base URL of the client's settings.
    /// </summary>
    public interface IMivorioRestClientAsync
    {
        /// <summary>GET; the answer's body read as T (whatever the status).</summary>
        Task<T> GetAsync<T>(string recurso, Dictionary<string, object> parametros = null);

        Task<IRestResponse> GetAsync(string recurso, Dictionary<string, object> parametros = null);

        Task<IRestResponse> PostAsync(string recurso, Dictionary<string, object> parametros, object corpo);

        /// <summary>POST; the answer's body read as T (whatever the status).</summary>
        Task<T> PostAsync<T>(string recurso, object corpo);

        Task<IRestResponse> DeleteAsync(string recurso);
    }
}
