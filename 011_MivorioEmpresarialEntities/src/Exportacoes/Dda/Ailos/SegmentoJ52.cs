/*
 * Describes the optional Segment J-52 line of an Ailos DDA export as a fixed-width text record. It
 * repeats the leading fields of SegmentoJ (bank 085, batch 0001, record type 3, sequence number,
 * segment code J) and is marked by the constant IdentificacaoRegistroOpcional "52". The caller
 * sets the payer and beneficiary inscription type, number and name. The drawer (Sacador) fields
 * are constants: type and number "0" and a blank name.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    public class SegmentoJ52 : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "0001";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "3";

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 16, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmento { get; } = "J";

        [ValorTexto(Indice = 6, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler1 { get; } = " ";

        [ValorTexto(Indice = 7, PosicaoInicial = 19, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoMovimentoRemessa { get; } = "00";

        [ValorTexto(Indice = 8, PosicaoInicial = 22, PosicaoFinal = 22, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IdentificacaoRegistroOpcional { get; } = "52";

        [ValorTexto(Indice = 9, PosicaoInicial = 23, PosicaoFinal = 23, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoIncricaoPagador { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoPagador { get; set; }

        /// <summary>
        /// Like NomeBeneficiario, the payer name pads with spaces on the right.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 40, PosicaoFinal = 80, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomePagador { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 81, PosicaoFinal = 81, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoIncricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 82, PosicaoFinal = 97, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoBeneficiario { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 98, PosicaoFinal = 138, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 139, PosicaoFinal = 139, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string TipoIncricaoSacador { get; } = "0";

        [ValorTexto(Indice = 16, PosicaoInicial = 140, PosicaoFinal = 155, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroIncricaoSacador { get; } = "0";

        [ValorTexto(Indice = 17, PosicaoInicial = 156, PosicaoFinal = 197, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NomeSacador { get; } = new string(' ', 40);

        [ValorTexto(Indice = 18, PosicaoInicial = 198, PosicaoFinal = 250, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 53);


        #region Construtor

        public SegmentoJ52() : base("")
        { }


        #endregion
    }
}
