/*
 * Holds the special tax regime codes 0 to 6 that the Mivorio APIs use, each with a Portuguese
 * display text in its Description attribute.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Regime especial de tributação nas APIs Mivorio.
    /// </summary>
    public enum ENFSeRegimeEspecialMivorio
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Microempresa municipal")]
        MicroempresaMunicipal = 1,
        [Description("Estimativa")]
        Estimativa = 2,
        [Description("Sociedade de profissionais")]
        SociedadeProfissionais = 3,
        [Description("Cooperativa")]
        Cooperativa = 4,
        /// <summary>
        /// MEI and ME/EPP are regimes here, while for TecnoSpeed and Nacional they are
        /// ENFSeSimplesNacional values instead.
        /// </summary>
        [Description("Microempresário individual (MEI)")]
        MicroempresarioIndividual = 5,
        [Description("Microempresário e empresa de pequeno porte (ME/EPP)")]
        MicroempresarioEmpresaPequenoPorte = 6
    }
}
