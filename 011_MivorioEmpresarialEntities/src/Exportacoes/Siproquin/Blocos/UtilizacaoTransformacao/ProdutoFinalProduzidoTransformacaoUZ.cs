/*
 * Describes the fixed-width "UZ" line. It shares the first six fields with the "UP" line, then
 * adds DataTransformacao from 40 to 50 and ReacaoQuimica from 50 to 250. That way it reaches the
 * same 250-position end as the "UF" line, through a date followed by a text instead of a text
 * followed by a date.
 */
using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao
{
    public class ProdutoFinalProduzidoTransformacaoUZ : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            get
            {
                // Eight characters become "PC" plus dotted groups of 4, 2 and 2, so "38249999"
                // reads as "PC3824.99.99". Other lengths pass through unchanged. _ncm must be
                // assigned before any read.
                if (_ncm.Length == 8)
                    return $"PC{_ncm.Substring(0, 4)}.{_ncm.Substring(4, 2)}.{_ncm.Substring(6, 2)}";
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        private string _concentracao;
        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get { return _concentracao; }
            set
            {
                // " " is stored as "   " to fill three positions. Other values are zero-padded on
                // the left to at least three characters, so "7" becomes "007".
                if (value.Equals(" "))
                    _concentracao = "   ";
                else
                    _concentracao = value.PadLeft(3, '0');
            }
        }

        [ValorDecimal(Indice = 4, PosicaoInicial = 19, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }

        /// <summary>
        /// The ValorData attribute sets no CaracterPad, unlike the text and decimal fields. It gets
        /// a 10-position span.
        /// </summary>
        [ValorData(Indice = 7, PosicaoInicial = 40, PosicaoFinal = 50, LadoPad = LadoPad.Esquerda)]
        public DateTime DataTransformacao { get; set; }

        /// <summary>
        /// The widest field, covering 200 positions from 50 to 250. It is padded on the Esquerda
        /// side, while the "UF" description of the same width uses Direita.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 50, PosicaoFinal = 250, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ReacaoQuimica { get; set; }

        /// <summary>
        /// Constant "UZ" in positions 1 to 3, with Indice 1 even though it is declared last.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "UZ";

        public ProdutoFinalProduzidoTransformacaoUZ() : base("")
        {

        }
    }

}
