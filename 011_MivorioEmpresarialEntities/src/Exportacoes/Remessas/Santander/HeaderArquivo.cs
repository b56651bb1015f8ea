/*
 * Describes one file header record of a Santander remittance export as a ConteudoLinha whose
 * properties carry position attributes from Mivorio.GeradorArquivoTexto. Each attribute gives the
 * field's order (Indice 1 to 24) and a start and end position. Every field starts where the
 * previous one ends, from 1 up to 240, so changing one width means shifting every later range.
 * Callers fill the settable properties, and only the layout version is fixed by the class.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander
{
    public class HeaderArquivo : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBancoCompensacao { get; set; }

        /// <summary>
        /// LoteServico and TipoRegistro have setters here, unlike in the trailer types and the
        /// batch header's record type, so the caller supplies both. Both declare '0' as the pad
        /// character.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '0')]
        public int TipoRegistro { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string UsoExclusivoFebraban { get; set; }

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19)]
        public int TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// The company registration number is stored as text here, as in the batch header. Leading
        /// zeros typed by the caller are therefore written as given.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33)]
        public string NumeroInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53)]
        public string CodigoConvenioBanco { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58)]
        public int AgendaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59)]
        public string DigitoVerificadorAgencia { get; set; }

        /// <summary>
        /// NumeroContaCorrente is an int, so its twelve-position range (59 to 71) holds at most ten
        /// significant digits. A leading zero typed by the caller cannot be kept, unlike in the
        /// text fields.
        /// </summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71)]
        public int NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72)]
        public string DigitoVerificadorConta { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string DigitoVerificadorAgConta { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103)]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133)]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143)]
        public string UsoExclusivoFebraban_1 { get; set; }

        [ValorNumerico(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144)]
        public int CodigoRemessaRetorno { get; set; }

        /// <summary>
        /// The date uses the "ddMMyyyy" pattern. For example, 31 December 2023 becomes "31122023".
        /// </summary>
        [ValorData(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152, FormatoData = "ddMMyyyy")]
        public DateTime DataGeracaoArquivo { get; set; }

        [ValorNumerico(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158)]
        public int HoraGeracaoArquivo { get; set; }

        [ValorNumerico(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164)]
        public int NumeroSequenciaArquivo { get; set; }

        /// <summary>
        /// Fixed at 30 with no setter, so every instance writes the same version. The 164 to 167
        /// range is three positions wide and declares '0' as the pad character.
        /// </summary>
        [ValorNumerico(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167, CaracterPad = '0')]
        public int NumeroVersaoLayoutArquivo { get; } = 30;

        [ValorNumerico(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172)]
        public int DensidadeGravacaoArquivo { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 192)]
        public string UsoReservadoBanco { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 192, PosicaoFinal = 212)]
        public string UsoReservadoEmpresa { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 212, PosicaoFinal = 240)]
        public string UsoExclusivoFebraban_2 { get; set; }

        /// <summary>
        /// Takes no arguments, so every field is filled in after construction. Unset int fields
        /// stay 0, unset strings stay null and an unset DataGeracaoArquivo stays DateTime.MinValue.
        /// </summary>
        public HeaderArquivo()
                : base("")
        {
        }
    }
}
