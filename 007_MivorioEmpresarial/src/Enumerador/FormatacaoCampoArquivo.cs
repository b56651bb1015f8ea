/*
 * Values are explicit and out of declaration order; data is 0, so it is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum FormatacaoCampoArquivo
    {
        nenhuma = 3,
        espacosDireita = 1,
        espacosEsquerda = 2,        
        zerosDireita = 6,
        zerosEsquerda = 7,
        removerEspacos = 4,
        valor = 5,
        data = 0
    }
}
