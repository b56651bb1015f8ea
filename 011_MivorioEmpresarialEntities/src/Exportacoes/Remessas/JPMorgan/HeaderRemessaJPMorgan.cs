/*
 * Models the opening line of the layout shared with DetalheRemessaJPMorgan, as a ConteudoLinha
 * whose 17 indexed fields cover positions 1 to 401 contiguously. Initializers fix most content,
 * such as literals, the bank name and blanks. The caller sets the agency, account, company name,
 * bank code, generation date and sequence number. The agency and account have the same 4- and
 * 7-position widths as Agencia and ContaCorrente in the detail line, and CodigoBanco the same 3
 * positions.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan
{
    public class HeaderRemessaJPMorgan : ConteudoLinha
    {
        /// <summary>
        /// No initializer and no assignment in the constructor, so this getter-only property stays
        /// at the int default 0, which sets the header apart from detail lines (1) and the trailer
        /// (9).
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, CaracterPad = '0')]
        public int IdentificacaoRegistro { get; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 3, CaracterPad = '0')]
        public int IdentificacaoArquivoRemessa { get; } = 1;

        [ValorTexto(Indice = 3, PosicaoInicial = 3, PosicaoFinal = 10, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string LiteralRemessa { get; } = "REMESSA";

        [ValorNumerico(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 12, CaracterPad = '0')]
        public int CodigoServico { get; } = 1;

        [ValorTexto(Indice = 5, PosicaoInicial = 12, PosicaoFinal = 27, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string LiteralServico { get; } = "COBRANCA";

        [ValorTexto(Indice = 6, PosicaoInicial = 27, PosicaoFinal = 31, CaracterPad = '0')]
        public string CodigoAgencia { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 31, PosicaoFinal = 38, CaracterPad = '0')]
        public int NumeroContaCorrente { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 38, PosicaoFinal = 39, CaracterPad = '0')]
        public int Zeros => 0;

        [ValorTexto(Indice = 9, PosicaoInicial = 39, PosicaoFinal = 47, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 8);

        [ValorTexto(Indice = 10, PosicaoInicial = 47, PosicaoFinal = 77, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string RazaoSocialCliente { get; set; }

        [ValorNumerico(Indice = 11, PosicaoInicial = 77, PosicaoFinal = 80, CaracterPad = '0')]
        public int CodigoBanco { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 80, PosicaoFinal = 95, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NomeBanco { get; } = "JPMORGAN";

        /// <summary>
        /// ddMMyy yields six characters, two digits each for day, month and year, filling the
        /// 95–101 span.
        /// </summary>
        [ValorData(Indice = 13, PosicaoInicial = 95, PosicaoFinal = 101, FormatoData = "ddMMyy")]
        public DateTime DataGeracaoArquivo { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 101, PosicaoFinal = 109, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos2 { get; } = new string(' ', 8);

        [ValorTexto(Indice = 15, PosicaoInicial = 109, PosicaoFinal = 111, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string ParametroMovimento { get; } = new string(' ', 2);

        /// <summary>
        /// The 284 spaces equal the width from 111 to 395, which keeps the sequence number at its
        /// fixed start of 395.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 111, PosicaoFinal = 395, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos3 { get; } = new string(' ', 284);

        [ValorNumerico(Indice = 17, PosicaoInicial = 395, PosicaoFinal = 401, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public HeaderRemessaJPMorgan() : base("", false, false) { }
    }
}
