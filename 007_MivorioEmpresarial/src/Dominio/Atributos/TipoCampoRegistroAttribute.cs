/*
 * Property-level attribute that describes one field of a fixed-position record: a start position,
 * a length, a formatting kind, optional source and target format strings, and a count of decimal
 * places. Each of the five shorter constructors chains to the six-argument one and fills in
 * whatever strings or count it lacks. The private setters mean the values can only be set through
 * a constructor.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Atributos
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TipoCampoRegistroAttribute : Attribute
    {
        /// <summary>
        /// Plain field with no format strings and no decimal count.
        /// </summary>
        public TipoCampoRegistroAttribute(int posicaoInicial, int tamanho, Enumerador.FormatacaoCampoArquivo tipoFormatacao)
            : this(posicaoInicial, tamanho, tipoFormatacao, string.Empty, string.Empty, 0) { }

        /// <summary>
        /// Date field: the first string becomes FormatacaoOrigem and the second becomes Formatacao.
        /// </summary>
        public TipoCampoRegistroAttribute(int posicaoInicial, int tamanho, Enumerador.FormatacaoCampoArquivo tipoFormatacao, string formatacaoDataOrigem, string formatacaoData)
            : this(posicaoInicial, tamanho, tipoFormatacao, formatacaoDataOrigem, formatacaoData, 0) { }

        /// <summary>
        /// The single format string goes to Formatacao, the target, not to FormatacaoOrigem.
        /// </summary>
        public TipoCampoRegistroAttribute(int posicaoInicial, int tamanho, Enumerador.FormatacaoCampoArquivo tipoFormatacao, string formatacaoValor)
            : this(posicaoInicial, tamanho, tipoFormatacao, string.Empty, formatacaoValor, 0) { }

        /// <summary>
        /// Same as the single-format constructor, with the decimal count passed through as
        /// casasDecimais.
        /// </summary>
        public TipoCampoRegistroAttribute(int posicaoInicial, int tamanho, Enumerador.FormatacaoCampoArquivo tipoFormatacao, string formatacaoValor, int numeroCasasDecimaisAdicionarSeparador)
            : this(posicaoInicial, tamanho, tipoFormatacao, string.Empty, formatacaoValor, numeroCasasDecimaisAdicionarSeparador) { }

        /// <summary>
        /// Decimal count only, so both format strings stay empty.
        /// </summary>
        public TipoCampoRegistroAttribute(int posicaoInicial, int tamanho, Enumerador.FormatacaoCampoArquivo tipoFormatacao, int numeroCasasDecimaisAdicionarSeparador)
            : this(posicaoInicial, tamanho, tipoFormatacao, string.Empty, string.Empty, numeroCasasDecimaisAdicionarSeparador) { }

        /// <summary>
        /// All other constructors funnel here, so unset strings are string.Empty, never null, and
        /// the decimal count is 0.
        /// </summary>
        public TipoCampoRegistroAttribute(int inicio, int tamanho, Enumerador.FormatacaoCampoArquivo formatacao, string formatoOrigem = "", string formatoDestino = "", int casasDecimais = 0)
        {
            this.Formatacao = formatoDestino;
            this.FormatacaoOrigem = formatoOrigem;

            this.NumeroCasasDecimaisAdicionarSeparador = casasDecimais;

            this.PosicaoInicial = inicio;
            this.Tamanho = tamanho;
            this.TipoFormatacao = formatacao;
        }

        public string Formatacao { get; private set; }
        public string FormatacaoOrigem { get; private set; }
        public int NumeroCasasDecimaisAdicionarSeparador { get; private set; }
        public int PosicaoInicial { get; private set; }
        public int Tamanho { get; private set; }
        public Enumerador.FormatacaoCampoArquivo TipoFormatacao { get; private set; }
    }
}
