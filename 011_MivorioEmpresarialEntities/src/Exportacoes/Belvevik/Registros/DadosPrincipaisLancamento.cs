/*
 * Lays out one fixed-width accounting entry record, type "LC1", as attributed properties on
 * ConteudoLinha. The fields fill contiguous columns from 1 to 449. Each fixed or defaulted text
 * value is exactly PosicaoFinal minus PosicaoInicial characters long, which gives the width of
 * every field. A caller sets the order number, entry date, document number, debit and credit
 * account codes, amount and description. The remaining columns come either from constants with no
 * setter or from default fill values that can be overwritten.
 */
using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros
{
    public class DadosPrincipaisLancamento : ConteudoLinha
    {       
        /// <summary>
        /// Sequence number in columns 4 to 9, zero-padded on the left, so 12 becomes 00012.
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

        /// <summary>
        /// The ddMMyyyy pattern gives eight characters for columns 13 to 21.
        /// </summary>
        [
            ValorData
            (
                Indice = 5,
                PosicaoInicial = 13,
                PosicaoFinal = 21,
                LadoPad = LadoPad.Direito,
                FormatoData = "ddMMyyyy"
            )
        ]
        public DateTime DataEscrituracao { get; set; }

        /// <summary>
        /// This property, the two account codes and the description have no initializer, so they
        /// stay null until assigned.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 6,
                PosicaoInicial = 21,
                PosicaoFinal = 31,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string NumeroDocumento { get; set; }

        [
            ValorTexto
            (
                Indice = 10,
                PosicaoInicial = 69,
                PosicaoFinal = 74,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string CodigoAcessoDebito { get; set; }

        [
            ValorTexto
            (
                Indice = 13,
                PosicaoInicial = 93,
                PosicaoFinal = 98,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string CodigoAcessoCredito { get; set; }

        /// <summary>
        /// Sixteen columns configured for two decimal places with '.' as the separator, no
        /// thousands grouping, and zero padding on the left.
        /// </summary>
        [
            ValorDecimal
            (
                Indice = 16, 
                PosicaoInicial = 117,
                PosicaoFinal = 133,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0',
                Precisao = 2,
                UsarCaraterDecimal = true,
                UsarCaracterCentena = false,
                CaracterDecimal = '.'
            )
        ]
        public decimal ValorLancamento { get; set; }

        /// <summary>
        /// The widest field, 240 columns (133 to 373), padded on the right with spaces.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 17,
                PosicaoInicial = 133,
                PosicaoFinal = 373,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Historico { get; set; }

        /// <summary>
        /// Record type constant that fills columns 1 to 4. It has no setter.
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
        public string Tipo { get; } = "LC1";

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
        /// Fixed at 1 with no setter, in the single column 12 to 13.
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
        public string ModoLancamento { get; } = "1";

        /// <summary>
        /// Defaults to five zeros, the full width of columns 31 to 36, so an unset batch number
        /// still produces 00000.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 7,
                PosicaoInicial = 31,
                PosicaoFinal = 36,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string NumeroLote { get; set; } = new string('0', 5);

        /// <summary>
        /// Defaults to thirty blanks, exactly the span from 36 to 66.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 8,
                PosicaoInicial = 36,
                PosicaoFinal = 66,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string OrigemLancamento { get; set; } = new string(' ', 30);

        /// <summary>
        /// Fixed at 002. The record has one debit account-code field and one credit account-code
        /// field.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 9,
                PosicaoInicial = 66,
                PosicaoFinal = 69,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string QuantidadeContas { get; } = "002";

        [
            ValorTexto
            (
                Indice = 11,
                PosicaoInicial = 74,
                PosicaoFinal = 88,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TerceiroDebito { get; set; } = new string(' ', 14);

        /// <summary>
        /// Defaults to five blanks that fill the span. Unlike the space-padded text fields, an
        /// assigned shorter value is configured for zero padding on the left.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 12,
                PosicaoInicial = 88,
                PosicaoFinal = 93,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public string CustoDebito { get; set; } = new string(' ', 5);

        [
            ValorTexto
            (
                Indice = 14,
                PosicaoInicial = 98,
                PosicaoFinal = 112,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string TerceiroCredito { get; set; } = new string(' ', 14);

        /// <summary>
        /// Same default and zero-padding setup as CustoDebito, in columns 112 to 117.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 15,
                PosicaoInicial = 112,
                PosicaoFinal = 117,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public string CustoCredito { get; set; } = new string(' ', 5);

        /// <summary>
        /// The debit reconciliation flag and the credit one in the next property are each one fixed
        /// blank.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 18,
                PosicaoInicial = 373,
                PosicaoFinal = 374,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string IndicadorConciliacaoDebito { get; } = " ";
        
        [
            ValorTexto
            (
                Indice = 19,
                PosicaoInicial = 374,
                PosicaoFinal = 375,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string IndicadorConciliacaoCredito { get; } = " ";

        /// <summary>
        /// Seventy-four blanks that end the record at column 449.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 20,
                PosicaoInicial = 375,
                PosicaoFinal = 449,
                LadoPad = LadoPad.Direito,
                CaracterPad = ' '
            )
        ]
        public string Filler_ { get; } = new string(' ', 74);

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha. Every other value comes
        /// from the properties above.
        /// </summary>
        public DadosPrincipaisLancamento()
            : base("", false, false)
        {
        }
    }
}
