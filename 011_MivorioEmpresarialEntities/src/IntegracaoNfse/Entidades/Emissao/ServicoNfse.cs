/*
 * Describes one service line in an Nfse's Servicos list; amounts, rates and quantity are decimals
 * that read 0 when unset, so a missing value can't be told from zero, and nothing here derives one
 * field from another.
 */
namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// One service line of an NFS-e.
    /// </summary>
    public class ServicoNfse
    {
        public int CodigoServico { get; set; }
        public string Discriminacao { get; set; }
        public decimal ValorServico { get; set; }
        public decimal Quantidade { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal ValorDeducoes { get; set; }
        public decimal ValorDescontoItem { get; set; }
        public decimal ValorDescontoRateado { get; set; }
        public decimal Aliquota { get; set; }
        /// <summary>
        /// Each tax has its own value, rate and retained value, so the retained amount is stored
        /// apart from the tax value and is not computed from it.
        /// </summary>
        public decimal ValorIss { get; set; }
        public decimal ValorIssRetido { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal ValorPisRetido { get; set; }
        public decimal AliquotaCofins { get; set; }
        public decimal ValorCofinsRetido { get; set; }
        public decimal ValorCsll { get; set; }
        public decimal AliquotaCsll { get; set; }
        public decimal ValorCsllRetido { get; set; }
        public decimal ValorInss { get; set; }
        public decimal AliquotaInss { get; set; }
        public decimal ValorInssRetido { get; set; }
        public decimal ValorIr { get; set; }
        public decimal AliquotaIr { get; set; }
        public decimal ValorIrRetido { get; set; }
        public string ItemListaServico { get; set; }
        public string DescricaoServico { get; set; }
        public string DescricaoAtividade { get; set; }
        public string Observacoes { get; set; }
        public string CodigoCnae { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        /// <summary>
        /// CodigoMunicipio is a long, CodigoMunicipioPrestacaoServico an int and
        /// Nfse.CodigoMunicipioPrestacaoServico a string, so copying between them needs conversion.
        /// </summary>
        public long CodigoMunicipio { get; set; }
        public int CodigoMunicipioPrestacaoServico { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        /// <summary>
        /// A separate flag; nothing here ties it to the retained PIS and COFINS values.
        /// </summary>
        public bool RetemPisCofins { get; set; }
        public int TributacaoIssqn { get; set; }
        public int CodigoMunicipioTributacaoServico { get; set; }
    }
}
