namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Industria
{
    /// <summary>
    /// CD_STATUS of TBL_ORDEM_PRODUCAO (OrdemProducao.Status). It follows the entries' numbering
    /// (EStatusLancamento): 1 open; the stock and Siproquim queries read 2 as a finished order;
    /// 3, in progress there, is an order still in production.
    /// </summary>
    public enum EOrdemProducaoStatus
    {
        Aberto = 1,
        Producao = 3
    }
}
