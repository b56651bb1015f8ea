/*
 * Describes a batch trailer record of 15 fields in Indice order, with ranges chained from 1 to
 * 240. TipoRegistro is fixed at 5 while LoteServico is settable, so the caller gives the batch
 * number. The counts sit in six-position ranges. The 30 to 47, 53 to 70, 76 to 93 and 99 to 116
 * ranges span seventeen positions, and every numeric field is held as an int.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander
{
    public class TrailerLote : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBancoCompensacao { get; set; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public int LoteServico { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 5;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string UsoExclusivoFebrabanCnab { get; set; }

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24)]
        public int QuantidadeRegistroLote { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30)]
        public int QuantidadeTitulosCobranca { get; set; }

        /// <summary>
        /// An int holds at most ten digits (2147483647), so at least seven of these seventeen
        /// positions never carry a significant digit. The same holds for the other
        /// seventeen-position fields.
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 47)]
        public int ValorTotalTitulosCarteiras { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 47, PosicaoFinal = 53)]
        public int QuantidadeTitulosCobranca_1 { get; set; }

        [ValorNumerico(Indice = 9, PosicaoInicial = 53, PosicaoFinal = 70)]
        public int ValorTotalTitulosCobranca_1 { get; set; }

        [ValorNumerico(Indice = 10, PosicaoInicial = 70, PosicaoFinal = 76)]
        public int QuantidadeTitulosCobranca_2 { get; set; }

        [ValorNumerico(Indice = 11, PosicaoInicial = 76, PosicaoFinal = 93)]
        public int QuantidadeTitulosCarteiras { get; set; }

        [ValorNumerico(Indice = 12, PosicaoInicial = 93, PosicaoFinal = 99)]
        public int QuantidadeTitulosCobranca_3 { get; set; }

        [ValorNumerico(Indice = 13, PosicaoInicial = 99, PosicaoFinal = 116)]
        public int ValorTotalTitulosCarteiras_1 { get; set; }

        /// <summary>
        /// Declared without a pad character, like every field in this class.
        /// </summary>
        [ValorNumerico(Indice = 14, PosicaoInicial = 116, PosicaoFinal = 124)]
        public int NumeroAvisoLancamento { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 124, PosicaoFinal = 240)]
        public string UsoExclusivoFebrabanCnab_1 { get; set; }

        public TrailerLote()
                : base("")
        {

        }
    }
}
