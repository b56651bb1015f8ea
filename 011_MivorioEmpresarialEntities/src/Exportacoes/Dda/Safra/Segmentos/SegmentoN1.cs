/*
 * Holds only columns 111 to 241 of an N line. Its Indice starts at 13, following SegmentoN's last
 * field, index 12, which ends at column 111. Every property is settable and none has a default, so
 * the text fields start null and TipoIdentificacaoEmpresa starts at 0. It shares its first four
 * fields with SegmentoN2 and differs from column 135 onward, where it has a six-column competence
 * period and three 15-column values.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoN1 : ConteudoLinha
    {
        public SegmentoN1() : base("", false, false)
        {
        }

        [ValorTexto(
            Indice = 13,
            PosicaoInicial = 111,
            PosicaoFinal = 117,
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }
        
        /// <summary>
        /// Two-digit identification type, so 1 becomes 01.
        /// </summary>
        [ValorNumerico(
            Indice = 14,
            PosicaoInicial = 117,
            PosicaoFinal = 119,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }
        
        /// <summary>
        /// Fourteen columns, zero-filled on the left.
        /// </summary>
        [ValorTexto(
            Indice = 15,
            PosicaoInicial = 119,
            PosicaoFinal = 133,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string IdentificacaoContribuinte { get; set; }
        
        [ValorTexto(
            Indice = 16,
            PosicaoInicial = 133,
            PosicaoFinal = 135,
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string CodigoIdentificacaoTributo { get; set; }
        
        /// <summary>
        /// Six columns, zero-filled on the left.
        /// </summary>
        [ValorTexto(
            Indice = 17,
            PosicaoInicial = 135,
            PosicaoFinal = 141,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string MesAnoCompetencia { get; set; }
        
        /// <summary>
        /// Amounts are text, each zero-filled over 15 columns, so 2500 becomes 000000000002500.
        /// </summary>
        [ValorTexto(
            Indice = 18,
            PosicaoInicial = 141,
            PosicaoFinal = 156,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorPrevistoPagamentoInss { get; set; }
        
        [ValorTexto(
            Indice = 19,
            PosicaoInicial = 156,
            PosicaoFinal = 171,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorOutrasEntidades { get; set; }
        
        [ValorTexto(
            Indice = 20,
            PosicaoInicial = 171,
            PosicaoFinal = 186,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string AtualizacaoMonetaria { get; set; }
        
        /// <summary>
        /// Forty-five columns, 186 to 231, space-filled on the right.
        /// </summary>
        [ValorTexto(
            Indice = 21,
            PosicaoInicial = 186,
            PosicaoFinal = 231,
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }
        
        /// <summary>
        /// Ten columns close the line at 241, with spaces added on the left.
        /// </summary>
        [ValorTexto(
            Indice = 22,
            PosicaoInicial = 231,
            PosicaoFinal = 241,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }
    }
}
