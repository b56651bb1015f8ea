/*
 * Describes one fixed-width detail record as a set of properties, each tagged with an attribute
 * giving its order (Indice), its column span and, for some, a padding side and character. The text
 * generator behind ConteudoLinha reads these attributes to lay the record out. Get-only properties
 * with initializers supply constants, and settable ones must be filled by the caller before
 * output. Column pairs are contiguous, each field starting where the previous one ends, from
 * column 1 up to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoJ : ConteudoLinha
    {
        /// <summary>
        /// The spans fit PosicaoFinal being exclusive: columns 1 to 4 give three characters,
        /// exactly the length of the default value.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Held as a string, so the caller supplies the sequence already as text; with left zero
        /// padding over five columns, a value of 7 is meant to appear as 00007.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "J";

        /// <summary>
        /// Has neither a setter nor an initializer, so it is 0 on every instance.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public int TipoMovimento { get; }

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CondigoInstrucaoMovimento { get; } = "00";

        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoDestino { get; set; }

        [ValorNumerico(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 22, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoMoeda { get; } = 9;

        /// <summary>
        /// Columns 22 to 62 split the bar code into four fields, from this digit through
        /// CampoLivreCodigoBarra, of 1, 4, 10 and 25 columns; each one must be set separately.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 22, PosicaoFinal = 23, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorCodigoBarra { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 23, PosicaoFinal = 27, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string FatorVencimento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 27, PosicaoFinal = 37, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorCodigoBarra { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 37, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CampoLivreCodigoBarra { get; set; }

        /// <summary>
        /// The only field in this record padded on the right with spaces, so the name stays
        /// left-aligned in its 30 columns.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFornecedor { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// These are fixed zero strings whose length matches their 15-column span, so no padding
        /// setting is needed.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 115, PosicaoFinal = 130)]
        public string ValorDescontoAbatimento { get; } = new string('0', 15);

        [ValorTexto(Indice = 18, PosicaoInicial = 130, PosicaoFinal = 145)]
        public string Filler { get; } = new string('0', 15);

        [ValorTexto(Indice = 19, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; } = new string('0', 15);

        [ValorTexto(Indice = 22, PosicaoInicial = 183, PosicaoFinal = 188)]
        public string Filler2 { get; } = new string(' ', 5);

        [ValorTexto(Indice = 23, PosicaoInicial = 188, PosicaoFinal = 203, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoBeneficiario { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 203, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoPagador { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 228)]
        public string Febraban { get; } = new string(' ', 10);

        /// <summary>
        /// No padding side or character is set here, unlike the identification fields just before
        /// it.
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 228, PosicaoFinal = 231)]
        public string DigitoVerificadorLinhaDigitavel { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigosOcorrrenciaRetorno { get; } = new string(' ', 10);

        /// <summary>
        /// The constructor only forwards fixed arguments to ConteudoLinha; every field value comes
        /// from initializers or later assignments.
        /// </summary>
        public SegmentoJ()
            : base("", false, false)
        {

        }


    }
}
