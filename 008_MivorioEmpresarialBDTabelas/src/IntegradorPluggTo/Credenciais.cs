/*
 * Credential pairs for the PluggTo integration: the application's client id and secret, and a
 * user's name and password. Both types are read-only after construction.
 */
namespace IntegradorPluggTo.ValueObjects
{
    public class Client
    {
        public Client(string clientId, string clientSecret)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
        }

        public string ClientId { get; }

        public string ClientSecret { get; }
    }

    public class User
    {
        public User(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; }

        public string Password { get; }
    }
}
