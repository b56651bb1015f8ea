/*
 * Describes one fixed-width text record for a third party, with type code "TRC". Each property is
 * mapped to an index and a start and end column of a text line through attributes from
 * Mivorio.GeradorArquivoTexto and the ConteudoLinha base. The columns run contiguously from 1 to
 * 603. Every fixed filler is exactly PosicaoFinal minus PosicaoInicial characters long, so that
 * difference is each field's width. Some getters reshape the stored value on read, stripping
 * punctuation or adding the CEP hyphen, so the text produced is the cleaned form rather than what
 * was assigned. Get-only properties hold constant codes or blanks that fill their columns the same
 * way in every record.
 */
using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros
{
    /// <summary>
    /// The declaration order here differs from the column order. Each property's place in the line
    /// comes only from its attribute's Indice and position values, so layout changes belong in
    /// those numbers.
    /// </summary>
    public class DadosCadastraisTerceiro : ConteudoLinha
    {
        /// <summary>
        /// This field has no default, so CnpjCpf must be assigned before it is read: its getter
        /// calls Replace on this field directly.
        /// </summary>
        private string _cnpjCpf;
        /// <summary>
        /// This field has no default either, and the Cep getter reads its Length, so Cep must be
        /// set before the record is read.
        /// </summary>
        private string _cep;
        /// <summary>
        /// These two fields start empty, and their setters turn null into empty. That way the
        /// Length checks in their getters always have a string to work on.
        /// </summary>
        private string _codigoAtividadeEconomica = string.Empty;
        private string _inscricaoEstadual = string.Empty;

        /// <summary>
        /// Sequence number in columns 4 to 9, zero-padded on the left. With that five-column width,
        /// 7 becomes 00007.
        /// </summary>
        [
            ValorNumerico
            (
                Indice = 2,
                PosicaoInicial = 4,
                PosicaoFinal = 9,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public Int32 Ordem { get; set; }

        [
            ValorTexto
            (
                Indice = 5,
                PosicaoInicial = 13,
                PosicaoFinal = 27,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string CnpjCpf
        {
            // Strips slashes, dots and hyphens on read. For example, 12.345.678/0001-90 becomes
            // 12345678000190, fourteen digits, which exactly fills columns 13 to 27.
            get => _cnpjCpf.Replace("/", "").Replace(".", "").Replace("-", "");
            set => _cnpjCpf = value;
        }

        [
            ValorTexto
            (
                Indice = 12,
                PosicaoInicial = 207,
                PosicaoFinal = 216,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Cep
        {
            // Adds the hyphen only when the stored value is exactly eight characters: 12345678
            // becomes 12345-678, nine characters, the full width of columns 207 to 216. A value of
            // any other length, such as one already typed as 12345-678, is returned untouched, so
            // input with or without the hyphen ends up the same.
            get => _cep.Length != 8 ? _cep : string.Format("{0}-{1}", _cep.Substring(0, 5), _cep.Substring(5, 3));
            set => _cep = value;
        }

        /// <summary>
        /// The ddMMyyyy pattern yields eight characters, matching columns 278 to 286.
        /// </summary>
        [
            ValorData
            (
                Indice = 16,
                PosicaoInicial = 278,
                PosicaoFinal = 286,
                LadoPad = LadoPad.Direito,
                FormatoData = "ddMMyyyy"
            )
        ]
        public DateTime DataNascimento { get; set; }

        [
            ValorTexto
            (
                Indice = 23,
                PosicaoInicial = 426,
                PosicaoFinal = 446,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string InscricaoEstadual
        {
            // Removes commas, dots, slashes and hyphens, so 12.345.678-9 becomes 123456789. An
            // empty value skips the Replace calls and stays empty.
            get => _inscricaoEstadual.Length != 0
                ? _inscricaoEstadual.Replace(",", "").Replace(".", "").Replace("/", "").Replace("-", "")
                : string.Empty;
            set => _inscricaoEstadual = (value == null ? string.Empty : value);
        }

        [
            ValorTexto
            (
                Indice = 25,
                PosicaoInicial = 466,
                PosicaoFinal = 476,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string CodigoAtividadeEconomica
        {
            // Cleaned the same way as InscricaoEstadual, into ten columns: 12.34-5/67 becomes
            // 1234567.
            get => _codigoAtividadeEconomica.Length != 0
                ? _codigoAtividadeEconomica.Replace(",", "").Replace(".", "").Replace("/", "").Replace("-", "")
                : string.Empty;
            set => _codigoAtividadeEconomica = (value == null ? string.Empty : value);
        }

        /// <summary>
        /// Three-character record type that fills columns 1 to 4. It has no setter, so every
        /// instance carries it.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 1,
                PosicaoInicial = 1,
                PosicaoFinal = 4,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Tipo { get; } = "TRC";

        /// <summary>
        /// Three blanks that reserve columns 9 to 12.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 3,
                PosicaoInicial = 9,
                PosicaoFinal = 12,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Filler { get; } = new string(' ', 3);

        /// <summary>
        /// A one-column field (12 to 13), so any value longer than one character exceeds its width.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 4,
                PosicaoInicial = 12,
                PosicaoFinal = 13,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TipoTerceiro { get; set; } = string.Empty;

        /// <summary>
        /// Text fields like this one default to empty, so an unset field is still a string. The
        /// attribute sets right padding with spaces across its sixty columns.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 6,
                PosicaoInicial = 27,
                PosicaoFinal = 87,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string RazaoSocial { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 7,
                PosicaoInicial = 87,
                PosicaoFinal = 107,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Apelido { get; set; } = string.Empty;

        /// <summary>
        /// Has no setter, so these ten columns hold blanks in every record.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 8,
                PosicaoInicial = 107,
                PosicaoFinal = 117,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TipoLogradouro { get; } = new string(' ', 10);

        [
            ValorTexto
            (
                Indice = 9,
                PosicaoInicial = 117,
                PosicaoFinal = 177,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string NomeLogradouro { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 10,
                PosicaoInicial = 177,
                PosicaoFinal = 187,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string EnderecoNumero { get; set; } = string.Empty;

        /// <summary>
        /// Twenty fixed blanks, so this record's complement columns cannot take data.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 11,
                PosicaoInicial = 187,
                PosicaoFinal = 207,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Complemento { get; } = new string(' ', 20);

        [
            ValorTexto
            (
                Indice = 13,
                PosicaoInicial = 216,
                PosicaoFinal = 246,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Bairro { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 14,
                PosicaoInicial = 246,
                PosicaoFinal = 276,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Municipio { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 15,
                PosicaoInicial = 276,
                PosicaoFinal = 278,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Uf { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 17,
                PosicaoInicial = 286,
                PosicaoFinal = 291,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TelefoneDDD { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 18,
                PosicaoInicial = 291,
                PosicaoFinal = 301,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TelefoneNumero { get; set; } = string.Empty;

        /// <summary>
        /// The fax area code and the fax number below are fixed blanks of five and ten characters,
        /// so only the phone pair above takes data.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 19,
                PosicaoInicial = 301,
                PosicaoFinal = 306,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TelefaxDDD { get; } = new string(' ', 5);

        [
            ValorTexto
            (
                Indice = 20,
                PosicaoInicial = 306,
                PosicaoFinal = 316,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TelefaxNumero { get; } = new string(' ', 10);

        [
            ValorTexto
            (
                Indice = 21,
                PosicaoInicial = 316,
                PosicaoFinal = 366,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Email { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 22,
                PosicaoInicial = 366,
                PosicaoFinal = 426,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string HomePage { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 24,
                PosicaoInicial = 446,
                PosicaoFinal = 466,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string InscricaoMunicipal { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 26,
                PosicaoInicial = 476,
                PosicaoFinal = 494,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Rg { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 27,
                PosicaoInicial = 494,
                PosicaoFinal = 499,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string OrgaoEmissorRg { get; set; } = string.Empty;

        [
            ValorTexto
            (
                Indice = 28,
                PosicaoInicial = 499,
                PosicaoFinal = 501,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string EstadoEmissorRg { get; set; } = string.Empty;

        /// <summary>
        /// Kept as text, unlike DataNascimento, so no date pattern is applied here. The caller
        /// supplies the value for columns 501 to 509 already in its final form.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 29,
                PosicaoInicial = 501,
                PosicaoFinal = 509,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string DataEmissaoRg { get; set; } = string.Empty;

        /// <summary>
        /// Sex and, in the next property, marital status are one fixed blank each, filling columns
        /// 509 to 511.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 28,
                PosicaoInicial = 509,
                PosicaoFinal = 510,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Sexo { get; } = new string(' ', 1);

        [
            ValorTexto
            (
                Indice = 29,
                PosicaoInicial = 510,
                PosicaoFinal = 511,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string EstadoCivil { get; } = new string(' ', 1);

        /// <summary>
        /// Ninety-two blanks that end the record at column 603.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 30,
                PosicaoInicial = 511,
                PosicaoFinal = 603,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Filler_ { get; } = new string(' ', 92);

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha. All field values come from
        /// the initializers and setters above.
        /// </summary>
        public DadosCadastraisTerceiro()
            : base("", false, false)
        {
        }
    }
}
