namespace Mivorio.GeradorArquivoTexto
{
    /// <summary>
    /// Explicit values keep these numbers fixed if the members are reordered.
    /// The layouts spell the same two sides in several ways; each spelling has the value of its side.
    /// </summary>
    public enum LadoPad
    {
        Esquerda = 0,
        Direita = 1,
        Esquerdo = Esquerda, ESQUERDO = Esquerda, Left = Esquerda, EsquerdaPreencherCom = Esquerda,
        Direito = Direita, DIREITO = Direita, Right = Direita, DireitaPreencherCom = Direita
    }
}
