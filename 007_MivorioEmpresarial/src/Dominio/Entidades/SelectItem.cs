/*
 * Text/value pair whose ToString returns Text, so string formatting shows the label.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class SelectItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
