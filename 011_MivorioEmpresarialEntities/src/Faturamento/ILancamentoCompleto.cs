namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Posting with services, discount percentage, situation and freight.
    /// </summary>
    public interface ILancamentoCompleto : ILancamento
    {
        //QU/QM - VR_SERVICOS
        decimal ValorServicos { get; set; }
        //QU/QM - SOMA_PERCENTUAL_DESC
        decimal PercentualDesconto { get; set; }
        //QU/QM - CD_STATUS_SITUACAO
        int CodigoStatusSituacao { get; set; }
        //QU/QM - VR_FRETE
        decimal ValorFrete { get; set; }
    }
}
