/*
 * Describes the fixed-width "UP" line. Positions 1 to 40 match the "UF" line, but the line stops
 * after the unit field, with no description or date after it. Ncm and Concentracao are normalized
 * the same way as in the other line types, while UnidadeMedida here is padded on the Esquerda side
 * instead of Direita.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoProducao
{
    public class UtilizacaoProducaoUP : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            get
            {
                // Only an 8-character code is reformatted, so "29051100" becomes "PC2905.11.00". A
                // 10-character value is returned unchanged. Reading before any assignment fails on
                // the null field.
                if (_ncm.Length == 8)
                    return $"PC{_ncm.Substring(0, 4)}.{_ncm.Substring(4, 2)}.{_ncm.Substring(6, 2)}";
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        private string _contentracao;
        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get { return _contentracao; }
            set
            {
                // Equals is called on the incoming value itself, so assigning null throws. A
                // single space gives three spaces, and "12" gives "012".
                if (value.Equals(" "))
                    _contentracao = "   ";
                else
                    _contentracao = value.PadLeft(3, '0');
            }
        }

        /// <summary>
        /// Precisao 2 within the 5 positions from 19 to 24. Quantidade below has Precisao 3 within
        /// 15 positions.
        /// </summary>
        [ValorDecimal(Indice = 4, PosicaoInicial = 19, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }

        /// <summary>
        /// Fixed "UP" marker in positions 1 to 3, with Indice 1. There is no setter, so it cannot
        /// be changed per instance.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "UP";

        public UtilizacaoProducaoUP() : base("")
        {

        }
    }

}
