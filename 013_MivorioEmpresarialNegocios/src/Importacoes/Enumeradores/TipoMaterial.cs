namespace Mivorio.Empresarial.Negocios.Importacoes.Enumeradores
{
    /// <summary>
    /// Which registration ImportacaoNFeItemServico creates for an imported item: the industrialized
    /// product or the consumed input. Not stored.
    /// </summary>
    public enum TipoMaterial
    {
        Industrializado = 1,
        InsumoConsumo = 2
    }
}
