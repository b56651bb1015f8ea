/*
 * Carries one natureza row to be linked to an accounting table; the mapping profile fills only
 * CodigoNatureza, DescricaoNatureza and St from a Cme row and leaves every other member unset.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade.Dtos
{
    public class NaturezaVinculoDto
    {
        public int CodigoNatureza { get; set; }
        public string DescricaoNatureza { get; set; }
        public string St { get; set; }
        public string Operacao { get; set; }
        public string CfopDufContrib { get; set; }
        public string CfopFufContrib { get; set; }
        public string IcmsContribuinte { get; set; }
        public string CfopDufNaoContrib { get; set; }
        public string CfopFufNaoContrib { get; set; }
        public int? CodigoTabelaVinculada { get; set; }
        /// <summary>
        /// The mapping ignores IsAlterado, so mapped instances start with false.
        /// </summary>
        public bool IsAlterado { get; set; }
    }
}
