/*
 * Returns the machine's local time (DateTime.Now) behind the IDataHora interface.
 */
namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    public class DataHora : IDataHora
    {
        public System.DateTime RetornarDataAtual() => System.DateTime.Now;
    }
}
