using System;
using System.Collections.Generic;
using System.Net.Http;
using IntegradorApiZen.Contracts.NotificationHandle;
using IntegradorApiZen.Entities.NotificationHandle;
using IntegradorApiZen.Entities.Q_Drive.ConsultaNfeRegistroXml;
using Newtonsoft.Json;

namespace IntegradorApiZen
{
    /// <summary>
    /// Client of the Zen API that keeps the XML files of the NF-e issued against a company. The
    /// address is the branch's setting (Cadastro de Filiais, DescricaoUrlIntegracaoZen); a query
    /// passes the CNPJ and the period and gets the records as a JSON list. Answers with a
    /// notification handle instead of throwing.
    /// </summary>
    public class IntegradorApiZenLoad
    {
        private readonly string _url;

        public IntegradorApiZenLoad(string url)
        {
            _url = url;
        }

        public INotificationHandle ConsultaNfeRegistroXml(DateTime dataInicial, DateTime dataFinal, string cnpj)
        {
            var retorno = new NotificationHandle();
            try
            {
                var endereco = _url + (_url.Contains("?") ? "&" : "?") +
                               "cnpj=" + Uri.EscapeDataString(cnpj ?? string.Empty) +
                               "&dataInicial=" + dataInicial.ToString("yyyy-MM-dd") +
                               "&dataFinal=" + dataFinal.ToString("yyyy-MM-dd");

                using (var cliente = new HttpClient())
                using (var resposta = cliente.GetAsync(endereco).Result)
                {
                    var texto = resposta.Content.ReadAsStringAsync().Result;
                    if (resposta.IsSuccessStatusCode)
                        retorno.Value = JsonConvert.DeserializeObject<List<Registro>>(texto) ?? new List<Registro>();
                    else
                        retorno.AddNotification(((int)resposta.StatusCode).ToString(), texto);
                }
            }
            catch (Exception erro)
            {
                retorno.AddNotification(erro.GetType().Name, erro.GetBaseException().Message);
            }
            return retorno;
        }
    }
}

namespace IntegradorApiZen.Contracts.NotificationHandle
{
    /// <summary>
    /// The outcome of a call: its value, or the notifications of what failed.
    /// </summary>
    public interface INotificationHandle
    {
        bool ExistingValue { get; }

        IReadOnlyList<NotificationMessage> Notifications { get; }

        object Value { get; }
    }

    public class NotificationHandle : INotificationHandle
    {
        private readonly List<NotificationMessage> _notifications = new List<NotificationMessage>();

        public bool ExistingValue => Value != null;

        public IReadOnlyList<NotificationMessage> Notifications => _notifications;

        public object Value { get; set; }

        public void AddNotification(string key, string value) => _notifications.Add(new NotificationMessage(key, value));
    }
}

namespace IntegradorApiZen.Entities.NotificationHandle
{
    public class NotificationMessage
    {
        public NotificationMessage(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }
}

namespace IntegradorApiZen.Entities.Q_Drive.ConsultaNfeRegistroXml
{
    /// <summary>
    /// One stored NF-e: its XML text.
    /// </summary>
    public class Registro
    {
        [JsonProperty("xml")]
        public string Xml { get; set; }
    }
}
