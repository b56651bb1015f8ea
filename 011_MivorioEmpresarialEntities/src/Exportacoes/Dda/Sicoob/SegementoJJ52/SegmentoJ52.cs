/*
 * Lays out the optional J52 line that accompanies a J payment with the parties' registration data:
 * paying company, payee and drawer, each given as type, number and name. It inherits the J segment
 * letter from the base. The fixed "52" at columns 18–19 is what sets it apart from a plain J line.
 * Settable fields take caller data, and the rest are constants.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegementoJJ52
{
    public class SegmentoJ52 : SegmentoDetalhes
    {
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoMovimentoRemessa { get; set; }

        /// <summary>
        /// The value "52" already fills both columns, so the zero pad never applies.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 20, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string IdentificacaoRegistroOpcional { get; } = "52";

        [ValorTexto(Indice = 9, PosicaoInicial = 20, PosicaoFinal = 21, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 21, PosicaoFinal = 36, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string NumeroInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 36, PosicaoFinal = 76, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 76, PosicaoFinal = 77, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string TipoInscricaoCadente { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 77, PosicaoFinal = 92, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string NumeroInscricaoCadente { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 132, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NomeCedente { get; set; }

        /// <summary>
        /// TipoInscricaoSacador is an int, while the other two type fields are strings; each form
        /// takes a single zero-padded column.
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 132, PosicaoFinal = 133, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int TipoInscricaoSacador { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 148, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string NumeroInscricaoSacador { get; set; }

        /// <summary>
        /// The drawer name and the trailing filler are fixed: a single space padded to 40 and 53
        /// columns, so the drawer block always stays blank.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 148, PosicaoFinal = 188, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NomeSacador { get; } = new string(' ', 1);

        [ValorTexto(Indice = 18, PosicaoInicial = 188, PosicaoFinal = 241, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string Cnab { get; } = new string(' ', 1);
    }
}
