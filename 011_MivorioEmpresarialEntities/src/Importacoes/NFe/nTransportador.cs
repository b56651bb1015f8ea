/*
 * Holds the carrier with its address both as one xEnder line and as split parts, plus vehicle and
 * volume objects.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    /// <summary>
    /// Carrier (transporta), as text, with its vehicle and volume.
    /// </summary>
    public class nTransportador
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string IE { get; set; }
        public string xEnder { get; set; }
        public string xLgr { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// No initializer, so VeicTransp and VolTransp are null until assigned; check them before
        /// reading their fields.
        /// </summary>
        public nVeicTransp VeicTransp { get; set; }
        public nVolTransp VolTransp { get; set; }
    }
}
