/*
 * Describes the file trailer record: eight fields in Indice order with ranges chained from 1 to
 * 240. LoteServico is fixed at 9999 and TipoRegistro at 9. The caller supplies the bank code and
 * the three counts.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander
{
    public class TrailerArquivo : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBancoCompensacao { get; set; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public int LoteServico { get; } = 9999;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 9;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string UsoExclusivoFebraban { get; set; }

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24)]
        public int QuantidadeLoteArquivo { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30)]
        public int QuantidadeRegistroArquivo { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36)]
        public int QuantidadeContaConcLotes { get; set; }

        /// <summary>
        /// The last reserved text field covers 36 to 240, the remainder of the declared line.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 240)]
        public string UsoExclusivoFebraban_1 { get; set; }

        public TrailerArquivo()
                : base("")
        {

        }
    }
}
