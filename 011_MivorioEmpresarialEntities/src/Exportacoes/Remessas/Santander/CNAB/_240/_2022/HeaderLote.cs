/*
 * Describes the batch header line of the same 240-character layout. Widths again sit in
 * PosicaoFinal and add up to 240. The following are fixed by get-only initializers: lot number,
 * record type, operation "R", service type, layout version, both message areas and the generation
 * date. The caller supplies TipoInscricaoEmpresa, NumeroCpfCnpj, CodigoTransmissao,
 * NomeBeneficiario and NumeroRemessa.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class HeaderLote : ConteudoLinha
    {
        #region [ Posição 001 a 003]
        [ValorNumerico(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0')]
        public int CodigoBanco { get; } = 033;
        #endregion

        #region [ Posição 004 a 007]

        /// <summary>
        /// Fixed at 1 and written "0001", where Header uses 0 in the same position.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;
        #endregion

        #region [ Posição 008 ]

        /// <summary>
        /// Record type 1 here, against 0 in Header.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0')]
        public int TipoRegistro { get; } = 1;

        #endregion

        #region [ Posição 009]

        /// <summary>
        /// Declared fourth but numbered Indice 9, which places it between Reservado02 (Indice 8)
        /// and NumeroCpfCnpj (Indice 10) in the attribute numbering.
        /// </summary>
        [ValorNumerico(Indice = 9, PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0')]
        public int TipoInscricaoEmpresa { get; set; } //1 = CPF | 2 = CNPJ

        #endregion

        #region [ Posição 015 a 024]
        #region [ Posição 015]
        [ValorTexto(Indice = 4, PosicaoInicial = 0, PosicaoFinal = 1)]
        public string TipoOperacao { get; } = "R";
        #endregion

        #region [ Posição 016 e 017]
        /// <summary>
        /// 01 is the int 1, written "01" by the two-character '0' padding.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0')]
        public int TipoServico { get; } = 01;
        #endregion

        #region [ Posição 018 e 019]
        [ValorTexto(Indice = 6, PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = ' ')]
        public string Reservado01 { get; } = string.Empty;
        #endregion

        #region [ Posição 020 a 022]
        /// <summary>
        /// 030 is the int 30, written "030". This is a different value from the 040 that Header
        /// puts in its own VersaoLayout.
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0')]
        public int VersaoLayout { get; } = 030;
        #endregion

        #region [ Posição 023 ]
        [ValorTexto(Indice = 8, PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ')]
        public string Reservado02 { get; } = string.Empty;
        #endregion

        #endregion

        #region [ Posição 024 a 042 ]
        /// <summary>
        /// Text so leading zeros survive. It is padded with '0' to 15 characters, matching
        /// Header.NumeroCpfCnpj.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0')]
        public string NumeroCpfCnpj { get; set; }
        #endregion

        #region [ Posição 043 a 052 ]
        [ValorTexto(Indice = 11, PosicaoInicial = 0, PosicaoFinal = 20, CaracterPad = ' ')]
        public string Reservado03 { get; } = string.Empty;

        #endregion

        #region [ Posição 053 a 072 ]
        #region [ Posição 053 e 057]
        /// <summary>
        /// Same 15-character '0'-padded text as Header.CodigoTransmissao, so the caller usually
        /// sets both from one value.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0')]
        public string CodigoTransmissao { get; set; }
        #endregion

        #region [ Posição 058 a 072]
        [ValorTexto(Indice = 13, PosicaoInicial = 0, PosicaoFinal = 5, CaracterPad = ' ')]
        public string Reservado04 { get; } = string.Empty;
        #endregion
        #endregion

        #region [ Posição 073 a 102 ]
        [ValorTexto(Indice = 14, PosicaoInicial = 0, PosicaoFinal = 30, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }
        #endregion

        #region [ Posição 103 a 142]
        /// <summary>
        /// MensagemUm and MensagemDois are get-only and empty, so each 40-character area consists
        /// only of the right-hand space padding.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 0, PosicaoFinal = 40, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string MensagemUm { get; } = string.Empty;
        #endregion

        #region [ Posição 143 a 182 ]
        [ValorTexto(Indice = 16, PosicaoInicial = 0, PosicaoFinal = 40, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string MensagemDois { get; } = string.Empty;
        #endregion 

        #region [ Posição 183 a 190]
        /// <summary>
        /// Eight digits left-padded with '0'. For example, 12 becomes "00000012".
        /// </summary>
        [ValorNumerico(Indice = 17, PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = '0')]
        public int NumeroRemessa { get; set; }
        #endregion

        #region [ Posição 191 a 198 ]
        /// <summary>
        /// Taken from DateTime.Now when this object is built, independently of Header.DataGeracao.
        /// Two objects built on either side of midnight can therefore carry different dates.
        /// </summary>
        [ValorData(Indice = 18, PosicaoInicial = 0, PosicaoFinal = 8, FormatoData = "ddMMyyyy")]
        public DateTime DataGeracao { get; } = DateTime.Now;
        #endregion

        #region [ Posição 199 a 240 ]
        [ValorTexto(Indice = 19, PosicaoInicial = 0, PosicaoFinal = 41, CaracterPad = ' ')]
        public string Reservado05 { get; } = string.Empty;
        #endregion

        public HeaderLote() : base("", false, false)
        {
        }
    }
}
