/*
 * Lays out one fixed-width detail line tagged with the segment letter "J" and the code 52. It
 * carries the type, number and name of a payer and a beneficiary, followed by a 79-position key.
 * Its sixteen attributed properties chain from position 1 to 241 with no gaps. Constants cover the
 * bank, lot, record type, segment letter and blank areas. The caller sets the sequence number, the
 * movement code and the party data.
 */
using Mivorio.GeradorArquivoTexto;
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos
{
    public class SegmentoJ52 : ConteudoLinha
    {
        /// <summary>
        /// Unlike the other classes, the bank code 237 is an integer padded with '0'. It still
        /// occupies positions 1 to 4.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 237;

        /// <summary>
        /// Fixed at 1, so it is written as "0001" across positions 4 to 8, whatever the header's
        /// lot number is.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        /// <summary>
        /// Set by the caller. Over five positions, a value of 7 becomes "00007".
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);

        /// <summary>
        /// A two-character code right-aligned with zeros, so a one-character value such as "1" is
        /// written as "01".
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoMovimentoRemessa { get; set; }

        /// <summary>
        /// The constant 52 fills both positions from 18 to 20, so no padding is applied.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoRegistroOpcional { get; } = 52;

        /// <summary>
        /// A single position, so only a one-digit type fits.
        /// </summary>
        [ValorNumerico(Indice = 9, PosicaoInicial = 20, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int PagadorInscricaoTipo { get; set; }

        /// <summary>
        /// Fifteen positions, filled with zeros on the left when the number is shorter.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 21, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PagadorInscricaoNumero { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 36, PosicaoFinal = 76, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string PagadorNome { get; set; }

        /// <summary>
        /// The beneficiary fields repeat the payer layout: one digit, fifteen zero-filled positions
        /// and forty space-filled ones.
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 76, PosicaoFinal = 77, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int BeneficiarioInscricaoTipo { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 77, PosicaoFinal = 92, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string BeneficiarioInscricaoNumero { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 132, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string BeneficiarioNome { get; set; }

        /// <summary>
        /// Seventy-nine positions from 132 to 211, padded with spaces on the right.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 132, PosicaoFinal = 211, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ChavePix { get; set; }

        /// <summary>
        /// Thirty spaces exactly fill positions 211 to 241, so the line needs no padding at its
        /// end.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 211, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 30);
    }
}
