namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Fiscal posting: taxes, series, seller and accounting table, plus audit fields.
    /// </summary>
    public interface ILancamentoFiscal : IEntidadeBase, ILancamentoImpostosCompleto
    {
        //QU/QM - VR_RETENCOES_PRODUTOS
        decimal ValorRetencoesProdutos { get; set; }
        //QU/QM - CD_SERIENF 
        int? CodigoSerieNotaFiscal { get; set; }
        //QU/QM - VR_PIS
        decimal ValorPIS { get; set; }
        //QU/QM - VR_COFINS
        decimal ValorConfins { get; set; }
        //QU/QM - CD_VENDEDOR
        int? CodigoVendedor { get; set; }
        //QU/QM - CD_TABELACONTABIL
        int? CodigoTabelaContabil { get; set; }
    }
}
