/*
 * Keeps one service's description and tax codes from an imported service invoice as strings,
 * including IssRetido and ExigibilidadeIss as coded text.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFSe
{
    /// <summary>
    /// Service of a service invoice, as text.
    /// </summary>
    public class nNFSeServico
    {
        public string Discriminacao { get; set; }
        public string ItemListaServico { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string CodigoMunicipio { get; set; }
        public string MunicipioIncidencia { get; set; }
        /// <summary>
        /// A string, not a bool, so any check on it has to compare text.
        /// </summary>
        public string IssRetido { get; set; }
        public string ResponsavelRetencao { get; set; }
        public string ExigibilidadeIss { get; set; }
    }
}
