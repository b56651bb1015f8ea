namespace Mivorio.Empresarial.Design.Properties
{
    /// <summary>
    /// The program's user settings (none yet); Default is the one shared instance.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
