using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// Detail segment B, written right after the SegmentoA of the same payment. Unlike the other
    /// line types, the bank code is an int, zero-padded on the left to 084 like the others.
    /// Abatimento, Desconto, Mora and Multa are get-only ints that are never
    /// assigned, so they are always written as runs of zeros. Numero is an int here, but in
    /// HeaderLote the same address number is a string. A value that is not numeric must be
    /// converted before it is assigned. ValorDocumento, Aviso, CodigoUGCentralizadora and
    /// CodigoISPB start as "0". If the caller leaves them alone, they come out as zero-filled
    /// columns and never as null.
    /// </summary>
    public class SegmentoB : ConteudoLinha
    {
        #region Campos

        /// <summary>Código do Banco</summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco => 84;

        /// <summary>Número Lote</summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote => 1;

        /// <summary>Numero do registro = 3</summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro => 3;

        /// <summary>Numero Sequencial Registro Lote</summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        /// <summary>Div codigo segmento registro detalhe</summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 14, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe => "B";

        /// <summary>CNAB = ""</summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 3);

        /// <summary>Tipo Inscrição</summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; }

        /// <summary>Númerop Inscrição</summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroInscricao { get; set; }

        /// <summary>Logradouro</summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        /// <summary>Número</summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Numero { get; set; }

        /// <summary>Complemento</summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        /// <summary>Bairro</summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; }

        /// <summary>Cidade</summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        /// <summary>Cep</summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; }

        /// <summary>Complemento Cep</summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        /// <summary>Estado</summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>Vencimento</summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Vencimento { get; set; }

        /// <summary>Valor Documento</summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDocumento { get; set; } = "0";

        /// <summary>Abatimento</summary>
        [ValorNumerico(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Abatimento { get; }

        /// <summary>Desconto</summary>
        [ValorNumerico(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Desconto { get; }

        /// <summary>Mora</summary>
        [ValorNumerico(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Mora { get; }

        /// <summary>Multa</summary>
        [ValorNumerico(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Multa { get; }

        /// <summary>Codigo do Documento</summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoDocumento { get; set; }

        /// <summary>Aviso ao Favorecido</summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 226, PosicaoFinal = 226, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; set; } = "0";

        /// <summary>Alocado Unidade Gestora Centralizadora</summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoUGCentralizadora { get; set; } = "0";

        /// <summary>Código ISPB</summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoISPB { get; set; } = "0";

        #endregion Campos

        /// <summary>
        /// As in the other line types, the base is built with empty text and two false flags.
        /// </summary>
        public SegmentoB() : base("", false, false)
        {
        }
    }
}
