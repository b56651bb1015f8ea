/*
 * Maps one JPMorgan CNAB 400 return line onto properties. LeitorBancario keeps only the lines
 * whose column 1 is "1", and Leitor fills each property from its Dado attribute's column range, so
 * each range here must match the bank layout.
 */
using System;
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.ArquivosBancarios.Bancos.JPMorgan.Entidade
{
    /// <summary>
    /// Detail record of a JPMorgan CNAB 400 collection return (record type 1 at column 1), laid
    /// out as the remittance (DetalheRemessaJPMorgan) is. Amounts 11 + 2 decimals,
    /// dates DDMMAA.
    /// </summary>
    [IdentificacaoRegistro(1, "1")]
    public class RegistroDetalheJPMorganCnab400
    {
        [DadoTexto(PosicaoInicial = 63, PosicaoFinal = 74)]
        public string NossoNumero { get; set; }

        [DadoNumerico(PosicaoInicial = 87, PosicaoFinal = 98)]
        public int NossoNumeroCorrespondente { get; set; }

        [DadoNumerico(PosicaoInicial = 109, PosicaoFinal = 110)]
        public int CodigoOcorrencia { get; set; }

        [DadoTexto(PosicaoInicial = 117, PosicaoFinal = 126)]
        public string NumeroDocumento { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 147, PosicaoFinal = 152)]
        public DateTime DataVencimentoTitulo { get; set; }

        /// <summary>
        /// Thirteen digits, the last two being cents: 0000000012345 reads as 123.45, and an
        /// all-blank field reads as zero.
        /// </summary>
        [DadoValor(PosicaoInicial = 153, PosicaoFinal = 165)]
        public decimal ValorTitulo { get; set; }

        [DadoValor(PosicaoInicial = 241, PosicaoFinal = 253)]
        public decimal Descontos { get; set; }

        [DadoValor(PosicaoInicial = 254, PosicaoFinal = 266)]
        public decimal ValorPago { get; set; }

        [DadoValor(PosicaoInicial = 267, PosicaoFinal = 279)]
        public decimal JurosMora { get; set; }

        /// <summary>
        /// A value that is not six valid DDMMAA digits makes ParseExact throw, which stops the
        /// whole read.
        /// </summary>
        [DadoDataAbreviada(PosicaoInicial = 296, PosicaoFinal = 301)]
        public DateTime DataCredito { get; set; }

        [DadoTexto(PosicaoInicial = 325, PosicaoFinal = 354)]
        public string NomePagador { get; set; }
    }
}
