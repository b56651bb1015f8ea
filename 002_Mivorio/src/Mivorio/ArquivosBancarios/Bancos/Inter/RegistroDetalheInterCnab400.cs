using System;
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.ArquivosBancarios.Bancos.Inter.Entidade
{
    /// <summary>
    /// Detail record of a Banco Inter CNAB 400 collection return (record type 1 at column 1).
    /// The amounts are read as written, in cents; dates are DDMMAA.
    /// </summary>
    [IdentificacaoRegistro(1, "1")]
    public class RegistroDetalheInterCnab400
    {
        [DadoTexto(PosicaoInicial = 71, PosicaoFinal = 81)]
        public string NossoNumeroCorrespondente { get; set; }

        [DadoNumerico(PosicaoInicial = 90, PosicaoFinal = 91)]
        public int IdentificacaoOcorrencia { get; set; }

        [DadoTexto(PosicaoInicial = 98, PosicaoFinal = 107)]
        public string NumeroDocumento { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 119, PosicaoFinal = 124)]
        public DateTime DataVencimentoTitulo { get; set; }

        [DadoValor(PosicaoInicial = 125, PosicaoFinal = 137, CasasDecimais = 0)]
        public decimal ValorTitulo { get; set; }

        [DadoValor(PosicaoInicial = 160, PosicaoFinal = 172, CasasDecimais = 0)]
        public decimal ValorPago { get; set; }

        [DadoDataAbreviada(PosicaoInicial = 173, PosicaoFinal = 178)]
        public DateTime? DataCredito { get; set; }

        [DadoTexto(PosicaoInicial = 179, PosicaoFinal = 218)]
        public string NomePagador { get; set; }
    }
}
