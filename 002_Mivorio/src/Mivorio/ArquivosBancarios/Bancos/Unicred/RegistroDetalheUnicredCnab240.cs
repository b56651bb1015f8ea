using System;
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.ArquivosBancarios.Bancos.Unicred.Entidade
{
    /// <summary>
    /// Segment T of a Unicred CNAB 240 collection return (record type 3 at 8, "T" at 14): the
    /// bill's identifiers, due date, nominal value, fees and the movement's complement.
    /// </summary>
    [IdentificacaoRegistro(8, "3")]
    [IdentificacaoRegistro(14, "T")]
    public class RegistroDetalheUnicredCnab240T
    {
        [DadoTexto(PosicaoInicial = 1, PosicaoFinal = 3)]
        public string CodigoBanco { get; set; }

        [DadoNumerico(PosicaoInicial = 9, PosicaoFinal = 13)]
        public int NumeroSequencialRegistroLote { get; set; }

        [DadoNumerico(PosicaoInicial = 16, PosicaoFinal = 17)]
        public int CodigoMovimento { get; set; }

        /// <summary>Unicred's "nosso número" takes 38 to 48; the instalment, when given, follows it.</summary>
        [DadoNumericoLongo(PosicaoInicial = 38, PosicaoFinal = 48)]
        public long NossoNumero { get; set; }

        [DadoTexto(PosicaoInicial = 49, PosicaoFinal = 51)]
        public string NumeroParcela { get; set; }

        [DadoTexto(PosicaoInicial = 59, PosicaoFinal = 73)]
        public string SeuNumeroTitulo { get; set; }

        [DadoData(PosicaoInicial = 74, PosicaoFinal = 81)]
        public DateTime DataVencimento { get; set; }

        [DadoValor(PosicaoInicial = 82, PosicaoFinal = 96)]
        public decimal ValorNominalTitulo { get; set; }

        [DadoValor(PosicaoInicial = 199, PosicaoFinal = 213)]
        public decimal ValorTarifaCustas { get; set; }

        /// <summary>First reason of the movement (the layout's "motivo da ocorrência", 214-223).</summary>
        [DadoTexto(PosicaoInicial = 214, PosicaoFinal = 215)]
        public string ComplementeMovimento { get; set; }
    }

    /// <summary>
    /// Segment U of a Unicred CNAB 240 collection return ("U" at 14): what was paid and when.
    /// </summary>
    [IdentificacaoRegistro(8, "3")]
    [IdentificacaoRegistro(14, "U")]
    public class RegistroDetalheUnicredCnab240U
    {
        [DadoNumerico(PosicaoInicial = 9, PosicaoFinal = 13)]
        public int NumeroSequencialRegistroLote { get; set; }

        [DadoNumerico(PosicaoInicial = 16, PosicaoFinal = 17)]
        public int CodigoMovimentacao { get; set; }

        [DadoValor(PosicaoInicial = 18, PosicaoFinal = 32)]
        public decimal ValorJurosMultasEncargos { get; set; }

        [DadoValor(PosicaoInicial = 33, PosicaoFinal = 47)]
        public decimal ValorDesconto { get; set; }

        [DadoValor(PosicaoInicial = 78, PosicaoFinal = 92)]
        public decimal ValorPago { get; set; }

        [DadoData(PosicaoInicial = 138, PosicaoFinal = 145)]
        public DateTime DataOcorrencia { get; set; }

        /// <summary>The date the amount is credited to the account.</summary>
        [DadoData(PosicaoInicial = 146, PosicaoFinal = 153)]
        public DateTime DataRepasse { get; set; }
    }
}
