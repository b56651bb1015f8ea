/*
 * Describes the batch header record as a ConteudoLinha with 23 fields in Indice order. Like the
 * other record types, its ranges chain without gaps from 1 to 240. Record type, service type and
 * layout version are fixed by initializers, and two reserved text fields have no setter at all.
 * The caller sets the remaining fields, including both dates.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander
{
    public class HeaderLote : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBancoCompensacao { get; set; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>
        /// Fixed values: TipoRegistro and TipoServico are 1 on every instance and
        /// NumeroVersaoLayoutArquivo is 30. Unlike the file header, the version field here declares
        /// no pad character.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '0')]
        public int TipoRegistro { get; } = 1;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; set; }

        [ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12)]
        public int TipoServico { get; } = 1;

        /// <summary>
        /// UsoExclusivoFebraban and UsoExclusivoFebraban_1 have neither a setter nor an
        /// initializer, so they are null on every instance.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14)]
        public string UsoExclusivoFebraban { get; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17)]
        public int NumeroVersaoLayoutArquivo { get; } = 30;

        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string UsoExclusivoFebraban_1 { get; }

        [ValorNumerico(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19)]
        public int TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// Declared with '0' padding over 19 to 34, which is fifteen positions. The file header's
        /// registration number spans 19 to 33 with no pad character.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 34, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 34, PosicaoFinal = 54)]
        public string CodigoConvenioBanco { get; set; }

        [ValorNumerico(Indice = 12, PosicaoInicial = 54, PosicaoFinal = 59)]
        public int AgendaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 59, PosicaoFinal = 60)]
        public string DigitoVerificadorConta { get; set; }

        [ValorNumerico(Indice = 14, PosicaoInicial = 60, PosicaoFinal = 72)]
        public int NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string DigitoVerificadorConta_1 { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 73, PosicaoFinal = 74)]
        public string DigitoVerificadorAgConta { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 74, PosicaoFinal = 104)]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 104, PosicaoFinal = 144)]
        public string Mensagem_1 { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 144, PosicaoFinal = 184)]
        public string Mensagem_2 { get; set; }

        [ValorNumerico(Indice = 20, PosicaoInicial = 184, PosicaoFinal = 192)]
        public int CodigoRemessaRetorno { get; set; }

        /// <summary>
        /// Dates are written with the "ddMMyyyy" pattern. For example, 5 March 2024 becomes "05032024".
        /// </summary>
        [ValorData(Indice = 21, PosicaoInicial = 192, PosicaoFinal = 200, FormatoData = "ddMMyyyy")]
        public DateTime DataGravacaoRemessaRetorno { get; set; }

        /// <summary>
        /// DataCredito uses the same pattern. If left unset it keeps DateTime.MinValue, which that
        /// pattern renders as 01010001.
        /// </summary>
        [ValorData(Indice = 22, PosicaoInicial = 200, PosicaoFinal = 208, FormatoData = "ddMMyyyy")]
        public DateTime DataCredito { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 208, PosicaoFinal = 240)]
        public string UsoExclusivoFebraban_2 { get; set; }

        /// <summary>
        /// Takes no arguments, so settable fields keep their defaults (0, null, DateTime.MinValue)
        /// until the caller assigns them.
        /// </summary>
        public HeaderLote()
                : base("")
        {

        }
    }
}
