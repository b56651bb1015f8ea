using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// One line of the file header, the first line of the file. The attributes set each field's
    /// place in the line, so the property order here does not set the output order. Indice orders
    /// the fields, and PosicaoInicial/PosicaoFinal give their columns. Many fields have a
    /// PosicaoInicial equal to the previous field's PosicaoFinal, for example NumeroBanco 1–4 and
    /// NumeroLote 4–8. Any field moved or resized has to be checked against how the generator
    /// counts these bounds, or every later column shifts. Constant values such as bank 084 and
    /// layout 103 are fixed in the layout. Settable fields left null depend on the generator's own
    /// handling of null before padding.
    /// </summary>
    public class HeaderArquivo : ConteudoLinha
    {
        #region Campos

        /// <summary>Código do banco = 084 </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco => "084";

        /// <summary>Lote de Serviço = 0000</summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; }

        /// <summary>Registro Header Arquivo = 0</summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        /// <summary>Uso exclusivo do Febraban </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler1 => new string(' ', 1);

        /// <summary>Tipo do Contribuinte</summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoEmpresa { get; set; } 

        /// <summary>CNPJ do Cooperado </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>Código do convênio no banco </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        /// <summary>Código das Agencia Mantenedora da Conta </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta { get; set; }

        /// <summary>Número DV Agencia Mantenedora da Conta</summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia { get; set; }

        /// <summary>Número Conta Corrente </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        /// <summary>Número DV Conta </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorConta { get; set; }

        /// <summary>Número DV Conta Agencia </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 72)]
        public string NumeroDigitoVerificadorContaAgencia { get; } = " ";

        /// <summary>Nome do cooperado </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>Nome do Banco </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        /// <summary>Uso exclusivo Febraban</summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 => new string(' ', 1);

        /// <summary>Tipo de Remessa</summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 143)]
        public string CodigoRemessa => "1";

        /// <summary>Data Geração do arquivo </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DataGeracao { get; set; }

        /// <summary>Hora Geração do arquivo</summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string HoraGeracao { get; set; }

        /// <summary>Numéro sequencial do arquivo</summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        /// <summary>Versão do layout = 103 </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167)]
        public string VersaoLayout => "103";

        /// <summary>Densidade de gravação do arquivo</summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Densidade { get; set; }

        /// <summary>Uso reservado do Banco</summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 192, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler3 => new string(' ', 1);

        /// <summary>Uso reservado da empresa</summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 192, PosicaoFinal = 212, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler4 => new string(' ', 1);

        /// <summary>Uso exclusivo da Febraban</summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 212, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler5 => new string(' ', 1);

        #endregion Campos

        /// <summary>
        /// The three base arguments are the same in all four line types. Keeping them equal keeps
        /// the lines of one file built the same way.
        /// </summary>
        public HeaderArquivo() : base("", false, false) { }
    }
}
