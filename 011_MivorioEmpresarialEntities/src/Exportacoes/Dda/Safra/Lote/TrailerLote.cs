/*
 * Describes the batch trailer line: the constant prefix, a caller-set batch number and record type
 * 5, then totals supplied by the caller. The counts are ints laid out with left zero padding.
 * SomatoriaValores is instead a string in an eighteen-position zero-padded span, so its textual
 * form comes entirely from the caller.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Lote
{
	public class TrailerLote : ConteudoLinha
	{
		#region Propriedades

		[ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
		public string NumeroBanco { get; } = "422";

		[ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int LoteServico { get; set; }

		[ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int TipoRegistro { get; } = 5;

		[ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Filler { get; } = new string(' ', 1);

		[ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int QuantidadeRegitrosLote { get; set; }

		[ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string SomatoriaValores { get; set; }

		/// <summary>
		/// A non-negative int has at most ten digits, so at least the first eight of these eighteen
		/// positions are padding zeros.
		/// </summary>
		[ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int SomatoriaQuantidadeMoedas { get; set; }

		[ValorNumerico(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 66, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int NumeroAvisoDebito { get; set; }

		/// <summary>
		/// Filler2 covers positions 66 to 231, which is 165 characters, starting from a one-space
		/// default with space padding declared.
		/// </summary>
		[ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 231, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Filler2 { get; } = new string(' ', 1);

		[ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);
		#endregion

		#region Construtores

		public TrailerLote()
			: base("")
		{

		}

		#endregion
	}
}
