/*
 * Status values 1 to 6, each carrying an uppercase Description text; the names can differ from the
 * texts, as with Erro (REJEITADO) and Processado (CONCLUIDO).
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum StatusNfse
    {
        [Description("PENDENTE")]
        Pendente = 1,

        [Description("PROCESSANDO")]
        Processando = 2,

        [Description("REJEITADO")]
        Erro = 3,

        [Description("CONCLUIDO")]
        Processado = 4,

        [Description("CANCELADO")]
        Cancelado = 5,

        [Description("DENEGADO")]
        Denegado = 6,
    }
}
