/*
 * Describes the file header line of a 240-character bank remittance layout as a ConteudoLinha.
 * Each property carries a ValorNumerico, ValorTexto or ValorData attribute with an Indice, a width
 * in PosicaoFinal (PosicaoInicial is 0 throughout) and padding rules. The widths add up to 240
 * (3+4+1+8+1+15+15+25+30+30+10+1+8+6+6+3+74). Most values are fixed by get-only initializers.
 * Before the line is produced, a caller fills only TipoInscricaoEmpresa, NumeroCpfCnpj,
 * CodigoTransmissao, NomeEmpresa and NomeBanco.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class Header : ConteudoLinha
    {
        #region [ Posição 001 a 003]

        /// <summary>
        /// The literal 033 is just the int 33. Padding with '0' to width 3 writes it back as "033".
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0')]
        public int CodigoBanco { get; } = 033;
        #endregion

        #region [ Posição 004 a 007]
        /// <summary>
        /// Lot number 0, written as "0000" by the four-character '0' padding.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0')]
        public int Lote { get; } = 0000;

        #endregion

        #region [ Posição 008 ]
        /// <summary>
        /// The initializer 0000 is simply 0, written as the single digit "0".
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0')]
        public int TipoRegistro { get; } = 0000;

        #endregion

        #region [ Posição 009 a 017 ]
        /// <summary>
        /// A get-only empty string, so the padding character ' ' fills its eight positions.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = ' ')]
        public string Reservado01 { get; } = string.Empty;
        #endregion

        #region [ Posição 018 ]
        [ValorNumerico(Indice = 5, PosicaoInicial = 0, PosicaoFinal = 1)]
        public int TipoInscricaoEmpresa { get; set; }

        #endregion


        #region [ Posição 019 a 033 ]
        /// <summary>
        /// Text rather than a number, so leading zeros of the document number are kept. A shorter
        /// value is padded with '0' up to 15 characters.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0')]
        public string NumeroCpfCnpj { get; set; }

        #endregion

        #region [ Posição 034 a 045 ]
        [ValorTexto(Indice = 7, PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0')]
        public string CodigoTransmissao { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 0, PosicaoFinal = 25, CaracterPad = ' ')]
        public string Reservado02 { get; } = string.Empty;
        #endregion

        #region [ Posição 073 a 102 ]
        /// <summary>
        /// LadoPad.Direita puts the padding on the right, so the name stays left-aligned and is
        /// filled with spaces up to 30 characters.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 0, PosicaoFinal = 30, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        #endregion

        #region [ Posição 103 a 132 ]
        [ValorTexto(Indice = 10, PosicaoInicial = 0, PosicaoFinal = 30, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        #endregion

        #region [ Posição 133 a 142 ]
        [ValorTexto(Indice = 11, PosicaoInicial = 0, PosicaoFinal = 10, CaracterPad = ' ')]
        public string Reservado03 { get; } = string.Empty;

        #endregion

        #region [ Posição 143 ]
        [ValorNumerico(Indice = 12, PosicaoInicial = 0, PosicaoFinal = 1)]
        public int CodigoRemessa { get; } = 1;

        #endregion


        #region [ Posição 144 a 151 ]
        /// <summary>
        /// Set once from DateTime.Now when the object is constructed and has no setter. The date
        /// written is therefore the construction date, formatted as eight characters ddMMyyyy.
        /// </summary>
        [ValorData(Indice = 13, PosicaoInicial = 0, PosicaoFinal = 8, FormatoData = "ddMMyyyy")]
        public DateTime DataGeracao { get; } = DateTime.Now;

        [ValorTexto(Indice = 14, PosicaoInicial = 0, PosicaoFinal = 6, CaracterPad = ' ')]
        public string Reservado04 { get; } = string.Empty;
        #endregion

        #region [ Posição 152 a 157 ]
        [ValorNumerico(Indice = 14, PosicaoInicial = 0, PosicaoFinal = 6, CaracterPad = '0')]
        public int NumeroSequencial { get; } = 1;
        #endregion

        #region [ Posição 158 a 160 ]
        /// <summary>
        /// 040 is the int 40, written "040" through the three-character '0' padding.
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0')]
        public int VersaoLayout { get; } = 040;
        #endregion

        #region [ Posição 161 a 235 ]
        [ValorTexto(Indice = 16, PosicaoInicial = 0, PosicaoFinal = 74, CaracterPad = ' ')]
        public string Reservado05 { get; } = string.Empty;
        #endregion

        public Header() : base("", false, false)
        {
        }
    }
}
