using Mivorio.GeradorArquivoTexto;

namespace Valdator.FileGenerator.Enums
{
    /// <summary>
    /// The two padding sides of LadoPad under their English names.
    /// </summary>
    public enum PaddingOrientation
    {
        Left = LadoPad.Esquerda,
        Right = LadoPad.Direita
    }
}
