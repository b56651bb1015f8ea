/*
 * Models one detail line of a remessa as a ConteudoLinha whose properties carry ValorNumerico,
 * ValorTexto or ValorData attributes, each with an index and start and end positions. The 38
 * indices map to contiguous ranges, each field's end equal to the next one's start, from position
 * 1 to 401. Getter-only properties with initializers fix blanks and constants such as
 * IdentificacaoOcorrencia, EspecieTitulo 99 and Identificacao "N", while settable ones take
 * per-title data from the caller. Amounts and most dates are strings, so the caller formats them;
 * only DataVencimentoTitulo goes through ValorData.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Inter
{
    public class DetalheRemessaInter : ConteudoLinha
    {
        /// <summary>
        /// Fixed 1 in position 1, padded with a space, where DetalheRemessaJPMorgan pads the same
        /// field with '0'.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, CaracterPad = ' ')]
        public int IdentificacaoRegistro { get; } = 1;

        /// <summary>
        /// Nineteen spaces, matching the 2–21 span exactly.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 21, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos1 { get; } = new string(' ', 19);

        [ValorTexto(Indice = 3, PosicaoInicial = 21, PosicaoFinal = 38, CaracterPad = '0')]
        public string IdentificacaoEmpresaBeneficiariaBanco { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 38, PosicaoFinal = 63, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NumeroControleParticipante { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 63, PosicaoFinal = 66, CaracterPad = ' ')]
        public string Brancos2 { get; } = new string(' ', 3);

        /// <summary>
        /// One-position int that comes before ValorMulta, PercentualMulta and DataMulta; JurosMora
        /// and CampoDesconto open their groups the same way, each followed by an amount, a
        /// percentage and a date.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 66, PosicaoFinal = 67, CaracterPad = '0')]
        public int CampoMulta { get; set; }

        /// <summary>
        /// Amount held as a string over 67–80, thirteen positions, so the caller supplies the
        /// digits already formatted; ValorTitulo, ValorDiaAtraso, ValorDesconto and
        /// ValorAbatimentoConcedido use the same 13-position width.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 67, PosicaoFinal = 80, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 80, PosicaoFinal = 84, CaracterPad = '0')]
        public string PercentualMulta { get; set; }

        /// <summary>
        /// Date kept as a six-position string, so unlike DataVencimentoTitulo it gets no ddMMyy
        /// formatting here; DataEmissaoTitulo, DataMora and DataLimiteDesconto are strings too.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 84, PosicaoFinal = 90, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string DataMulta { get; set; }

        /// <summary>
        /// Eleven zeros fill the whole 90–101 span, so every line built from this class carries the
        /// same value here.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 90, PosicaoFinal = 101, LadoPad = LadoPad.Direito, CaracterPad = '0')]
        public string NossoNumero { get; } = new string('0', 11);

        [ValorTexto(Indice = 11, PosicaoInicial = 101, PosicaoFinal = 109, CaracterPad = ' ')]
        public string Brancos3 { get; } = new string(' ', 8);

        [ValorTexto(Indice = 12, PosicaoInicial = 109, PosicaoFinal = 111, CaracterPad = ' ')]
        public string IdentificacaoOcorrencia { get; } = "01"; // REMESSA

        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 121, CaracterPad = '0')]
        public string NumeroDocumento { get; set; }

        [ValorData(Indice = 14, PosicaoInicial = 121, PosicaoFinal = 127, FormatoData = "ddMMyy")]
        public DateTime DataVencimentoTitulo { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 127, PosicaoFinal = 140, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// Two-position int at 140–142, zero-padded, despite the date-like name.
        /// </summary>
        [ValorNumerico(Indice = 16, PosicaoInicial = 140, PosicaoFinal = 142, CaracterPad = '0')]
        public int DataLimitePagamento { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 142, PosicaoFinal = 148, CaracterPad = ' ')]
        public string Brancos4 { get; } = new string(' ', 8);

        [ValorNumerico(Indice = 18, PosicaoInicial = 148, PosicaoFinal = 150, CaracterPad = ' ')]
        public int EspecieTitulo { get; } = 99; // OUTROS

        [ValorTexto(Indice = 19, PosicaoInicial = 150, PosicaoFinal = 151, CaracterPad = ' ')]
        public string Identificacao { get; } = "N";

        [ValorTexto(Indice = 20, PosicaoInicial = 151, PosicaoFinal = 157, CaracterPad = ' ')]
        public string DataEmissaoTitulo { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 157, PosicaoFinal = 160, CaracterPad = ' ')]
        public string Brancos5 { get; } = new string(' ', 3);

        [ValorNumerico(Indice = 22, PosicaoInicial = 160, PosicaoFinal = 161, CaracterPad = '0')]
        public int JurosMora { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 161, PosicaoFinal = 174, CaracterPad = '0')]
        public string ValorDiaAtraso { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 174, PosicaoFinal = 178, CaracterPad = '0')]
        public string PercentualJurosMora { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 178, PosicaoFinal = 184, CaracterPad = ' ')]
        public string DataMora { get; set; }

        [ValorNumerico(Indice = 26, PosicaoInicial = 184, PosicaoFinal = 185, CaracterPad = '0')]
        public int CampoDesconto { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 185, PosicaoFinal = 198, CaracterPad = '0')]
        public string ValorDesconto { get; set; }

        [ValorTexto(Indice = 28, PosicaoInicial = 198, PosicaoFinal = 202, CaracterPad = '0')]
        public string PercentualDesconto { get; set; }

        [ValorTexto(Indice = 29, PosicaoInicial = 202, PosicaoFinal = 208, CaracterPad = '0')]
        public string DataLimiteDesconto { get; set; }

        [ValorTexto(Indice = 30, PosicaoInicial = 208, PosicaoFinal = 221, CaracterPad = '0')]
        public string ValorAbatimentoConcedido { get; set; }

        [ValorNumerico(Indice = 31, PosicaoInicial = 221, PosicaoFinal = 223, CaracterPad = '0')]
        public int IdentificacaoInscricaoPagador { get; set; }

        [ValorTexto(Indice = 32, PosicaoInicial = 223, PosicaoFinal = 237, CaracterPad = '0')]
        public string NumeroInscricaoPagador { get; set; }

        /// <summary>
        /// Forty positions each for the name and the full address (237–277 and 277–317), in one
        /// field, where DetalheRemessaJPMorgan splits the address into street, district, city and
        /// state.
        /// </summary>
        [ValorTexto(Indice = 33, PosicaoInicial = 237, PosicaoFinal = 277, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NomePagador { get; set; }

        [ValorTexto(Indice = 34, PosicaoInicial = 277, PosicaoFinal = 317, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string EnderecoCompleto { get; set; }

        /// <summary>
        /// Postal code split in two: five positions at 317–322 and SufixoCEP's three at 322–325.
        /// </summary>
        [ValorTexto(Indice = 35, PosicaoInicial = 317, PosicaoFinal = 322, CaracterPad = '0')]
        public string CEP { get; set; }

        [ValorTexto(Indice = 36, PosicaoInicial = 322, PosicaoFinal = 325, CaracterPad = '0')]
        public string SufixoCEP { get; set; }

        /// <summary>
        /// Seventy positions, 325–395, the widest field the caller sets.
        /// </summary>
        [ValorTexto(Indice = 37, PosicaoInicial = 325, PosicaoFinal = 395, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string PrimeiraMensagem { get; set; }

        /// <summary>
        /// Caller-assigned, since nothing here computes it; it sits at 395–401, the same slot as in
        /// the JPMorgan classes.
        /// </summary>
        [ValorNumerico(Indice = 38, PosicaoInicial = 395, PosicaoFinal = 401, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public DetalheRemessaInter() : base("", false, false) { }
    }
}
