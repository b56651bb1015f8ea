/*
 * Maps the EM record to a fixed-width line of 31 columns. Each property's attribute gives its
 * field order and its column span, with the end column exclusive, for the text generator of the
 * imported library.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.IdentificacaoEmpresa
{
    /// <summary>
    /// EM line, the first of the Siproquim file: the company's CNPJ, the month (three letters)
    /// and year reported, and one flag (1/0) per activity, in the order ParametrosExportacao
    /// holds them.
    /// </summary>
    public class IdentificacaoEmpresaEM : ConteudoLinha
    {
        public IdentificacaoEmpresaEM() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "EM";

        /// <summary>
        /// The CNPJ fills 14 columns and is left-padded with zeros, so "123" is written as
        /// "00000000000123".
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Cnpj { get; set; }

        /// <summary>
        /// Three columns hold the month as three letters, and the year follows in columns 20 to 23.
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 17, PosicaoFinal = 20, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mes { get; set; }

        [ValorNumerico(Indice = 4, PosicaoInicial = 20, PosicaoFinal = 24, CaracterPad = '0')]
        public int Ano { get; set; }

        /// <summary>
        /// The eight one-column flags run from column 24 to 31 in this order. Each span must stay
        /// contiguous with the next, so moving one flag shifts every flag after it.
        /// </summary>
        [ValorBoleano(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 25)]
        public bool ComercializacaoNacional { get; set; }

        [ValorBoleano(Indice = 6, PosicaoInicial = 25, PosicaoFinal = 26)]
        public bool ComercializacaoInternacional { get; set; }

        [ValorBoleano(Indice = 7, PosicaoInicial = 26, PosicaoFinal = 27)]
        public bool Producao { get; set; }

        [ValorBoleano(Indice = 8, PosicaoInicial = 27, PosicaoFinal = 28)]
        public bool Transformacao { get; set; }

        [ValorBoleano(Indice = 9, PosicaoInicial = 28, PosicaoFinal = 29)]
        public bool Consumo { get; set; }

        [ValorBoleano(Indice = 10, PosicaoInicial = 29, PosicaoFinal = 30)]
        public bool Fabricacao { get; set; }

        [ValorBoleano(Indice = 11, PosicaoInicial = 30, PosicaoFinal = 31)]
        public bool Transporte { get; set; }

        [ValorBoleano(Indice = 12, PosicaoInicial = 31, PosicaoFinal = 32)]
        public bool Armazenamento { get; set; }
    }
}
