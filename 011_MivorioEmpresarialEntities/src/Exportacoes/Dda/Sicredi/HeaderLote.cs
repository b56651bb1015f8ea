using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class HeaderLote : ConteudoLinha
    {
        /// <summary>
        /// Posição 001-004
        /// Tamanho 4
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";

        /// <summary>
        /// Posição 005-008
        /// Tamanho 4
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>
        /// Posição 008-009
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "1";

        /// <summary>
        /// Posição 010-010
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; } = "C";

        /// <summary>
        /// Posição 011-012
        /// Tamanho 2
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico { get; set; }

        /// <summary>
        /// Posição 013-014
        /// Tamanho 2
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }

        /// <summary>
        /// Posição 015-017
        /// Tamanho 3
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 42;

        /// <summary>
        /// Posição 017-018
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filer { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 018-019
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// Posição 019-033
        /// Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>
        /// Posição 034-053
        /// Tamanho 20
        /// 
        /// Código fornecido pelo SICREDI para identificar o condomínio/convenente.
        /// 
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        /// <summary>
        /// Posição 054-058
        /// Tamanho 5
        /// 
        /// Número da agência onde  a empresa/convenente mantém sua conta corrente para fins de gerenciamento  do débito dos valores devidos no SICREDI.  
        /// 
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta { get; set; }

        /// <summary>
        /// Posição 059
        /// Tamanho 1
        /// 
        /// Número do dígito verificador (DV), da  agência.
        /// 
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia { get; set; }

        /// <summary>
        /// Posição 060 - 072
        /// Tamanho 13
        /// 
        /// Número da conta corrente onde a empresa opta por manter seus recursos financeiros para fins de gerenciamento do débito/crédito em conta.
        /// 
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        /// <summary>
        /// Posição 073 
        /// Tamanho 1
        /// 
        /// Número do dígito verificador (DV), da conta corrente. 
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta { get; set; }

        /// <summary>
        /// Posição 073 - 074
        /// Tamanho 1
        /// 
        /// Digito Único da Conta
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 074-103
        /// Tamanho 30
        /// 
        /// Razão Social da empresa, sem 
        /// abreviaturas. 
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// Posição 104-143
        /// Tamanho 40
        /// 
        /// Campo de uso privativo do cliente, 
        /// caso algum dado não tenha tamanho 
        /// para informar ou um outro espaço para 
        /// mensagens será usado para 
        /// imprimir no boleto. 
        /// - Site; 
        /// - Email 
        /// - ID DO ARQUIVO. 
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; set; }

        /// <summary>
        /// Posição 144-173
        /// Tamanho 30
        /// 
        /// Endereço de rua da empresa.
        /// 
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        /// <summary>
        /// Posição 174-178
        /// Tamanho 5
        /// 
        /// Número que identifica o imóvel onde a empresa está localizada. Preencher com zeros não significativos.
        /// 
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero { get; set; }

        /// <summary>
        /// Posição 179-193
        /// Tamanho 15
        /// 
        /// Se alguma informação sobre o 
        /// endereço do cliente não couber nos 
        /// campos acima, colocar aqui. 
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        /// <summary>
        /// Posição 194-213
        /// Tamanho 20
        /// 
        /// Cidade onde a empresa está localizada.
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        /// <summary>
        /// Posição 214-217
        /// Tamanho 5
        /// 
        /// O CEP que identifica a cidade acima.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP { get; set; }

        /// <summary>
        /// Posição 218-220
        /// Tamanho 3
        /// 
        /// A complementação do CEP acima.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        /// <summary>
        /// Posição 221-222 
        /// Tamanho 2 
        /// 
        /// A UF onde a empresa está localizada.
        /// </summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// Posição 223-224
        /// Tamanho 2
        /// 
        /// Indicativo de forma de pagamento do serviço. Preencher com 0(zero).
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IndicativoFormaPagamentoServico { get; set; }

        /// <summary>
        /// Posição 225-230
        /// Tamanho  6
        /// 
        /// USO EXCLUSIVO FEBRABAN / CNAB
        /// Informar espaços em branco.
        /// 
        /// </summary>
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 231-240
        /// Tamanho 10
        /// 
        /// Registro iniciando em branco Registro de RETORNO iniciando com zero.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);

        /// <summary>
        /// This only forwards an empty string and two false flags to the base. Every settable
        /// address, account and company field must be assigned by the caller before the line is
        /// generated.
        /// </summary>
        public HeaderLote() : base("", false, false)
        {
        }
    }
}
