/*
 * Describes the header record of the same 400-character layout as DetalheRemessaUniprime, with
 * start and end offsets running from 1 to 401. The record type, literals, service code, bank
 * number and name, and system identifier are fixed by get-only initializers. The caller sets
 * CodigoEmpresa, NomeEmpresa, DataGravacaoArquivo, NumeroSequencialRemessa and
 * NumeroSequencialRegistro.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime
{
    public class HeaderRemessaUniprime : ConteudoLinha
    {
        /// <summary>
        /// Has no initializer and no setter, so it stays at the int default 0 and is written "0".
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdentificacaoRegistro { get; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdentificacaoArquivoRemessa { get; } = 1;

        /// <summary>
        /// "REMESSA" has seven characters and fills positions 3 to 10 exactly.
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 3, PosicaoFinal = 10, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LiteralRemessa { get; } = "REMESSA";

        [ValorNumerico(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoServico { get; } = 1;

        [ValorTexto(Indice = 5, PosicaoInicial = 12, PosicaoFinal = 27, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LiteralServico { get; } = "COBRANCA";

        /// <summary>
        /// The field is 20 positions wide, beyond an int. The long value is left-padded with '0' to
        /// fill it.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 27, PosicaoFinal = 47, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public long CodigoEmpresa { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 47, PosicaoFinal = 77, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// 084 is the int 84, written "084" by the '0' padding.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 77, PosicaoFinal = 80, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBancoCamaraCompensação { get; } = 084;

        [ValorTexto(Indice = 9, PosicaoInicial = 80, PosicaoFinal = 95, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBancoExtenso { get; } = "SISPRIME";

        /// <summary>
        /// Set by the caller. ddMMyy gives the six positions from 95 to 101.
        /// </summary>
        [ValorData(Indice = 10, PosicaoInicial = 95, PosicaoFinal = 101, LadoPad = LadoPad.Esquerda, FormatoData = "ddMMyy")]
        public DateTime DataGravacaoArquivo { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 101, PosicaoFinal = 109, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 8);

        [ValorTexto(Indice = 12, PosicaoInicial = 109, PosicaoFinal = 111, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string IdentificacaoSistema { get; } = "MX";

        /// <summary>
        /// Defaults to 1; the caller sets the remittance number for each file generated.
        /// </summary>
        [ValorNumerico(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 118, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRemessa { get; set; } = 1;

        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 395, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos2 { get; } = new string(' ', 227);

        /// <summary>
        /// The same 395 to 401 span that the detail and trailer records use for their own line
        /// numbers.
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public HeaderRemessaUniprime() : base("", false, false)
        {
        }
    }
}
