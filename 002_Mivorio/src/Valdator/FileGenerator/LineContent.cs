using Mivorio.GeradorArquivoTexto;

namespace Valdator.FileGenerator
{
    /// <summary>
    /// ConteudoLinha under its English name: a line built from the properties marked with the
    /// Valdator.FileGenerator.Attributes values, in Indice order (Generate is ConteudoLinha.Gerar).
    /// </summary>
    public class LineContent : ConteudoLinha
    {
        public LineContent(string separador = "", bool usarSeparadorInicio = false, bool usarSeparadorFim = false)
            : base(separador, usarSeparadorInicio, usarSeparadorFim)
        {
        }
    }
}
