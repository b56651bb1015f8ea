using System;
using System.Globalization;

namespace Mivorio.LeitorArquivo.Atributos
{
    /// <summary>
    /// Read side of a fixed-width line: the property takes the characters from PosicaoInicial to
    /// PosicaoFinal, both counted from 1 and both included (2 to 9 is eight characters).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class Dado : Attribute
    {
        public int PosicaoInicial { get; set; }
        public int PosicaoFinal { get; set; }

        /// <summary>
        /// A line that ends before PosicaoFinal gives what it has (its trailing blanks were cut).
        /// </summary>
        protected string Recortar(string linha)
        {
            var inicio = Math.Min(PosicaoInicial - 1, linha.Length);
            return linha.Substring(inicio, Math.Min(PosicaoFinal - PosicaoInicial + 1, linha.Length - inicio));
        }

        public abstract object Ler(string linha);
    }

    /// <summary>
    /// Text without the blanks that pad it.
    /// </summary>
    public class DadoTexto : Dado
    {
        public override object Ler(string linha)
        {
            return Recortar(linha).Trim();
        }
    }

    /// <summary>
    /// An integer; anything but digits (and the blanks around them) fails the parse.
    /// </summary>
    public class DadoNumerico : Dado
    {
        public override object Ler(string linha)
        {
            return int.Parse(Recortar(linha), CultureInfo.InvariantCulture);
        }
    }
}
