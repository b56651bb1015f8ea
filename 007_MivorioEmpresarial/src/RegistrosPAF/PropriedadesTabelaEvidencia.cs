/*
 * Describes one table column by name, numeric id, data size, type id, byte offset and a type
 * description, as plain settable properties with no logic.
 */
namespace Mivorio.Empresarial.RegistrosPAF
{
    public class PropriedadesTabelaEvidencia
    {
        public string NomeColuna { get; set; }
        public int IdentificadoColuna { get; set; }
        public int TamanhoDado { get; set; }
        public int IdentificadorTipoDado { get; set; }
        public int BytesDeslocamento { get; set; }
        public string DescricaoTipo { get; set; }
    }
}
