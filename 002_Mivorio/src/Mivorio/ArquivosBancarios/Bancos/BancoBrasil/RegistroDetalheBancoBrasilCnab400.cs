using System;
using Mivorio.ArquivosBancarios.Bancos.BancoBrasilCnab400.Entidade;
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.ArquivosBancarios.Bancos.BancoBrasilCnab400.Entidade
{
    /// <summary>
    /// Kind of collection of a Banco do Brasil CNAB 400 return (column 81).
    /// </summary>
    public enum TipoCobrancaBB400
    {
        Simples = 1,
        Vinculada = 2,
        DescontoCheque = 4,
        SimplesCarteira17 = 7
    }
}

namespace Mivorio.ArquivosBancarios.Entidades.Retornos.BancoBrasilCnab400
{
    /// <summary>
    /// Detail record of a Banco do Brasil CNAB 400 collection return for agreements of seven
    /// digits (record type 7 at column 1). Amounts are 11 + 2 decimals, dates DDMMAA.
    /// </summary>
    [IdentificacaoRegistro(1, "7")]
    public class RegistroDetalheBancoBrasilCnab400
    {
        [DadoTexto(PosicaoInicial = 64, PosicaoFinal = 80)]
        public string NossoNumero { get; set; }

        [DadoNumerico(PosicaoInicial = 81, PosicaoFinal = 81)]
        public TipoCobrancaBB400 TipoCobranca { get; set; }

        [DadoNumerico(PosicaoInicial = 87, PosicaoFinal = 88)]
        public int CodigoNaturezaRecebimento { get; set; }

        /// <summary>The "comando" of the return: what happened to the bill.</summary>
        [DadoNumerico(PosicaoInicial = 109, PosicaoFinal = 110)]
        public int CodigoOcorrenciaBaixa { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 111, PosicaoFinal = 116)]
        public DateTime DataLiquidacao { get; set; }

        [DadoTexto(PosicaoInicial = 117, PosicaoFinal = 126)]
        public string NumeroDocumento { get; set; }

        [DadoTexto(PosicaoInicial = 127, PosicaoFinal = 146)]
        public string Brancos { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 147, PosicaoFinal = 152)]
        public DateTime? DadaVencimento { get; set; }

        [DadoValor(PosicaoInicial = 153, PosicaoFinal = 165)]
        public decimal ValorTitulo { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 176, PosicaoFinal = 181)]
        public DateTime? DataCredito { get; set; }

        [DadoValor(PosicaoInicial = 182, PosicaoFinal = 188)]
        public decimal ValorTarifa { get; set; }

        [DadoValor(PosicaoInicial = 241, PosicaoFinal = 253)]
        public decimal ValorDesconto { get; set; }

        [DadoValor(PosicaoInicial = 254, PosicaoFinal = 266)]
        public decimal ValorRecebido { get; set; }

        [DadoValor(PosicaoInicial = 267, PosicaoFinal = 279)]
        public decimal ValorJuros { get; set; }

        /// <summary>Other amounts received ("outros recebimentos").</summary>
        [DadoValor(PosicaoInicial = 280, PosicaoFinal = 292)]
        public decimal ValorOutros { get; set; }
    }
}
