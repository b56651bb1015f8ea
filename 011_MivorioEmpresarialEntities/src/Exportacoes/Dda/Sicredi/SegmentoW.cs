/*
 * Lays out one fixed-width complementary detail line marked with segment code W over columns 1 to
 * 241. Identifiers, the complementary sequence number, the usage code and the first three
 * information fields are fixed by initializers. The caller sets the sequence within the lot and
 * the tax, contributor, FGTS and seal fields. The closing fields are blanks.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoW : ConteudoLinha
    {
        #region Campos

        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 748;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "W";

        /// <summary>
        /// Fixed at 1, as CodigoUsoInformacao is fixed at "1"; both are one column wide.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroComplementar { get; } = 1;

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 17, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoUsoInformacao { get; } = "1";


        /// <summary>
        /// Eighty spaces exactly fill the 17 to 97 span, as they do the next field's 97 to 177,
        /// matching widths taken as end minus start.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 97, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string InformacaoComplementar1 { get; } = new string(' ', 80);

        [ValorTexto(Indice = 9, PosicaoInicial = 97, PosicaoFinal = 177, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string InformacaoComplementar2 { get; } = new string(' ', 80);

        /// <summary>
        /// Two characters fill 177 to 179 with no padding.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 177, PosicaoFinal = 179, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string InformacaoComplementar3 { get; } = "01";

        /// <summary>
        /// These caller-set fields are all text padded right with spaces, so numeric identifiers
        /// are left-aligned rather than zero-filled. For example, an eleven-digit identifier leaves
        /// three trailing spaces in 187 to 201.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 179, PosicaoFinal = 185, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 185, PosicaoFinal = 187, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string TipoIdentificacaoContribuinte { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 187, PosicaoFinal = 201, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string IdentificacaoContribuinte { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 201, PosicaoFinal = 217, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string IdentificadorFgts { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 217, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LacreConectividadeSocial { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 226, PosicaoFinal = 228, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DigitoLacreConectividade { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 228, PosicaoFinal = 229, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebrabanTributo { get; } = new string(' ', 1);

        /// <summary>
        /// Two spaces fill the 229 to 231 span, and the ten spaces of CodigoOcorrenciaRetorno fill
        /// 231 to 241.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 229, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 2);

        [ValorTexto(Indice = 19, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 10);

        #endregion

        #region Construtores

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha.
        /// </summary>
        public SegmentoW() : base("", false, false)
        {
        }

        #endregion
    }
}
