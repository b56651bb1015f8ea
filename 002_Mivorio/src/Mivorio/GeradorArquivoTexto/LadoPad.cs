namespace Mivorio.GeradorArquivoTexto
{
    /// <summary>
    /// Explicit values keep these numbers fixed if the members are reordered.
    /// </summary>
    public enum LadoPad
    {
        Esquerda = 0,
        Direita = 1
    }
}
