namespace Mivorio.Empresarial.Utilitarios.Enums.Estoque
{
    /// <summary>
    /// CD_OPERACAO of TBL_REQUISICAO: 1 takes material out of the warehouse, 2 gives it back.
    /// </summary>
    public enum ETipoOperacaoRequisicao
    {
        Saida = 1,
        Entrada = 2
    }
}
