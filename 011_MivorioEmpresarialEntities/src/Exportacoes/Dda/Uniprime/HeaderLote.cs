/*
 * Describes the batch header line (record type 1) of the Uniprime payment export as a
 * ConteudoLinha whose properties each carry a ValorTexto or ValorNumerico attribute giving the
 * field's order (Indice), its start and end columns, and its pad side and pad character. Some
 * values are fixed in the class: bank "084", record type "1", operation "C", and single spaces for
 * the reserved fields and the return-occurrence field. VersaoLayout starts at 46 but can be
 * overwritten. The company, account, address and service fields are supplied by the caller through
 * setters before the line is written. The company identification block (inscription type, CNPJ,
 * agreement, agency, account and their check digits) uses the same Indice order and column ranges
 * as HeaderArquivo.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// Header do lote de pagamento = Registro tipo 1   
    /// </summary>  
    public class HeaderLote : GeradorArquivoTexto.ConteudoLinha
    {
        #region Campos

        /// <summary>Código do banco = 084 </summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco => "084";

        /// <summary>Numéro do Lote = 0001</summary>
        [GeradorArquivoTexto.ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>Registro Header Lote = 1</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8)]
        public string TipoRegistro => "1";

        /// <summary>Tipo Operação = C</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 9)]
        public string TipoOperacao => "C";

        /// <summary>Tipo Serviço = 01</summary>
        [GeradorArquivoTexto.ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico { get; set; }

        /// <summary>Forma Lançamento = 30</summary>
        [GeradorArquivoTexto.ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }

        /// <summary>Versão Layout do arquivo = 46</summary>
        [GeradorArquivoTexto.ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 46;

        /// <summary>Uso exclusivo do FEBRABAN</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 17)]
        public string Filer => new string(' ', 1);

        /// <summary>Tipo de inscrição da empresa</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 18, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>Inscrição da Empresa (CNPJ)</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>Código do Convenio no banco</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        /// <summary>Agencia Mantenedora Conta</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta { get; set; }

        /// <summary>Dígito verificador agencia</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 13, PosicaoInicial = 58, PosicaoFinal = 58, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia { get; set; }

        /// <summary>Conta Corrente</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        /// <summary>Dígito verificador Conta</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 71, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta { get; set; }

        /// <summary>Digito verificador do Agencia e Conta = " ".</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 72, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);

        /// <summary>Nome da Empresa = "NOME DO COOPERADO".</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>Mensagem = ""</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; set; }

        /// <summary>Logradouro</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        /// <summary>Número</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero { get; set; }

        /// <summary>Complemento  = ""</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        /// <summary>Cidade</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        /// <summary>CEP</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP { get; set; }

        /// <summary>ComplementoCep  = "   "</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        /// <summary>Estado</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>Indicativo de forma de pagamento de Serviço = "  "</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 26, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = GeradorArquivoTexto.LadoPad.Esquerda, CaracterPad = '0')]
        public string IndicativoFormaPagamentoServico { get; set; }

        /// <summary>Uso FEBRABAN</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        /// <summary>Código de ocorrências para retorno</summary>
        [GeradorArquivoTexto.ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = GeradorArquivoTexto.LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);

        #endregion Campos

        /// <summary>
        /// The constructor sets none of the caller-supplied fields and only forwards fixed
        /// arguments to ConteudoLinha. After `new HeaderLote()`, LoteServico, TipoServico and
        /// FormaLancamento are 0 until assigned, so with left zero padding they come out as runs of
        /// zeros; every settable string field stays null until assigned. Each field has to be set
        /// on the instance before the line is generated.
        /// </summary>
        public HeaderLote() : base("", false, false) { }
    }
}
