namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;

/// <summary>
/// Modo de recálculo do estoque
/// </summary>
public enum EModoRecalculo
{
    /// <summary>
    /// Tudo recalculates both cost and quantity.
    /// </summary>
    Tudo = 0,
    Custo = 1,
    Estoque = 2
}
