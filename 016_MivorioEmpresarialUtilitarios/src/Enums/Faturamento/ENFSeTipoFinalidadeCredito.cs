using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Tipos de finalidade de uma NFS-e de crédito.
    /// </summary>
    public enum ENFSeTipoFinalidadeCredito
    {
        [Description("Não configurado (padrão)")]
        NaoConfiguradoPadrao = 0
    }
}
