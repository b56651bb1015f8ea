/*
 * Lays out a J line that carries optional record 52, using the same attribute scheme as SegmentoJ.
 * It shares SegmentoJ's leading bank, lot, record type, sequence and segment letter J. The
 * constant 52 at columns 18 to 20 is what sets it apart from a plain J line. After the movement
 * code it holds three party blocks named Pagador, Beneficiario and Pagadorr. Each block is an
 * inscription type digit, a 15-column zero-filled inscription number and a 40-column name. The
 * ranges run contiguously up to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoJ52 : ConteudoLinha
    {
        /// <summary>
        /// Like the other segments, this passes an empty string and two false flags to
        /// ConteudoLinha, and settable fields start at null or 0.
        /// </summary>
        public SegmentoJ52() : base("", false, false)
        {
        }

        [ValorNumerico(
              Indice = 1,
              PosicaoInicial = 1,
              PosicaoFinal = 4,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroBanco { get; } = 422;

        [ValorNumerico(
              Indice = 2,
              PosicaoInicial = 4,
              PosicaoFinal = 8,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(
              Indice = 3,
              PosicaoInicial = 8,
              PosicaoFinal = 9,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(
              Indice = 4,
              PosicaoInicial = 9,
              PosicaoFinal = 14,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(
              Indice = 5,
              PosicaoInicial = 14,
              PosicaoFinal = 15,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        /// <summary>
        /// A single blank column between the segment letter and the movement code.
        /// </summary>
        [ValorTexto(
              Indice = 6,
              PosicaoInicial = 15,
              PosicaoFinal = 16,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);

        /// <summary>
        /// Text with zero padding, so a one-digit code is right-aligned behind a zero.
        /// </summary>
        [ValorTexto(
              Indice = 7,
              PosicaoInicial = 16,
              PosicaoFinal = 18,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string CodigoMovimentoRemessa { get; set; }
        
        /// <summary>
        /// Fixed at 52 over two columns, so the value fills its span without padding.
        /// </summary>
        [ValorNumerico(
              Indice = 8,
              PosicaoInicial = 18,
              PosicaoFinal = 20,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int CodigoRegistroOpcional { get; } = 52;

        /// <summary>
        /// One digit, 0 when not set.
        /// </summary>
        [ValorNumerico(
             Indice = 9,
             PosicaoInicial = 20,
             PosicaoFinal = 21,
             LadoPad = LadoPad.Esquerda,
             CaracterPad = '0')]
        public int PagadorInscricaoTipo { get; set; }

        /// <summary>
        /// Fifteen columns zero-filled on the left, so a 14-character value such as 12345678000199
        /// becomes 012345678000199.
        /// </summary>
        [ValorTexto(
              Indice = 10,
              PosicaoInicial = 21,
              PosicaoFinal = 36,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string PagadorInscricaoNumero { get; set; }

        /// <summary>
        /// Name in 40 columns, space-filled on the right.
        /// </summary>
        [ValorTexto(
             Indice = 11,
             PosicaoInicial = 36,
             PosicaoFinal = 76,
             LadoPad = LadoPad.Direita,
             CaracterPad = ' ')]
        public string PagadorNome { get; set; }

        /// <summary>
        /// Inscription type digit for the Beneficiario block.
        /// </summary>
        [ValorNumerico(
              Indice = 12,
              PosicaoInicial = 76,
              PosicaoFinal = 77,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int BeneficiarioInscricaoTipo { get; set; }

        /// <summary>
        /// Same 15-column zero-filled layout as PagadorInscricaoNumero.
        /// </summary>
        [ValorTexto(
              Indice = 13,
              PosicaoInicial = 77,
              PosicaoFinal = 92,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string BeneficiarioInscricaoNumero { get; set; }

        [ValorTexto(
              Indice = 14,
              PosicaoInicial = 92,
              PosicaoFinal = 132,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string BeneficiarioNome { get; set; }

        /// <summary>
        /// This block is padded like the payer and payee fields above: the number is zero-filled on
        /// the left and the name is filled with spaces on the right.
        /// </summary>
        [ValorNumerico(
              Indice = 15,
              PosicaoInicial = 132,
              PosicaoFinal = 133,
              LadoPad = LadoPad.Direita,
              CaracterPad = '0')]
        public int PagadorrInscricaoTipo { get; set; }

        /// <summary>
        /// Fifteen columns, 133 to 148, zero-filled on the left.
        /// </summary>
        [ValorTexto(
              Indice = 16,
              PosicaoInicial = 133,
              PosicaoFinal = 148,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string PagadorrInscricaoNumero { get; set; }

        /// <summary>
        /// Name in 40 columns, 148 to 188.
        /// </summary>
        [ValorTexto(
              Indice = 17,
              PosicaoInicial = 148,
              PosicaoFinal = 188,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string PagadorrNome { get; set; }

        /// <summary>
        /// Filler text over columns 188 to 241. Its value is 30 spaces, and right-side space
        /// padding extends it over the full range.
        /// </summary>
        [ValorTexto(
              Indice = 18,
              PosicaoInicial = 188,
              PosicaoFinal = 241, 
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ',  30);
    }
}
