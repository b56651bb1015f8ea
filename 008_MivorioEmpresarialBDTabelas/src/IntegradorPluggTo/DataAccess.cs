using IntegradorPluggTo.ValueObjects;

namespace IntegradorPluggTo.Entities.Config
{
    /// <summary>
    /// Dados de acesso à API da PluggTo: as credenciais do aplicativo e do usuário e o ambiente.
    /// </summary>
    public class DataAccess
    {
        public DataAccess(Client client, User user, bool homologation)
        {
            Client = client;
            User = user;
            Homologation = homologation;
        }

        public Client Client { get; }

        public User User { get; }

        public bool Homologation { get; }
    }
}
