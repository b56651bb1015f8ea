using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoA : ConteudoLinha
    {
        /// <summary>
        /// Column ranges here read as start-inclusive and end-exclusive: 1 to 4 holds the three
        /// characters of this constant, and 9 to 14 holds five digits.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Settable, so the caller numbers each record within its lot; with the declared left
        /// zero-padding, 7 would fill positions 9 to 14 as 00007.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "A";

        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public int TipoMovimento { get; } = 0;

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CondigoInstrucaoMovimento { get; } = "00";

        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoCameraCompensacao { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoFornecedor { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaBancoFornecedor { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 29, PosicaoFinal = 30)]
        public string Filler { get; } = "0";

        [ValorTexto(Indice = 11, PosicaoInicial = 30, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 43, PosicaoFinal = 44)]
        public string Filler2 { get; } = "0";

        /// <summary>
        /// Thirty columns declared right-padded with spaces, so a short name starts at column 44
        /// and trailing blanks fill the rest.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFornecedor { get; set; }

        /// <summary>
        /// An int holds at most ten digits, so in this fifteen-column field at least five leading
        /// zeros come from the declared left zero-padding.
        /// </summary>
        [ValorNumerico(Indice = 14, PosicaoInicial = 74, PosicaoFinal = 89, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SeuNumero { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 89, PosicaoFinal = 94)]
        public string Finalidade { get; } = "00005";

        /// <summary>
        /// Kept as a string, so any date formatting into the eight columns happens before
        /// assignment.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataCredito { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 102, PosicaoFinal = 105)]
        public string TipoMoeda { get; } = "BRL";

        /// <summary>
        /// PadLeft on an empty string with '0' yields fifteen zeros, exactly the 105 to 120 range.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 105, PosicaoFinal = 120)]
        public string Filler3 { get; } = "".PadLeft(15, '0');

        /// <summary>
        /// The amount is a string with only left zero-padding declared, so turning a money value
        /// into plain digits is the caller's job.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorACreditar { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 135, PosicaoFinal = 155)]
        public string NossoNumero { get; } = "".PadLeft(20);

        [ValorTexto(Indice = 21, PosicaoInicial = 155, PosicaoFinal = 163)]
        public string DataEfetivacaoCredito { get; } = "".PadLeft(8);

        [ValorTexto(Indice = 22, PosicaoInicial = 163, PosicaoFinal = 178)]
        public string ValorCreditoEfetuado { get; } = "".PadLeft(5);

        [ValorTexto(Indice = 23, PosicaoInicial = 178, PosicaoFinal = 183)]
        public string Filler4 { get; } = "".PadLeft(5);

        /// <summary>
        /// Unlike the fixed blanks around it, this field has a setter, so a caller may replace its
        /// default of twenty spaces.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 183, PosicaoFinal = 203)]
        public string CIT { get; set; } = "".PadLeft(20);

        [ValorTexto(Indice = 25, PosicaoInicial = 203, PosicaoFinal = 204, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricao { get; set; }

        [ValorTexto(Indice = 26, PosicaoInicial = 204, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroCpfCnpjFornecedor { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 218, PosicaoFinal = 220)]
        public string Febraban { get; } = "".PadLeft(2);

        [ValorTexto(Indice = 28, PosicaoInicial = 220, PosicaoFinal = 230)]
        public string Filler5 { get; } = "".PadLeft(10);

        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231)]
        public string Filler6 { get; } = "0";

        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciaRetorno { get; } = "".PadLeft(10);

        /// <summary>
        /// Passes fixed arguments to the ConteudoLinha constructor; all constants come from the
        /// property initializers.
        /// </summary>
        public SegmentoA()
            : base("", false, false)
        {
        }
    }
}
