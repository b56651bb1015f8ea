using System.ComponentModel;

namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    /// <summary>
    /// Description holds a column name; renaming it breaks any filter built from that text.
    /// </summary>
    public enum FiltroData
    {
        /// <summary>
        /// Filtar pela data de abertura.
        /// </summary>
        [Description("DT_ABERTURA")]
        DataAbertura = 1,

        /// <summary>
        /// Filtar pela data de fechamento.
        /// </summary>
        [Description("DT_FECHAMENTO")]
        DataFechamento = 2,

        /// <summary>
        /// Filtar pela data de conferência
        /// </summary>
        [Description("DT_CONFERENCIA_SUPERVISOR")]
        DataConferencia = 3
    }
}
