using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    /// <summary>
    /// File header for the Sicredi layout, the first line of the file. NumeroBanco is fixed at
    /// "748" and CodigoRemessa at "1" for a remittance. VersaoLayout is "082" here, while
    /// HeaderLote uses 42. The two versions are separate values, so changing one does not change
    /// the other. NumeroRegistro is an int on a ValorTexto attribute and defaults to 0. The
    /// CNPJ/CPF number, agency, account and check digits are strings left-padded with '0', so
    /// leading zeros are kept, and callers pass digits only. NomeEmpresa and NomeBanco are padded
    /// on the right with spaces, and the doc comment asks for "SICREDI" in NomeBanco. DataGeracao
    /// and HoraGeracao are padded right with spaces, so a value shorter than 8 or 6 characters
    /// leaves trailing blanks rather than zeros. Sequencial pads with '0' on the left: a value of
    /// "7" in its six-character range becomes "000007". Densidade also pads with zeros and must be
    /// assigned by the caller. The fillers are single spaces widened by right padding.
    /// </summary>
    public class HeaderArquivo : ConteudoLinha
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
        public int NumeroLote { get; }

        /// <summary>
        /// Posição 008-009
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; } = 0;

        /// <summary>
        /// Posição 009-018
        /// Tamanho 9
        /// Preencher com brancos.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// Descrição Validação: "01" = CNPJ; "02" = CPF.
        /// Posição 018-019
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>
        ///Número da inscrição (CNPJ ou                                                                                                                                                                                                     CPF), com zeros não significativos, da empresa solicitante/titular da conta corrente, cadastrada junto ao banco.  Posição 019-033
        ///Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>
        /// Código fornecido pelo SICREDI para identificar o condomínio/convenente. Fornecido à cedente no momento da assinatura do Contrato de Prestação de Serviços. Posição 034-053 Tamanho 20
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        /// <summary>
        /// Número da agência onde a empresa/convenente mantém sua conta corrente para fins de gerenciamento do débito dos valores devidos no SICREDI.  
        /// Posição 054-058 
        /// Tamanho 5
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta { get; set; }

        /// <summary>
        /// Digito Único da Agência
        /// Posição 059 
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia { get; set; }

        /// <summary>
        /// Número da conta corrente onde a empresa opta por manter seus recursos financeiros para fins de gerenciamento do débito/crédito em conta.  
        /// Posição 060 - 072  Tamanho 13
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        /// <summary>
        /// Digito Único da Conta
        /// Posição 073 Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorConta { get; set; }

        /// <summary>
        /// Espaços em branco
        /// Posição 074
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);

        /// <summary>
        /// Razão Social da empresa, sem abreviaturas. Posição 074-103 Tamanho 30
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// Informar "SICREDI". Posição 104-133 Tamanho 30
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        /// <summary>
        /// Espaços em branco
        /// Posição 134
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer { get; } = new string(' ', 1);

        /// <summary>
        /// Código da Remessa/Retorno atribuído pela empresa para identificar a geração/remessa do arquivo. 
        /// Utilizar 1=Remessa. Posição 143-143
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoRemessa { get; } = "1";
        /// <summary>
        /// Data de geração do arquivo. Posição 144-151
        /// Tamanho 8
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DataGeracao { get; set; }

        /// <summary>
        /// Hora de geração do arquivo. Posição 152                                                                                                                       	
        /// Tamanho 6
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string HoraGeracao { get; set; }

        /// <summary>
        /// Número sequencial utilizado para identificação do arquivo. 
        /// Posição 158-163 
        /// Tamanho 6
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        /// <summary>
        /// Deixar "082"
        /// Posição 164 - 167
        /// Tamanho 3
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string VersaoLayout { get; } = "082";
        /// <summary>
        /// Preencher com zeros.
        /// Posição 167-172
        /// Tamanho 5
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Densidade { get; set; }

        /// <summary>
        /// Preencher com brancos.
        /// Posição 172-192
        /// Tamanho 20
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 192, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer2 { get; } = new string(' ', 1);
        /// <summary>
        /// Preencher com brancos.
        /// Posição 192-212
        /// Tamanho 20
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 192, PosicaoFinal = 212, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer3 { get; } = new string(' ', 1);
        /// <summary>
        /// Preencher com brancos.
        /// Posição 212-241
        /// Tamanho 29
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 212, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer4 { get; } = new string(' ', 1);

        /// <summary>
        /// The constructor passes an empty string and two false flags to ConteudoLinha and sets
        /// nothing else. Settable fields stay null or default until assigned.
        /// </summary>
        public HeaderArquivo() : base("", false, false)
        {
        }
    }
}
