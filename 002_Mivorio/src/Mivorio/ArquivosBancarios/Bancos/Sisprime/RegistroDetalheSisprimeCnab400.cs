/*
 * Maps one Sisprime CNAB 400 return line onto properties by column range. LeitorBancario passes
 * only lines whose column 1 is "1", so lines of any other type never reach it.
 */
using System;
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.ArquivosBancarios.Bancos.Sisprime.Entidade
{
    /// <summary>
    /// Detail record of a Sisprime CNAB 400 collection return (record type 1 at column 1), which
    /// carries the "nosso número" twice (71-82 and 127-146). Amounts 11 + 2 decimals, dates DDMMAA.
    /// </summary>
    [IdentificacaoRegistro(1, "1")]
    public class RegistroDetalheSisprimeCnab400
    {
        /// <summary>
        /// Text fields are trimmed of their padding blanks, and a line cut short before column 17
        /// gives whatever part of 4-17 it holds.
        /// </summary>
        [DadoTexto(PosicaoInicial = 4, PosicaoFinal = 17)]
        public string NumeroInscricaoBeneficiario { get; set; }

        [DadoTexto(PosicaoInicial = 71, PosicaoFinal = 82)]
        public string NossoNumero { get; set; }

        /// <summary>
        /// Parsed with int.Parse, so a blank or non-digit code throws rather than reading as zero.
        /// </summary>
        [DadoNumerico(PosicaoInicial = 109, PosicaoFinal = 110)]
        public int CodigoOcorrencia { get; set; }

        [DadoTexto(PosicaoInicial = 117, PosicaoFinal = 126)]
        public string NumeroDocumento { get; set; }

        [DadoTexto(PosicaoInicial = 127, PosicaoFinal = 146)]
        public string NossoNumero2 { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 147, PosicaoFinal = 152)]
        public DateTime DataVencimentoTitulo { get; set; }

        [DadoValor(PosicaoInicial = 153, PosicaoFinal = 165)]
        public decimal ValorTitulo { get; set; }

        [DadoValor(PosicaoInicial = 241, PosicaoFinal = 253)]
        public decimal Descontos { get; set; }

        /// <summary>
        /// Scaled like ValorTitulo: 0000000010050 reads as 100.50.
        /// </summary>
        [DadoValor(PosicaoInicial = 254, PosicaoFinal = 266)]
        public decimal ValorPago { get; set; }

        [DadoValor(PosicaoInicial = 267, PosicaoFinal = 279)]
        public decimal JurosMora { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 296, PosicaoFinal = 301)]
        public DateTime DataCredito { get; set; }
    }
}
