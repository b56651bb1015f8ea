namespace Mivorio.Empresarial.Negocios.Fcp.Enum
{
    /// <summary>
    /// Document a stock, lot or FCP posting comes from (in the order the lot service maps them).
    /// </summary>
    public enum OrigemLancamento
    {
        NotaVenda,
        Orcamento,
        OutrasNotas,
        Pedido,
        TransferenciaFilial,
        NotaEntrada,
        Fracionamento,
        ContagemEstoque,
        Requisicao,
        OrdemProducao,
        OrdemServico,
        DeclaracaoImportacao,
        PreVenda,
        NaoInformado,
        Desconhecido
    }
}
