using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Finalidade da NFS-e: a nota normal, de crédito ou de débito.
    /// </summary>
    public enum ENFSeFinalidade
    {
        [Description("Normal")]
        Normal = 0,
        [Description("Crédito")]
        Credito = 1,
        [Description("Débito")]
        Debito = 2
    }
}
