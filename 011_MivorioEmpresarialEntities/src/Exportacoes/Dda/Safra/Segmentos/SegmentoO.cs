/*
 * Describes detail segment "O", which carries one bill payment. It starts with a fixed prefix of
 * bank number, batch 1 and record type 3, followed by a caller-set sequence number and movement
 * codes. Then come the barcode, payee name, dates, amount and the two reference numbers. The spans
 * run contiguously from 1 to 241. Unlike the header and trailer lines, the bank number here is an
 * int under ValorNumerico, left-padded with zeros to three positions.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
	public class SegmentoO : ConteudoLinha
	{
		#region Propriedades

		[ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int NumeroBanco { get; } = 422;

		/// <summary>
		/// NumeroLote is fixed at 1 and left-padded to 0001 across four positions; it cannot be
		/// changed per instance.
		/// </summary>
		[ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int NumeroLote { get; } = 1;

		[ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int RegistroLote { get; } = 3;

		/// <summary>
		/// Five zero-padded positions, 9 to 14, so sequence number 23 appears as 00023.
		/// </summary>
		[ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int NumeroSequencial { get; set; }

		[ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string Segmento { get; } = "O";

		[ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int TipoMovimento { get; set; }

		[ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int CodigoInstrucaoMovimento { get; set; }

		/// <summary>
		/// The barcode gets forty-four positions, 18 to 62, with left space padding declared for
		/// shorter strings.
		/// </summary>
		[ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string CodigoBarras { get; set; }

		[ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string NomeConcessionaria { get; set; }

		/// <summary>
		/// Both dates are strings in eight-position spans left-padded with zeros, and the caller
		/// chooses their format.
		/// </summary>
		[ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string DataVencimento { get; set; }

		[ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 108, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string DataPagamento { get; set; }

		/// <summary>
		/// Fifteen positions, 108 to 123, zero-padded on the left, so the layout of the amount's
		/// digits comes from the caller's string.
		/// </summary>
		[ValorTexto(Indice = 11, PosicaoInicial = 108, PosicaoFinal = 123, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string ValorPagamento { get; set; }

		[ValorTexto(Indice = 12, PosicaoInicial = 123, PosicaoFinal = 143, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string SeuNumero { get; set; }

		[ValorTexto(Indice = 13, PosicaoInicial = 143, PosicaoFinal = 163, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string NossoNumero { get; set; }

		/// <summary>
		/// These single-space defaults stand for spans of 68 and 10 positions, with right-side
		/// space padding declared.
		/// </summary>
		[ValorTexto(Indice = 14, PosicaoInicial = 163, PosicaoFinal = 231, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string UsoExclusivoFebraan { get; } = new string(' ', 1);

		[ValorTexto(Indice = 15, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Ocorrencias { get; } = new string(' ', 1);

		#endregion

		#region Construtores

		public SegmentoO() : base("")
		{

		}

		#endregion
	}
}
