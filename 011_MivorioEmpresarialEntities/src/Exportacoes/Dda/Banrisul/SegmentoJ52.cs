/*
 * Lays out a detail record that shares its first five fields with the J record and is marked by
 * the constant 52 in columns 18 to 20. It carries an inscription type, number and name for three
 * parties: pagador, beneficiario and sacador. As in the other records, attributes give each
 * field's order and column span, constant fields are get-only with initializers, and the party
 * fields are set by the caller.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoJ52 : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "J";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string Febraban { get; } = " ";

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CodigoMovimentoRemessa { get; } = "01";

        /// <summary>
        /// This constant, together with CodigoSegmento J, is what separates the line from a plain
        /// SegmentoJ, which uses columns 18 to 21 for the destination bank code.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 20)]
        public string IdentificacaoRegistroOpcional { get; } = "52";

        /// <summary>
        /// Each party has a one-column numeric type, a 15-column zero-padded number and a 40-column
        /// space-padded name; the three groups start at columns 20, 76 and 132.
        /// </summary>
        [ValorNumerico(Indice = 9, PosicaoInicial = 20, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIncricaoPagador { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 21, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoPagador { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 36, PosicaoFinal = 76, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomePagador { get; set; }

        [ValorNumerico(Indice = 12, PosicaoInicial = 76, PosicaoFinal = 77, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIncricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 77, PosicaoFinal = 92, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 132, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }

        [ValorNumerico(Indice = 15, PosicaoInicial = 132, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public int TipoIncricaoSacador { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 148, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoSacador { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 148, PosicaoFinal = 188, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeSacador { get; set; }

        /// <summary>
        /// Fifty-three spaces fill columns 188 to 241, so this record ends at the same column as
        /// the J record.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 188, PosicaoFinal = 241)]
        public string Febranban2 { get; } = new string(' ', 53);

        /// <summary>
        /// Only forwards fixed arguments to the base class.
        /// </summary>
        public SegmentoJ52()
            : base("", false, false)
        {

        }


    }
}
