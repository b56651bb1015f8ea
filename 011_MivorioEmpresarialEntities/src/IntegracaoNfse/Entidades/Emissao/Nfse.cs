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
