using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Optante pelo Simples Nacional nas APIs Mivorio (sim/não).
    /// </summary>
    public enum ENFSeSimplesNacionalMivorio
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Sim")]
        Sim = 1,
        [Description("Não")]
        Nao = 2
    }
}
