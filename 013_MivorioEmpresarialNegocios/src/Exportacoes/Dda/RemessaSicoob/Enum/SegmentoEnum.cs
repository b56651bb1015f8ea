namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda.RemessaSicoob.Enum;

/// <summary>
/// Segmentos do DDA
/// </summary>
public enum SegmentoEnum
{
    /// <summary>
    /// Segmento A e B
    /// </summary>
    SegmentoAB = 1,

    /// <summary>
    /// Segmento J e J52
    /// </summary>
    SegmentoJJ_52 = 2,

    /// <summary>
    /// Segmento O
    /// </summary>
    SegmentoO = 3,

    /// <summary>
    /// Segmento N
    /// </summary>
    SegmentoN = 4
}
