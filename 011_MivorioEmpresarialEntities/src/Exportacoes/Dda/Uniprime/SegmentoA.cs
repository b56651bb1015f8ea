using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// Detail segment A, the first of the two lines written for each payment, followed by its
    /// SegmentoB. NumeroLote is fixed at 1, so every payment falls in lot 1. HeaderLote.LoteServico
    /// has to be set to match, or the detail lines and the lot header will disagree. NumeroRegistro
    /// is the only changing counter. It has to go up across the A and B lines of the lot, so for
    /// the first payment A takes 1 and B takes 2. That value must match
    /// SegmentoB.NumeroSequencialRegistroLote for the pair. Money fields such as ValorPagamento are
    /// text with zero padding on the left. They must already hold only digits with no decimal
    /// separator, so 12.34 is written as "1234" and padded to 000000000001234. DataPagamento
    /// expects yyyyMMdd. DataReal and ValorReal are get-only ints that are never assigned, so they
    /// always stay 0 and pad to all zeros.
    /// </summary>
    public class SegmentoA : ConteudoLinha
    {
        #region Campos

        /// <summary>Código do banco = 084 </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco => "084";

        /// <summary>Número Lote</summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote => 1;

        /// <summary>Definição do tipo de registro</summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro => 3;

        /// <summary>Número do registro dentro do lote</summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        /// <summary>Código do segmento do registro detalhe</summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento => "A";

        /// <summary>Código do tipo de movimento</summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoMovimento => "0";

        /// <summary>Código da instrução para movimento </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoInstrucaoMovimento => "00";

        /// <summary>Filer = " "</summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler1 { get; set; } = new string(' ', 1);

        /// <summary>Código do BD do Fornecedor Beneficiario FEB|</summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoFavorecido { get; set; }

        /// <summary>Código Agência do Fornecedor Beneficiario FEB|</summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgencia { get; set; }

        /// <summary>Dígito da agencia do beneficiario</summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoDigitoAgencia { get; set; }

        /// <summary>Número da Conta Corrente do Fornecedor Beneficiario FEB|</summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        /// <summary>Digito da Conta Corrente do Fornecedor Beneficiario FEB|</summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaCorrente { get; set; }

        /// <summary>Número Dígito da Conta (Agencia + Conta) do Fornecedor Beneficiario FEB| = " "</summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 43)]
        public string NumeroDigitoContaAgenciaConta { get; } = " ";

        /// <summary>Nome do Fornecedor Beneficiario FEB|</summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }

        /// <summary>Seu número = "nnnnnnnnnnnnnnnnn"</summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SeuNumero { get; set; }

        /// <summary>Data do Pagamento ou Agendamento = "yyyyMMdd"</summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>Tipo da moeda = "BRL"</summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105)]
        public string TipoMoeda { get; } = "BRL";

        /// <summary>Quantidade da moeda = "0"</summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; } = "0";

        /// <summary>Valor do Pagamento = "nnnnnnnnnnnnnnn"</summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        /// <summary>Nosso número = " "</summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        /// <summary>Data real da efetivação do pagamento = "00000000"</summary>
        [ValorNumerico(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int DataReal { get; }

        /// <summary>Valor real da efetivação do pagamento ="000000000000000"</summary>
        [ValorNumerico(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorReal { get; }

        /// <summary>Informacões de Complemento</summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes1 { get; set; }

        /// <summary>Complemento tipo de serviço = "  "</summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ComplementoTpoServico { get; set; }

        /// <summary>Codigo de finalidade do TED = " "</summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeTed { get; set; }

        /// <summary>Complemento de Finalidade de Pagamento = "  "</summary>
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ComplementoFinalidadePagamento { get; set; }

        /// <summary>Uso exclusivo uniprime = "     "</summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoUniprime { get; } = new string(' ', 1);

        /// <summary>Aviso ao favorecido = "0"</summary>
        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; } = "0";

        /// <summary>Ocorrencias pagamento = " "</summary>
        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);

        #endregion Campos

        /// <summary>
        /// The fields with fixed values (bank, lot, record type 3, segment A) need no setup here.
        /// Callers fill only the settable fields.
        /// </summary>
        public SegmentoA() : base("", false, false)
        {
        }
    }
}
