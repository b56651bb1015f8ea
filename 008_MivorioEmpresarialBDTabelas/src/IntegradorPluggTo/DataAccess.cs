using System.Collections.Generic;
using IntegradorPluggTo.Entities.NotificationHandle;
using IntegradorPluggTo.ValueObjects;

namespace IntegradorPluggTo.Entities.Config
{
    /// <summary>
    /// Dados de acesso à API da PluggTo: as credenciais do aplicativo e do usuário e o ambiente.
    /// Uma credencial em branco fica nas notificações (ExistingFailure).
    /// </summary>
    public class DataAccess
    {
        public DataAccess(Client client, User user, bool homologation)
        {
            Client = client;
            User = user;
            Homologation = homologation;
            if (string.IsNullOrWhiteSpace(client?.ClientId) || string.IsNullOrWhiteSpace(client.ClientSecret))
                _notifications.Add(new NotificationMessage("Client", "Credenciais do aplicativo PluggTo não informadas."));
            if (string.IsNullOrWhiteSpace(user?.UserName) || string.IsNullOrWhiteSpace(user.Password))
                _notifications.Add(new NotificationMessage("User", "Usuário e senha PluggTo não informados."));
        }

        private readonly List<NotificationMessage> _notifications = new List<NotificationMessage>();

        public bool ExistingFailure => _notifications.Count > 0;

        public IReadOnlyList<NotificationMessage> Notifications => _notifications;

        public Client Client { get; }

        public User User { get; }

        public bool Homologation { get; }
    }
}
