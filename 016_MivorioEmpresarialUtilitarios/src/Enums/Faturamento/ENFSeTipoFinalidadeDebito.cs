using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Tipos de finalidade de uma NFS-e de débito.
    /// </summary>
    public enum ENFSeTipoFinalidadeDebito
    {
        [Description("Não configurado (padrão)")]
        NaoConfiguradoPadrao = 0
    }
}
