/*
 * Describes the file header line of a Banrisul DDA export: bank 041, batch 0000, record type 0,
 * layout version 040 and remittance code 1. Each field's start position equals the previous
 * field's end position; for example, NumeroBanco ends at 4 and LoteServico starts at 4. Widening
 * or inserting a field therefore means shifting every later start and end. Settable properties
 * carry the company's identity, the bank name, the date, the time and a sequence number. Fields
 * that declare no LadoPad or CaracterPad depend on the attribute's defaults.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class HeaderBancoBanrisul : ConteudoLinha
    {
        #region Parametros

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public string LoteServico { get; } = "0000";

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "0";

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string Febranban { get; } = new string(' ', 9);

        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19)]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Cnpj { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ConvenioBanco { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 38, PosicaoFinal = 53)]
        public string Filler2 { get; } = new string(' ', 15);

        [ValorTexto(Indice = 9, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 59)]
        public string Filler3 { get; } = "0";

        [ValorTexto(Indice = 11, PosicaoInicial = 59, PosicaoFinal = 62)]
        public string Filler4 { get; } = "000";

        [ValorTexto(Indice = 12, PosicaoInicial = 62, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ContaCorrenteEmpresa { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string Filler5 { get; } = "0";

        [ValorTexto(Indice = 14, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 143)]
        public string Filler6 { get; } = new string(' ', 10);

        [ValorTexto(Indice = 17, PosicaoInicial = 143, PosicaoFinal = 144)]
        public string CodigoRemessa { get; } = "1";

        [ValorTexto(Indice = 18, PosicaoInicial = 144, PosicaoFinal = 152)]
        public string DataAtual { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 152, PosicaoFinal = 158)]
        public string HoraAtual { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 164, PosicaoFinal = 167)]
        public string VersaoLayout { get; } = "040";

        [ValorTexto(Indice = 22, PosicaoInicial = 167, PosicaoFinal = 172)]
        public string DensidadeGravacaoArquivo { get; } = new string('0', 5);

        [ValorTexto(Indice = 23, PosicaoInicial = 172, PosicaoFinal = 192)]
        public string UsoReservadoBanco { get; } = new string(' ', 20);

        [ValorTexto(Indice = 24, PosicaoInicial = 192, PosicaoFinal = 212)]
        public string UsoReservadoEmpresa { get; } = new string(' ', 20);

        [ValorTexto(Indice = 25, PosicaoInicial = 212, PosicaoFinal = 241)]
        public string Filler7 { get; } = new string(' ', 28);
        #endregion

        #region Construtor

        public HeaderBancoBanrisul() : base("")
        { }
        #endregion

    }
}
