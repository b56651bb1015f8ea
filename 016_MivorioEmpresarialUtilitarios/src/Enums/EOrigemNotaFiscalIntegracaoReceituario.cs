/*
 * Note origins, each Description holding a table name; the Description for Nenhum is empty.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums
{
    public enum EOrigemNotaFiscalIntegracaoReceituario
    {
        [Description("")]
        Nenhum = 0,

        [Description("TBL_NOTAS_FATURAMENTO")]
        NotaFaturamento = 1,

        [Description("TBL_NOTAS_EMITIDAS")]
        NotaEmitida = 2,
        /// <summary>
        /// Shares value 1 with NotaFaturamento but has no Description on its own field.
        /// </summary>
        FaturamentoDevolucao = NotaFaturamento
    }
}
