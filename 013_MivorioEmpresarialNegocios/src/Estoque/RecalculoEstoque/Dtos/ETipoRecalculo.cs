namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;

/// <summary>
/// Tipo de recalculo do estoque
/// </summary>
public enum ETipoRecalculo
{
    /// <summary>
    /// Filtros limits the run to the chosen filters, while Geral runs over everything.
    /// </summary>
    Filtros = 0,
    Geral = 1
}
