/*
 * Lays out an account block in fixed positions 24 through 44 of a text line. Each property's
 * ValorTexto attribute gives its order, its start and end positions, and its padding. Only
 * Agencia, Conta and Dac are set by the caller. The zero and blank fillers around them are
 * read-only defaults that stay the same on every line.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
	public class ContaItauUnibanco : ConteudoLinha
	{
		#region Propriedades

		[ValorTexto(Indice = 1, PosicaoInicial = 24, PosicaoFinal = 25, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Zeros { get; } = "0";

		[ValorTexto(Indice = 2, PosicaoInicial = 25, PosicaoFinal = 29, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Agencia { get; set; }

		[ValorTexto(Indice = 3, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Filler { get; } = new string(' ', 1);

		/// <summary>
		/// The span from 30 to 36 is six characters wide, but the default holds a single zero. Left
		/// padding with '0' is declared for the rest of the span.
		/// </summary>
		[ValorTexto(Indice = 4, PosicaoInicial = 30, PosicaoFinal = 36, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Zeros2 { get; } = "0";

		[ValorTexto(Indice = 5, PosicaoInicial = 36, PosicaoFinal = 42, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Conta { get; set; }

		[ValorTexto(Indice = 6, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Filler2 { get; } = new string(' ', 1);

		[ValorTexto(Indice = 7, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Dac { get; set; }

		#endregion

		#region Construtores

		public ContaItauUnibanco()
			: base("")
		{

		}

		#endregion
	}
}
