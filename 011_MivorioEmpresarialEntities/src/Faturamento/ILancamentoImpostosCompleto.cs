namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Posting with ICMS ST, IPI and FCP ST values and links to the order, service order or quote.
    /// </summary>
    public interface ILancamentoImpostosCompleto : ILancamentoCompleto
    {
        //QU/QM - VR_ICMSST 
        decimal ValorIcmsSubstituicao { get; set; }
        //QU/QM - CD_SERIE 
        int? CodigoSerie { get; set; }
        //QU/QM - CD_PEDVENDA
        int? CodigoPedido { get; set; }
        //QU/QM - CD_ORDSERVICO
        int? CodigoOrdemServico { get; set; }
        //QU/QM - CD_ORCAMENTO
        int? CodigoOrcamento { get; set; }
        //QU/QM - VR_IPI
        decimal ValorIpi { get; set; }
        //QU/QM - VR_FCPST
        decimal ValorFcpSubstituicao { get; set; }
        //QU/QM - CD_ITEMENTREGASPEDIDOS
        int CodigoItemEntrega { get; set; }
        //QU/QM - CD_TIPO_DOCUMENTO
        int? CodigoTipoDocumento { get; set; }
    }
}
