/*
 * Describes the batch header line of the Ailos DDA export in the same attribute-driven fixed-width
 * layout as HeaderBancoAilos, with a ValorTexto attribute on every property giving its order
 * index, columns, pad side and pad character. The constant parts are read-only initializers: bank
 * number, lot 0001, record type 1, operation "C", convenio, message and the trailing blanks. The
 * caller sets the service type, entry form, company registration, account with its check digits,
 * company name and postal address. Unlike HeaderBancoAilos, this line carries the company's
 * street, number, complement, city, postal code and state.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    using Mivorio.GeradorArquivoTexto;

    public class HeaderLoteBancoAilos : ConteudoLinha
    {
        #region Propriedades

        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "0001";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "1";

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 10, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoOperacao { get; } = "C";

        /// <summary>
        /// Service type and entry form have no initializer, so each stays null unless the caller
        /// assigns a code. The space fill only right-aligns a shorter code.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 11, PosicaoFinal = 13, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoServico { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 14, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FormaLancamento { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 17, PosicaoFinal = 20, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string VersaoLeyout { get; } = "045"; 

        [ValorTexto(Indice = 8, PosicaoInicial = 21, PosicaoFinal = 21, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; } = " ";

        /// <summary>
        /// The caller supplies the company's registration type and its tax id, the Cpnj property.
        /// The tax id is zero-filled on the left.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 22, PosicaoFinal = 22, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 23, PosicaoFinal = 37, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Cpnj { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenio { get; } = "1";

        /// <summary>
        /// Agency and account number are zero-filled on the left, while their one-column check
        /// digits are space-filled on the right instead.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 59, PosicaoFinal = 64, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaMantedoraConta { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 65, PosicaoFinal = 65, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DigitoVerificadorAgencia { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 66, PosicaoFinal = 78, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 79, PosicaoFinal = 79, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DigitoVerificadorConta { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 80, PosicaoFinal = 80, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = " ";

        [ValorTexto(Indice = 17, PosicaoInicial = 81, PosicaoFinal = 111, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// Fixed to blanks, so the message area is always sent empty.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 112, PosicaoFinal = 152, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; } = new string(' ', 40);

        [ValorTexto(Indice = 19, PosicaoInicial = 153, PosicaoFinal = 183, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeRuaAvenidade { get; set; }

        /// <summary>
        /// The street number is zero-filled on the left, unlike the street, complement and city,
        /// which are left-aligned text padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 184, PosicaoFinal = 189, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroLocal { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 190, PosicaoFinal = 205, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CasaAptoSala { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 206, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeCidade { get; set; }

        /// <summary>
        /// Cep is right-aligned with space fill, not zeros, so a short value gets leading blanks.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 227, PosicaoFinal = 232, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 233, PosicaoFinal = 236, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCEP { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 237, PosicaoFinal = 239, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SiglaEstado { get; set; }

        /// <summary>
        /// The payment form indicator, filler and return occurrence codes are fixed blanks with
        /// getters only, so this header never carries return codes.
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 240, PosicaoFinal = 242, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IndicativoFormaPagamento { get; } = new string(' ', 2);

        [ValorTexto(Indice = 27, PosicaoInicial = 243, PosicaoFinal = 249, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 6);

        [ValorTexto(Indice = 28, PosicaoInicial = 250, PosicaoFinal = 260, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; } = new string(' ', 10);

        #endregion Propriedades

        public HeaderLoteBancoAilos() : base("", false, false)
        {
        }
    }
}
