/*
 * Describes one detail record of a 400-character remittance line. Unlike the other layout,
 * PosicaoInicial and PosicaoFinal are start and end offsets. Each field begins where the previous
 * one ends, running from 1 to 401, and its width is the difference. The blank fillers match this:
 * Brancos1 spans 2 to 21 and holds 19 spaces. Fixed values come from get-only initializers.
 * Everything about the title and the payer is set by the caller. That includes
 * NumeroSequencialRegistro, which occupies the same final six positions in the header and trailer
 * records.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime
{
    public class DetalheRemessaUniprime : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int IdentificacaoRegistro { get; } = 1;

        [ValorTexto(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 21, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos1 { get; } = new string(' ', 19);

        /// <summary>
        /// Text left-padded with '0' to 17 characters (38 minus 21).
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 21, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoEmpresaBeneficiariaBanco { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 38, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroControleParticipante { get; set; }

        /// <summary>
        /// 084 is the int 84, written "084" by the three-character '0' padding.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 63, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoBancoCamaraCompensacao { get; } = 084;

        [ValorNumerico(Indice = 6, PosicaoInicial = 66, PosicaoFinal = 67, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CampoMulta { get; set; } //0 = Sem Multa | 1 = Com Multa | 2 = Dado Inválido

        /// <summary>
        /// Four characters left-padded with '0'. Because this is a string, the caller decides how
        /// the percentage is scaled into digits.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 67, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PercentualMulta { get; set; }

        /// <summary>
        /// Eleven characters (71 to 82) left-padded with '0'. The following one-character field
        /// holds its check digit.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 71, PosicaoFinal = 82, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoTituloBanco { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 82, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DigitoAutoReferenciaNumeroBancario { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 83, PosicaoFinal = 93, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos2 { get;  } = new string(' ', 10);

        [ValorNumerico(Indice = 11, PosicaoInicial = 93, PosicaoFinal = 94, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CondicaoImpressaoPapeletaCobranca { get; set; } // 2 = Cobrança Parcial | 4 = Impressão pelo Próprio Cliente

        [ValorTexto(Indice = 12, PosicaoInicial = 94, PosicaoFinal = 109, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos3 { get; } = new string(' ', 15);

        /// <summary>
        /// Two positions, so the value 1 is written "01".
        /// </summary>
        [ValorNumerico(Indice = 13, PosicaoInicial = 109, PosicaoFinal = 111, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdentificacaoOcorrencia { get; } = 1;//1: Remessa

        [ValorTexto(Indice = 14, PosicaoInicial = 111, PosicaoFinal = 121, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// The ddMMyy format yields six characters, exactly the span from 121 to 127.
        /// </summary>
        [ValorData(Indice = 15, PosicaoInicial = 121, PosicaoFinal = 127, LadoPad = LadoPad.Esquerda, FormatoData = "ddMMyy")]
        public DateTime DataVencimentoTitulo { get; set; }

        /// <summary>
        /// Thirteen characters left-padded with '0'. As a string, the amount must already be turned
        /// into a digit string by the caller.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 127, PosicaoFinal = 140, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 140, PosicaoFinal = 148, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos4 { get; } = new string(' ', 8);

        /// <summary>
        /// Two positions, so 1 is written "01".
        /// </summary>
        [ValorNumerico(Indice = 18, PosicaoInicial = 148, PosicaoFinal = 150, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int EspecieTitulo { get; } = 1; //Tipo cobrança majoritario

        /// <summary>
        /// "N" fills the single position, so the '0' padding never applies.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 150, PosicaoFinal = 151, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public string Aceite { get; } = "N";

        [ValorData(Indice = 20, PosicaoInicial = 151, PosicaoFinal = 157, LadoPad = LadoPad.Esquerda, FormatoData = "ddMMyy")]
        public DateTime DataEmissaoTitulo { get; set; }

        /// <summary>
        /// Value 0 padded with '0' to four positions gives "0000", whichever side is padded.
        /// </summary>
        [ValorNumerico(Indice = 21, PosicaoInicial = 157, PosicaoFinal = 161, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public int Zeros { get; } = 0000;

        [ValorTexto(Indice = 22, PosicaoInicial = 161, PosicaoFinal = 174, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMoraDiaAtraso { get; set; }

        /// <summary>
        /// Declared as text rather than ValorData, so the caller formats these six characters
        /// itself instead of passing a DateTime.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 174, PosicaoFinal = 180, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataLimiteConcessaoDesconto { get; set; }

        /// <summary>
        /// Thirteen characters left-padded with '0', formatted by the caller like ValorTitulo.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 180, PosicaoFinal = 193, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDesconto { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 193, PosicaoFinal = 206, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos5 { get; } = new string(' ', 13);

        /// <summary>
        /// Same 13-character, '0'-padded string form as the other amount fields.
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 206, PosicaoFinal = 219, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorAbatimento { get; set; }

        /// <summary>
        /// Two positions, so 1 or 2 is written "01" or "02".
        /// </summary>
        [ValorNumerico(Indice = 27, PosicaoInicial = 219, PosicaoFinal = 221, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricaoPagador { get; set; } // 01 = CPF | 02 = CNPJ

        /// <summary>
        /// Fourteen characters left-padded with '0'. A CNPJ fills all 14, while a CPF gets leading
        /// zeros.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 221, PosicaoFinal = 235, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoPagador { get; set; }

        /// <summary>
        /// Forty characters (235 to 275), left-aligned with spaces on the right.
        /// </summary>
        [ValorTexto(Indice = 29, PosicaoInicial = 235, PosicaoFinal = 275, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomePagador { get; set; }

        [ValorTexto(Indice = 30, PosicaoInicial = 275, PosicaoFinal = 315, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string EnderecoPagador { get; set; }

        [ValorTexto(Indice = 31, PosicaoInicial = 315, PosicaoFinal = 327, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos6 { get; } = new string(' ', 12);

        /// <summary>
        /// Eight characters left-padded with '0'.
        /// </summary>
        [ValorTexto(Indice = 32, PosicaoInicial = 327, PosicaoFinal = 335, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CepPagador { get; set; }

        [ValorTexto(Indice = 33, PosicaoInicial = 335, PosicaoFinal = 355, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string BairroPagador { get; set; }

        /// <summary>
        /// Thirty-eight characters (355 to 393), right-padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 34, PosicaoInicial = 355, PosicaoFinal = 393, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CidadePagador { get; set; }

        [ValorTexto(Indice = 35, PosicaoInicial = 393, PosicaoFinal = 395, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UfPagador { get; set; }

        /// <summary>
        /// The last six positions, 395 to 401. The caller numbers each line, and 2 becomes
        /// "000002".
        /// </summary>
        [ValorNumerico(Indice = 36, PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public DetalheRemessaUniprime() : base("", false, false)
        {
        }
    }
}
