namespace Mivorio.Empresarial.Entities.Enums
{
    /// <summary>
    /// Kind of a material in a formula, as the Siproquim queries read it from TBL_MATERIAIS.X_CONTROLADO:
    /// a controlled product (1) or a non-controlled input (0).
    /// </summary>
    public enum FichaSubstituicaoTipoProduto
    {
        SUBPRODUTO = 0,
        PRODUTO = 1
    }
}
