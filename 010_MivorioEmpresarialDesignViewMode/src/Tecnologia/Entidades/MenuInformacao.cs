using System.Windows.Input;

namespace Mivorio.Empresarial.Design.Tecnologia.Entidades
{
    /// <summary>
    /// An entry of a screen's shortcut menu: the text shown and the command it runs.
    /// </summary>
    public class MenuInformacao
    {
        public string Nome { get; set; }
        public ICommand Comando { get; set; }
    }
}
