/*
 * Describes one fixed-width J52 text line as a set of properties. Each property carries an
 * attribute from Mivorio.GeradorArquivoTexto that gives its order (Indice), its span
 * (PosicaoInicial to PosicaoFinal) and its padding. Each span starts where the previous one ends,
 * so the fields run from position 1 to 241 and Indice rises by one in declaration order. Get-only
 * properties with initializers are the constant parts of the line. The settable ones carry payer,
 * beneficiary and guarantor data that the caller fills in after construction.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoJ52 : ConteudoLinha
    {
        /// <summary>
        /// Stored as the integer 1 and zero-padded on the left over the 1 to 4 span, while
        /// SegmentoN keeps the bank digits as the text "001".
        /// </summary>
        [ValorNumerico(Indice = 1, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 4, PosicaoInicial = 1)]
        public int NumeroBanco { get; } = 1;
        [ValorNumerico(Indice = 2, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 8, PosicaoInicial = 4)]
        public int NumeroLote { get; set; }
        [ValorNumerico(Indice = 3, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 9, PosicaoInicial = 8)]
        public int NumeroRegistro { get; } = 3;
        [ValorNumerico(Indice = 4, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 14, PosicaoInicial = 9)]
        public int NumeroSequencialRegistroLote { get; set; }
        [ValorTexto(Indice = 5, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 15, PosicaoInicial = 14)]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";
        [ValorTexto(Indice = 6, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 16, PosicaoInicial = 15)]
        public string Cnab { get; } = new string(' ', 1);
        [ValorTexto(Indice = 7, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 18, PosicaoInicial = 16)]
        public string CodigoMovimentoRemessa { get; set; }
        [ValorNumerico(Indice = 8, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 20, PosicaoInicial = 18)]
        public int CodigoRegistroOpcional { get; } = 52;
        [ValorNumerico(Indice = 9, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 21, PosicaoInicial = 20)]
        public int PagadorInscricaoTipo { get; set; }
        [ValorTexto(Indice = 10, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 36, PosicaoInicial = 21)]
        public string PagadorInscricaoNumero { get; set; }
        [ValorTexto(Indice = 11, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 76, PosicaoInicial = 36)]
        public string PagadorNome { get; set; }
        [ValorNumerico(Indice = 12, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 77, PosicaoInicial = 76)]
        public int BeneficiarioInscricaoTipo { get; set; }
        [ValorTexto(Indice = 13, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 92, PosicaoInicial = 77)]
        public string BeneficiarioInscricaoNumero { get; set; }
        [ValorTexto(Indice = 14, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 132, PosicaoInicial = 92)]
        public string BeneficiarioNome { get; set; }
        [ValorNumerico(Indice = 15, LadoPad = LadoPad.Right, CaracterPad = '0', PosicaoFinal = 133, PosicaoInicial = 132)]
        public int AvalistaInscricaoTipo { get; set; }
        [ValorTexto(Indice = 16, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 148, PosicaoInicial = 133)]
        public string AvalistaInscricaoNumero { get; set; }
        [ValorTexto(Indice = 17, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 188, PosicaoInicial = 148)]
        public string AvalistaNome { get; set; } = new string(' ', 40);
        [ValorTexto(Indice = 18, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 241, PosicaoInicial = 188)]
        public string CnabFebraban { get; } = new string(' ', 30);

        /// <summary>
        /// Takes no arguments. Every value comes from the initializers above or from the setters
        /// after construction.
        /// </summary>
        public SegmentoJ52() : base(@"", false, false)
        {

        }
    }
}
