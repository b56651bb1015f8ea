/*
 * Marks a document as incoming or outgoing, each with a display Description. Values start at one,
 * so zero names neither.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public enum ETipoOperacaoDocumento
    {
        [Description("Entrada")]
        Entrada = 1,
        [Description("Saída")]
        Saida = 2
    }
}
