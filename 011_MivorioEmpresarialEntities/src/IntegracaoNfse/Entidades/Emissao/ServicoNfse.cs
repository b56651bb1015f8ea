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
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public bool RetemPisCofins { get; set; }
        public int TributacaoIssqn { get; set; }
        public int CodigoMunicipioTributacaoServico { get; set; }
    }
}
