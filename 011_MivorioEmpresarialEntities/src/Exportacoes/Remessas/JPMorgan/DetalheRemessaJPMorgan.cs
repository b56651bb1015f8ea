/*
 * Models one detail line of the DetalheRemessaJPMorgan layout: 45 indexed fields on a
 * ConteudoLinha base, running contiguously from position 1 to 401. There are three kinds of field:
 * settable per-title data, getter-only defaults such as blanks, Especie "01" and CodigoCarteira
 * "I", and expression-bodied int properties that always return 0 to fill zero runs. Money amounts
 * and several codes are strings the caller formats beforehand, while both dates go through
 * ValorData with ddMMyy. The Pagador address is split into street, district, CEP, city and state,
 * unlike DetalheRemessaInter's single address field.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan
{
    public class DetalheRemessaJPMorgan : ConteudoLinha
    {
        /// <summary>
        /// Fixed 1 in position 1; HeaderRemessaJPMorgan leaves its own at 0 and
        /// TrailerRemessaJPMorgan uses 9, so the first position tells the three line kinds apart.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, CaracterPad = '0')]
        public int IdentificacaoRegistro { get; } = 1;

        [ValorTexto(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 4, CaracterPad = '0')]
        public string CodigoInscricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 4, PosicaoFinal = 18, CaracterPad = '0')]
        public string NumeroIncricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 18, PosicaoFinal = 22, CaracterPad = '0')]
        public string Agencia { get; set; }

        /// <summary>
        /// Seven positions, 22–29, the same width as NumeroContaCorrente in the header; a value
        /// with more than seven digits is wider than the span.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 22, PosicaoFinal = 29, CaracterPad = '0')]
        public int ContaCorrente { get; set; }

        /// <summary>
        /// Expression-bodied with no setter, so it is 0 on every instance; Zeros1 to Zeros5,
        /// NossoNumeroCorrespondente and Abatimento follow the same pattern over their own spans.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 29, PosicaoFinal = 30, CaracterPad = '0')]
        public int Zeros => 0;

        [ValorTexto(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 34, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 4);

        [ValorNumerico(Indice = 8, PosicaoInicial = 34, PosicaoFinal = 38, CaracterPad = '0')]
        public int Zeros1 => 0;

        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 63, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string UsoDaEmpresa { get; } = new string(' ', 25);

        /// <summary>
        /// Twelve positions, 63–75, left to the caller, whereas DetalheRemessaInter fixes its
        /// NossoNumero to eleven zeros.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 75, CaracterPad = '0')]
        public string NossoNumero { get; set; }

        [ValorNumerico(Indice = 11, PosicaoInicial = 75, PosicaoFinal = 84, CaracterPad = '0')]
        public int Zeros2 => 0;

        [ValorTexto(Indice = 12, PosicaoInicial = 84, PosicaoFinal = 87, CaracterPad = '0')]
        public string NumeroCarteira { get; set; }

        [ValorNumerico(Indice = 13, PosicaoInicial = 87, PosicaoFinal = 99, CaracterPad = '0')]
        public int NossoNumeroCorrespondente => 0;

        [ValorTexto(Indice = 14, PosicaoInicial = 99, PosicaoFinal = 108, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos1 { get; } = new string(' ', 9);

        /// <summary>
        /// Fixed to the single letter "I", which alone fills the one-position span 108–109.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 108, PosicaoFinal = 109, LadoPad = LadoPad.Direito, CaracterPad = 'I')]
        public string CodigoCarteira { get; } = "I";

        [ValorTexto(Indice = 16, PosicaoInicial = 109, PosicaoFinal = 111, CaracterPad = '0')]
        public string Ocorrencia { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 111, PosicaoFinal = 121, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// ddMMyy yields six characters, two digits each for day, month and year, filling 121–127;
        /// DataEmissaoTitulo uses the same format at 151–157.
        /// </summary>
        [ValorData(Indice = 18, PosicaoInicial = 121, PosicaoFinal = 127, FormatoData = "ddMMyy")]
        public DateTime DataVencimentoTitulo { get; set; }

        /// <summary>
        /// Amount held as a string across 127–140, thirteen positions, so the caller supplies the
        /// digits already formatted; ValorMora and ValorDesconto use the same width.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 127, PosicaoFinal = 140, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// Three positions, 140–143, the same width as CodigoBanco in the header.
        /// </summary>
        [ValorNumerico(Indice = 20, PosicaoInicial = 140, PosicaoFinal = 143, CaracterPad = '0')]
        public int CodigoBanco { get; set; }

        [ValorNumerico(Indice = 21, PosicaoInicial = 143, PosicaoFinal = 144, CaracterPad = '0')]
        public int Zeros3 => 0;

        [ValorTexto(Indice = 22, PosicaoInicial = 144, PosicaoFinal = 148, CaracterPad = '0')]
        public string Agencia2 { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 148, PosicaoFinal = 150, CaracterPad = '0')]
        public string Especie { get; } = "01";

        [ValorTexto(Indice = 24, PosicaoInicial = 150, PosicaoFinal = 151, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Aceite { get; set; }

        [ValorData(Indice = 25, PosicaoInicial = 151, PosicaoFinal = 157, FormatoData = "ddMMyy")]
        public DateTime DataEmissaoTitulo { get; set; }

        /// <summary>
        /// Instrucao and PrazoInstrucao each take two positions, 157–159 and 159–161, and are
        /// caller-set.
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 157, PosicaoFinal = 159, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Instrucao { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 159, PosicaoFinal = 161, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string PrazoInstrucao { get; set; }

        [ValorTexto(Indice = 28, PosicaoInicial = 161, PosicaoFinal = 174, CaracterPad = '0')]
        public string ValorMora { get; set; }

        [ValorTexto(Indice = 29, PosicaoInicial = 174, PosicaoFinal = 180, CaracterPad = '0')]
        public string DataLimiteDesconto { get; set; }

        /// <summary>
        /// This amount is left-padded with zeros like the other money fields.
        /// </summary>
        [ValorTexto(Indice = 30, PosicaoInicial = 180, PosicaoFinal = 193, CaracterPad = '0')]
        public string ValorDesconto { get; set; }

        [ValorNumerico(Indice = 31, PosicaoInicial = 193, PosicaoFinal = 206, CaracterPad = '0')]
        public int Zeros4 => 0;

        /// <summary>
        /// Always 0 across thirteen positions, so this layout takes no caller value here, unlike
        /// DetalheRemessaInter, which exposes ValorAbatimentoConcedido as settable.
        /// </summary>
        [ValorNumerico(Indice = 32, PosicaoInicial = 206, PosicaoFinal = 219, CaracterPad = '0')]
        public int Abatimento => 0;

        [ValorTexto(Indice = 33, PosicaoInicial = 219, PosicaoFinal = 221, CaracterPad = '0')]
        public string CodigoInscricaoPagador { get; set; }

        [ValorTexto(Indice = 34, PosicaoInicial = 221, PosicaoFinal = 235, CaracterPad = '0')]
        public string NumeroInscricaoPagador { get; set; }

        [ValorTexto(Indice = 35, PosicaoInicial = 235, PosicaoFinal = 265, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NomePagador { get; set; }

        [ValorNumerico(Indice = 36, PosicaoInicial = 265, PosicaoFinal = 268, CaracterPad = '0')]
        public int Zeros5 => 0;

        [ValorTexto(Indice = 37, PosicaoInicial = 268, PosicaoFinal = 275, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos2 { get; } = new string(' ', 7);

        [ValorTexto(Indice = 38, PosicaoInicial = 275, PosicaoFinal = 315, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string LogradouroPagador { get; set; }

        [ValorTexto(Indice = 39, PosicaoInicial = 315, PosicaoFinal = 327, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string BairroPagador { get; set; }

        /// <summary>
        /// Eight positions in one field, 327–335, where DetalheRemessaInter splits the postal code
        /// into CEP (five) and SufixoCEP (three).
        /// </summary>
        [ValorTexto(Indice = 40, PosicaoInicial = 327, PosicaoFinal = 335, CaracterPad = '0')]
        public string CEPPagador { get; set; }

        [ValorTexto(Indice = 41, PosicaoInicial = 335, PosicaoFinal = 350, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string CidadePagador { get; set; }

        [ValorTexto(Indice = 42, PosicaoInicial = 350, PosicaoFinal = 352, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string EstadoPagador { get; set; }

        /// <summary>
        /// Thirty spaces, the full 352–382 width, so this field is blank on every line.
        /// </summary>
        [ValorTexto(Indice = 43, PosicaoInicial = 352, PosicaoFinal = 382, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NomeSacadorAvalista { get; } = new string(' ', 30);

        [ValorTexto(Indice = 44, PosicaoInicial = 382, PosicaoFinal = 395, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos3 { get; } = new string(' ', 13);

        /// <summary>
        /// Not computed here; the code that assembles the file assigns each line's number, in the
        /// same 395–401 slot the header and trailer use.
        /// </summary>
        [ValorNumerico(Indice = 45, PosicaoInicial = 395, PosicaoFinal = 401, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public DetalheRemessaJPMorgan() : base("", false, false) { }
    }
}
