/*
 * An immutable key and message pair; DataAccess keys each failure by the credential it concerns.
 */
namespace IntegradorPluggTo.Entities.NotificationHandle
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
