using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Situação perante o Simples Nacional nas APIs TecnoSpeed e Nacional (opSimpNac).
    /// </summary>
    public enum ENFSeSimplesNacional
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Não optante")]
        NaoOptante = 1,
        [Description("Optante - Microempreendedor Individual (MEI)")]
        OptanteMei = 2,
        [Description("Optante - Microempresa ou Empresa de Pequeno Porte (ME/EPP)")]
        OptanteMeEpp = 3
    }
}
