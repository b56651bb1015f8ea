using Mivorio.Empresarial.Negocios;
using System.Windows;


namespace Mivorio.Empresarial.Design
{
    public partial class App : Application
    {
    }

}
