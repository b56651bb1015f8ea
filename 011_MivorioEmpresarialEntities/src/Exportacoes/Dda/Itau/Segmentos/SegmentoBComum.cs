/*
 * Extends SegmentoB into a full segment B line carrying an inscription, address fields, CEP, state
 * and e-mail in positions 15 to 241. Its Indice values continue at 6 after the five inherited
 * ones. Its first span starts exactly where SegmentoB's last ends, so inherited and declared
 * fields together cover all 240 characters.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoBComum : SegmentoB
    {
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18)]
        public string Filler { get; } = new string(' ', 3);

        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19)]
        public int TipoInscricao { get; set; }

        /// <summary>
        /// Fourteen zero-filled positions, so "123" is declared as "00000000000123".
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricao { get; set; }

        /// <summary>
        /// Endereco, Complemento, Bairro and Cidade pad with spaces on the right, so short values
        /// stay left-aligned in their 30, 15, 15 and 20 positions.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Endereco { get; set; }

        /// <summary>
        /// An int written in five zero-filled positions, so 42 is declared as "00042".
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Numero { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// One hundred positions, 128 to 228: the span SegmentoBPix uses for ChavePix.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 128, PosicaoFinal = 228, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Email { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 228, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; set; } = new string(' ', 30);

        [ValorTexto(Indice = 18, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; set; }

        /// <summary>
        /// Calls SegmentoB's parameterless constructor, which passes the base arguments on to
        /// ConteudoLinha.
        /// </summary>
        public SegmentoBComum()
            : base()
        {
        }
    }
}
