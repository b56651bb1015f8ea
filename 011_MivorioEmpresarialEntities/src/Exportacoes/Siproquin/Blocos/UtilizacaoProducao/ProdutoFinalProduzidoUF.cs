/*
 * Describes one fixed-width text line of type "UF". Each property's ValorTexto, ValorDecimal or
 * ValorData attribute gives its Indice, its start and end positions and its padding. Each
 * PosicaoFinal equals the next field's PosicaoInicial, so the fields run end to end from position
 * 1 to 250. Ncm is reformatted when it is read and Concentracao when it is written.
 */
using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoProducao
{
    public class ProdutoFinalProduzidoUF : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            get
            {
                // An 8-character code is split 4-2-2 behind "PC": "29051100" reads as
                // "PC2905.11.00", which is 12 characters in the field from 3 to 16. Any other
                // length comes back as stored. Ncm must be set before it is read, because Length
                // is taken without a null check.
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
                // A single space becomes three spaces, which fills the field from 16 to 19.
                // Anything else is left-padded with zeros, so "5" becomes "005", while "1234"
                // keeps all four characters.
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

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 40, PosicaoFinal = 240, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DescricaoProducao { get; set; }

        [ValorData(Indice = 8, PosicaoInicial = 240, PosicaoFinal = 250, LadoPad = LadoPad.Esquerda)]
        public DateTime DataProducao { get; set; }

        /// <summary>
        /// Get-only with a fixed value, so every instance carries "UF" in positions 1 to 3. Its
        /// Indice is 1 even though it is declared last.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "UF";

        public ProdutoFinalProduzidoUF() : base("")
        {

        }
    }

}
