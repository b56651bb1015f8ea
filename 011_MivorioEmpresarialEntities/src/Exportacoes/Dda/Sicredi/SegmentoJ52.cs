using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoJ52 : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroBanco { get; } = 748;
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoMovimentoRemessa { get; } = "01";
        /// <summary>
        /// CodigoRegistroOpcional, fixed at 52, fills the two-character span 18 to 20. It is what
        /// sets this line apart from a plain SegmentoJ, whose barcode starts at that same position.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad ='0')]
        public int CodigoRegistroOpcional { get; } = 52;
        /// <summary>
        /// Each party takes the same three fields: a one-digit inscription type, a 15-character
        /// inscription number left-filled with '0', and a 40-character name padded on the right
        /// with spaces. The payer sits at 20 to 76 and the beneficiary at 76 to 132.
        /// </summary>
        [ValorNumerico(Indice = 9, PosicaoInicial = 20, PosicaoFinal = 21, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int PagadorInscricaoTipo { get; set; }
        [ValorTexto(Indice = 10, PosicaoInicial = 21, PosicaoFinal = 36, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string PagadorInscricaoNumero { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 36, PosicaoFinal = 76, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string PagadorNome { get; set; }
        [ValorNumerico(Indice = 12, PosicaoInicial = 76, PosicaoFinal = 77, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int BeneficiarioInscricaoTipo { get; set; }
        [ValorTexto(Indice = 13, PosicaoInicial = 77, PosicaoFinal = 92, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string BeneficiarioInscricaoNumero { get; set; }
        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 132, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string BeneficiarioNome { get; set; }
        /// <summary>
        /// The avalista type and number have no setter or initializer, so they stay 0. The avalista
        /// name is fixed at 40 spaces, matching span 148 to 188.
        /// </summary>
        [ValorNumerico(Indice = 15, PosicaoInicial = 132, PosicaoFinal = 133, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int AvalistaInscricaoTipo { get; }
        [ValorNumerico(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 148, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int AvalistaInscricaoNumero { get; } 
        [ValorTexto(Indice = 17, PosicaoInicial = 148, PosicaoFinal = 188, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string AvalistaNome { get; }  = new string(' ', 40);
        /// <summary>
        /// The 53 spaces match span 188 to 241 and close the line.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 188, PosicaoFinal = 241, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 53);

        public SegmentoJ52() : base("", false, false)
        {
        }
    }
}
