/*
 * Describes the header line of an Inter billing remittance file as a ConteudoLinha. Its properties
 * carry ValorNumerico, ValorTexto or ValorData attributes that give their order index, columns and
 * padding. Almost all of the content is constant; the caller sets only the company name, the
 * recording date and the remittance sequence number.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Inter
{
    public class HeaderRemessaInter : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdentificacaoRegistro { get; } = 0;

        [ValorNumerico(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdentificacaoArquivoRemessa { get; } = 1;

        [ValorTexto(Indice = 3, PosicaoInicial = 3, PosicaoFinal = 10, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LiteralRemessa { get; } = "REMESSA";

        [ValorNumerico(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoServico { get; } = 1;

        [ValorTexto(Indice = 5, PosicaoInicial = 12, PosicaoFinal = 27, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LiteralServico { get; } = "COBRANCA";

        [ValorTexto(Indice = 6, PosicaoInicial = 27, PosicaoFinal = 47, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoEmpresa { get; } = new string(' ', 20);

        [ValorTexto(Indice = 7, PosicaoInicial = 47, PosicaoFinal = 77, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// The clearing bank number is a fixed int, zero-filled on the left like the other numeric
        /// fields.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 77, PosicaoFinal = 80, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBancoCamaraCompensação { get; } = 77;

        [ValorTexto(Indice = 9, PosicaoInicial = 80, PosicaoFinal = 95, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBancoExtenso { get; } = "Inter";

        /// <summary>
        /// Written with the "ddMMyy" format: a two-digit day, month and year, six characters with
        /// no separators.
        /// </summary>
        [ValorData(Indice = 10, PosicaoInicial = 95, PosicaoFinal = 101, LadoPad = LadoPad.Esquerda, FormatoData = "ddMMyy")]
        public DateTime DataGravacaoArquivo { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 101, PosicaoFinal = 111, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 10);

        /// <summary>
        /// The caller sets this for each file, and it is zero-filled on the left; nothing here
        /// derives it.
        /// </summary>
        [ValorNumerico(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 118, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRemessa { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 395, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos2 { get; } = new string(' ', 277);

        /// <summary>
        /// Fixed at 1 in this header, whereas TrailerRemessaInter leaves its counterpart settable.
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; } = 1;

        public HeaderRemessaInter() : base("", false, false)
        {
        }
    }
}
