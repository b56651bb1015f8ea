using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros
{
    /// <summary>
    /// One fixed-width line of type "CTA": an account of the chart of accounts used by the exported
    /// entries. It opens like the TRC and LC1 lines (type, order, three blanks); the account code takes
    /// the five columns the LC1 line gives its account codes.
    /// </summary>
    public class DadosCadastraisConta : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Tipo { get; } = "CTA";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 9, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public Int32 Ordem { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 12, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 3);

        [ValorNumerico(Indice = 4, PosicaoInicial = 12, PosicaoFinal = 17, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public Int32 Conta { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 17, PosicaoFinal = 47, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Classificador { get; set; } = string.Empty;

        [ValorTexto(Indice = 6, PosicaoInicial = 47, PosicaoFinal = 107, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string NomeConta { get; set; } = string.Empty;

        public DadosCadastraisConta()
            : base("", false, false)
        {
        }
    }
}
