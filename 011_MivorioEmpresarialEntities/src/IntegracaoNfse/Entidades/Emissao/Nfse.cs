using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// One NFS-e (RPS) to transmit: the header NfseRepositorio.BuscarNfse reads for a billing entry, then its services, customer, intermediary, construction work and payments.
    /// </summary>
    public class Nfse
    {
        public int CodigoLancamento { get; set; }
        public string NumeroLote { get; set; }
        public string NumeroRps { get; set; }
        public string Serie { get; set; }
        public int NaturezaOperacao { get; set; }
        public int OptanteSimplesNacional { get; set; }
        public int RegimeEspecialTributacao { get; set; }
        public System.DateTime? DataCompetencia { get; set; }
        public int? CodigoLancamentoNotaFacil { get; set; }
        public string CodigoMunicipioPrestacaoServico { get; set; }
        public string DescricaoMunicipioPrestacaoServico { get; set; }
        public string JsonNfse { get; set; }
        public List<ServicoNfse> Servicos { get; set; }
        public EntidadeNfse Tomador { get; set; }
        public EntidadeNfse IntermediarioServico { get; set; }
        public ObraNfse Obra { get; set; }
        public List<PagamentoNfse> Pagamentos { get; set; }
    }
}
