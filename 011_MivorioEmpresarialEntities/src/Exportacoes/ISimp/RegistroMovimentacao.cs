/*
 * Builds one fixed-width movement record, mapping each attributed property to columns 1 to 243 of
 * a text line through ConteudoLinha. Span widths equal PosicaoFinal minus PosicaoInicial; for
 * example, the MMyyyy month fills six columns and the ddMMyyyy date fills eight. Most fields are
 * plain values set by the caller. The two quantity columns and the characteristic value are
 * computed on every read from the unattributed auxiliary properties at the end, and from whether
 * CodigoProdutoOperado appears in a fixed code list. Those inputs must be assigned before the
 * record is read, because nothing is cached.
 */
using System;
using System.Linq;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.ISimp
{
    public class RegistroMovimentacao : ConteudoLinha
    {
        /// <summary>
        /// Codes in this list use the simpler formulas below: the quantity is multiplied by the
        /// conversion factor only, and the characteristic value comes from the unit value.
        /// Membership is an exact string match, so a code with extra padding or a different length
        /// counts as unlisted.
        /// </summary>
        private static readonly string[] produtos =
        {
            "530102001", "530101002", "530202003", "530202004", "530202002", "530202001", "530101001",
            "530201004", "530201001", "530201002", "530201003", "530101020", "530101018", "530203009",
            "530203006", "530203007", "530203008", "530205004", "530205005", "530205003", "530205001",
            "530205002", "530101003", "530101019", "530203005", "530203003", "530203004", "530203001",
            "530203002", "530103001", "530104001", "110209006", "550101005"
        };

        /// <summary>
        /// Sequence counter in columns 1 to 11, zero-padded on the left.
        /// </summary>
        [
            ValorNumerico
            (
                Indice = 1,
                PosicaoInicial = 1,
                PosicaoFinal = 11,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public Int32 ContadorSequencial { get; set; }

        /// <summary>
        /// A text field that is padded on the left with zeros like the numeric ones, across ten
        /// columns.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 2,
                PosicaoInicial = 11,
                PosicaoFinal = 21,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public string AgenteReguladoInformante { get; set; }

        /// <summary>
        /// Only the month and year are written, as MMyyyy, so any day within the same month
        /// produces the same six characters.
        /// </summary>
        [
            ValorData
            (
                Indice = 3,
                PosicaoInicial = 21,
                PosicaoFinal = 27,
                LadoPad = LadoPad.Esquerdo,
                FormatoData = "MMyyyy"
            )
        ]
        public DateTime MesReferencia { get; set; }

        [
            ValorNumerico
            (
                Indice = 4,
                PosicaoInicial = 27,
                PosicaoFinal = 34,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public Int32 CodigoOperacao { get; set; }

        /// <summary>
        /// Nullable, unlike the other numeric codes, so it can be left without a value.
        /// </summary>
        [
            ValorNumerico
            (
                Indice = 5,
                PosicaoInicial = 34,
                PosicaoFinal = 41,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public Int32? CodigoInstalacao1 { get; set; }

        [
            ValorNumerico
            (
                Indice = 6,
                PosicaoInicial = 41,
                PosicaoFinal = 48,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public Int32? CodigoInstalacao2 { get; set; }

        /// <summary>
        /// The computed properties below compare the value as assigned against produtos, not the
        /// zero-padded output. So 530102001 matches, but a shorter form that would pad to it does
        /// not.
        /// </summary>
        [
            ValorTexto
            (
                Indice = 7,
                PosicaoInicial = 48,
                PosicaoFinal = 57,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0'
            )
        ]
        public string CodigoProdutoOperado { get; set; }

        /// <summary>
        /// Fifteen columns, configured with precision 0 and no decimal or thousands character.
        /// </summary>
        [
            ValorDecimal
            (
                Indice = 8,
                PosicaoInicial = 57,
                PosicaoFinal = 72,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0',
                Precisao = 0,
                UsarCaracterCentena = false,
                UsarCaraterDecimal = false
            )
        ]
        public decimal QuantidadeProdutoOperadoUnidadeMedidaOficialANP
        {
            // A listed product gives QuantidadeItem times ValorConversaoUnidadeIsimp; any other
            // product is also multiplied by MassaEpecificaProduto. Each factor that is zero or
            // negative is replaced by 1. Example: QuantidadeItem 10, conversion 0 and mass 750
            // give 10 for a listed code, and 10 × 750 × 1 = 7500 otherwise.
            get
            {
                // Contains finds no match for a null code, so an unset CodigoProdutoOperado takes
                // the mass-based formula.
                if (produtos.Contains(CodigoProdutoOperado))
                {
                    return QuantidadeItem * (ValorConversaoUnidadeIsimp > 0 ? ValorConversaoUnidadeIsimp : 1);
                }

                return QuantidadeItem * (MassaEpecificaProduto > 0 ? MassaEpecificaProduto : 1) *
                       (ValorConversaoUnidadeIsimp > 0 ? ValorConversaoUnidadeIsimp : 1);
            }
        }

        [
            ValorDecimal
            (
                Indice = 9,
                PosicaoInicial = 72,
                PosicaoFinal = 87,
                LadoPad = LadoPad.Esquerdo,
                CaracterPad = '0',
                Precisao = 0,
                UsarCaraterDecimal = false,
                UsarCaracterCentena = false
            )
        ]
        public decimal QuantidadeProdutoOperadoQuilogramas
        {
            // Computed exactly as QuantidadeProdutoOperadoUnidadeMedidaOficialANP, so both
            // quantity columns carry the same number for any inputs.
            get
            {
                if (produtos.Contains(CodigoProdutoOperado))
                {
                    return QuantidadeItem * (ValorConversaoUnidadeIsimp > 0 ? ValorConversaoUnidadeIsimp : 1);
                }

                return QuantidadeItem * (MassaEpecificaProduto > 0 ? MassaEpecificaProduto : 1) *
                       (ValorConversaoUnidadeIsimp > 0 ? ValorConversaoUnidadeIsimp : 1);
            }
        }

        /// <summary>
        /// Single column, 87 to 88, zero-padded on the left.
        /// </summary>
        [
        ValorNumerico
        (
           Indice = 10,
           PosicaoInicial = 87,
           PosicaoFinal = 88,
           LadoPad = LadoPad.Esquerdo,
           CaracterPad = '0'
        )
        ]
        public int CodigoModalUtilizadoMovimentacao { get; set; }

        [
        ValorNumerico
        (
            Indice = 11,
            PosicaoInicial = 88,
            PosicaoFinal = 95,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoVeiculoUtilizadoModal { get; set; }

        [
        ValorNumerico
        (
            Indice = 12,
            PosicaoInicial = 95,
            PosicaoFinal = 109,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int IdentificacaoTerceiroEnvolvidoNaOperacao { get; set; }

        [
        ValorNumerico
        (
            Indice = 13,
            PosicaoInicial = 109,
            PosicaoFinal = 116,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoMunicipio { get; set; }

        [
        ValorNumerico
        (
            Indice = 14,
            PosicaoInicial = 116,
            PosicaoFinal = 121,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoAtividadeEconomicaTerceiro { get; set; }

        [
        ValorNumerico
        (
            Indice = 15,
            PosicaoInicial = 121,
            PosicaoFinal = 125,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoPais { get; set; }

        [
        ValorNumerico
        (
            Indice = 16,
            PosicaoInicial = 125,
            PosicaoFinal = 135,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int NumeroLicencaImportacao { get; set; }

        [
        ValorNumerico
        (
            Indice = 17,
            PosicaoInicial = 135,
            PosicaoFinal = 145,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int NumeroDeclaracaoImportacao { get; set; }

        [
        ValorNumerico
        (
            Indice = 18,
            PosicaoInicial = 145,
            PosicaoFinal = 152,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int NumeroNotaFiscal { get; set; }

        [
        ValorNumerico
        (
            Indice = 19,
            PosicaoInicial = 152,
            PosicaoFinal = 154,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoSerieNotaFiscal { get; set; }

        /// <summary>
        /// Full date as ddMMyyyy, eight columns from 154 to 162, unlike the month-only
        /// MesReferencia.
        /// </summary>
        [
        ValorData
        (
            Indice = 20,
            PosicaoInicial = 154,
            PosicaoFinal = 162,
            LadoPad = LadoPad.Esquerdo,
            FormatoData = "ddMMyyyy"
        )
        ]
        public DateTime DataOperacaoComercial { get; set; }

        [
        ValorNumerico
        (
            Indice = 21,
            PosicaoInicial = 162,
            PosicaoFinal = 163,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoServicoAcordado { get; set; }

        [
        ValorNumerico
        (
            Indice = 22,
            PosicaoInicial = 163,
            PosicaoFinal = 166,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoCaracteristicaFisicoQuimicoProduto { get; set; }

        [
        ValorNumerico
        (
            Indice = 23,
            PosicaoInicial = 166,
            PosicaoFinal = 169,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoMetodoUtilizadoAfericaoCaracteristica { get; set; }

        /// <summary>
        /// Fixed at 19 with no setter, in two columns.
        /// </summary>
        [
        ValorNumerico
        (
            Indice = 24,
            PosicaoInicial = 169,
            PosicaoFinal = 171,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoUnidadeMedidaCaracteristica { get; } = 19;

        [
        ValorDecimal
        (
            Indice = 25,
            PosicaoInicial = 171,
            PosicaoFinal = 181,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0',
            Precisao = 5,
            UsarCaracterCentena = false,
            UsarCaraterDecimal = false
        )
        ]
        public decimal ValorEncontradoCaracteristica
        {
            // Only listed products get a value: ValorUnitario divided by the conversion factor,
            // with 1 substituted when that factor is zero or negative, so the division never sees
            // zero. Example: unit value 5.5 and factor 2 give 2.75. Any other product gives 0. The
            // attribute sets precision 5 across ten columns.
            get
            {
                if (produtos.Contains(CodigoProdutoOperado))
                {
                    return ValorUnitario / (ValorConversaoUnidadeIsimp > 0 ? ValorConversaoUnidadeIsimp : 1);
                }

                return 0;
            }
        }

        [
        ValorNumerico
        (
            Indice = 26,
            PosicaoInicial = 181,
            PosicaoFinal = 190,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int CodigoProduto { get; set; }

        /// <summary>
        /// Declared int but formatted with ValorDecimal. In the quantity formulas it is promoted to
        /// decimal, and a value of zero or less counts as 1 there.
        /// </summary>
        [
        ValorDecimal
        (
            Indice = 27,
            PosicaoInicial = 190,
            PosicaoFinal = 197,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0',
            Precisao = 0,
            UsarCaraterDecimal = false,
            UsarCaracterCentena = false
        )
        ]
        public int MassaEpecificaProduto { get; set; }

        [
        ValorNumerico
        (
            Indice = 28,
            PosicaoInicial = 197,
            PosicaoFinal = 199,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public int RecepienteGLP { get; set; }

        /// <summary>
        /// The longest field, 44 columns from 199 to 243, padded on the left with zeros.
        /// </summary>
        [
        ValorTexto
        (
            Indice = 29,
            PosicaoInicial = 199,
            PosicaoFinal = 243,
            LadoPad = LadoPad.Esquerdo,
            CaracterPad = '0'
        )
        ]
        public string ChaveAcessoNotaFiscal { get; set; }

        #region : Auxiliares :
        /// <summary>
        /// These three auxiliaries carry no layout attribute. The unit value, conversion factor and
        /// item quantity feed the computed getters above, so set them before reading the record.
        /// </summary>
        public decimal ValorUnitario { get; set; }
        public decimal ValorConversaoUnidadeIsimp { get; set; }
        public decimal QuantidadeItem { get; set; }

        /// <summary>
        /// Also carries no layout attribute, and no getter in this class reads it.
        /// </summary>
        public int CodigoFrete {get; set;}
        #endregion

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha. The values come from the
        /// property setters and initializers.
        /// </summary>
        public RegistroMovimentacao()
            : base("", false, false)
        {
        }
    }
}
