/*
 * Describes the fixed-width "UT" line. It has the same Ncm, Concentracao, Densidade, Quantidade,
 * UnidadeMedida and DataTransformacao fields as the "UZ" line, at the same positions, but ends at
 * position 50 with no reaction text. The getter reformats Ncm on read and the setter normalizes
 * Concentracao on write.
 */
using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao
{
    public class UtilizacaoTransformacaoUT : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            get
            {
                // Eight characters turn into the "PC" form, so "29051100" becomes "PC2905.11.00".
                // Other lengths come back as stored. The getter requires a non-null value to have
                // been set.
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
                // A lone space is widened to three spaces. Otherwise zeros are added on the left
                // up to three characters, so "45" becomes "045". A longer value is not cut.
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
        /// The last field, covering 10 positions from 40 to 50. Setting no CaracterPad differs from
        /// the text and decimal fields.
        /// </summary>
        [ValorData(Indice = 7, PosicaoInicial = 40, PosicaoFinal = 50, LadoPad = LadoPad.Esquerda)]
        public DateTime DataTransformacao { get; set; }

        /// <summary>
        /// Get-only "UT" marker with Indice 1 in positions 1 to 3.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "UT";

        public UtilizacaoTransformacaoUT() : base("")
        {

        }
    }

}
