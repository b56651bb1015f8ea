/*
 * Describes the batch header line of a Banrisul DDA export: bank 041, record type 1, operation C,
 * layout 040. Unlike the file header, LoteServico and FormaLancamento are int properties tagged
 * ValorNumerico, so the caller passes numbers and zero padding is declared on the attribute.
 * Company inscription, CNPJ, agreement, agency, account and name sit at the same positions as in
 * HeaderBancoBanrisul, and the address block follows them. As in the file header, each field
 * starts where the previous one ends.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class HeaderLoteBancoBanrisul : ConteudoLinha
    {
        #region Parametros

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "1";

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; } = "C";

        [ValorTexto(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoServico { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17)]
        public string VersaoLeyout { get; } = "040";

        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filler { get; } = " ";

        [ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Cpnj { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoConvenio { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 38, PosicaoFinal = 53)]
        public string Filler2 { get; } = new string(' ', 15);

        [ValorTexto(Indice = 13, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaMantedoraConta { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 58, PosicaoFinal = 62)]
        public string Filler3 { get; } = new string('0', 4);

        [ValorTexto(Indice = 15, PosicaoInicial = 62, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string Filler4 { get; } = " ";

        /// <summary>
        /// The company name pads with spaces on the right, like the name in the file header.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143)]
        public string Filler5 { get; } = new string(' ', 40);

        [ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Endereco { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroLocal { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeCidade { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 221, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SiglaEstado { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 223, PosicaoFinal = 225)]
        public string ClassificacaoOrdemResgistrosDebito { get; } = new string(' ', 2);

        [ValorTexto(Indice = 26, PosicaoInicial = 225, PosicaoFinal = 231)]
        public string Febranban { get; } = new string(' ', 6);

        [ValorTexto(Indice = 27, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciasRetorno { get; } = new string(' ', 10);
        #endregion

        #region Construtor

        public HeaderLoteBancoBanrisul() : base("")
        {}
        #endregion

    }
}
