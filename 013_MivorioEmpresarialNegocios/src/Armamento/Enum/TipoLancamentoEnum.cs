namespace Mivorio.Empresarial.Negocios.Armamento.Enum
{
    /// <summary>
    /// O nó tipoLancamento no armamento, 0 = nota de venda , 
    /// 1= outras notas
    /// </summary>
    public enum TipoLancamentoEnum
    {
        /// <summary>
        /// These values are written to the tipoLancamento node, so the numbers must stay fixed.
        /// </summary>
        NotaVenda = 0,
        OutrasNotas = 1
    }
}
