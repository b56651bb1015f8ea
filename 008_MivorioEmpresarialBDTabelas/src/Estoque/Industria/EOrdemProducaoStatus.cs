namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Industria
{
    /// <summary>
    /// CD_STATUS of TBL_ORDEM_PRODUCAO (OrdemProducao.Status). It follows the entries' numbering
    /// (EStatusLancamento): 1 open; the stock and Siproquim queries read 2 as a finished order.
    /// </summary>
    public enum EOrdemProducaoStatus
    {
        Aberto = 1
    }
}
