/*
 * Describes the file trailer line. It has a constant prefix in positions 1 to 9, then three
 * six-digit counts set by the caller, then blank space to position 241. The counts use
 * ValorNumerico with left '0' padding, so a count of 12 is laid out as 000012 in its six-position
 * span.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Arquivo
{
	public class TrailerArquivo : ConteudoLinha
	{
		#region Propriedades

		[ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
		public string NumeroBanco { get; } = "422";

		/// <summary>
		/// LoteServico and TipoRegistro both hold 9 and declare '9' as the left pad character. For
		/// LoteServico, that fills its four positions with nines.
		/// </summary>
		[ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.ESQUERDO, CaracterPad = '9')]
		public int LoteServico { get; } = 9;

		[ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.ESQUERDO, CaracterPad = '9')]
		public int TipoRegistro { get; } = 9;

		[ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Filler { get; } = new string(' ', 1);

		[ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int QuantidadeLotes { get; set; }

		[ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int QuantidadeRegistroArquivo { get; set; }

		[ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int QuantidadeContas { get; set; }

		/// <summary>
		/// A one-space default stands for the whole span from 36 to 241, with right-side space
		/// padding declared.
		/// </summary>
		[ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Filler2 { get; } = new string(' ', 1);

		#endregion

		#region Construtores

		public TrailerArquivo()
			: base("")
		{

		}

		#endregion
	}
}
