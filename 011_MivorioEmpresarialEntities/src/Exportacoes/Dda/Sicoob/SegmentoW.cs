/*
 * Models one fixed-width Segment W line of the Sicoob DDA export as a ConteudoLinha whose
 * properties carry ValorNumerico or ValorTexto attributes giving each field's order, start and end
 * position, pad side and pad character. Numeric fields are declared zero-padded on the left and
 * text fields space-padded on the right. The bank number, batch record type, segment letter and
 * record number are get-only with initializers, so they are fixed per instance; callers set the
 * batch, sequence and informational fields.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
	/// <summary>
	///     SICOOB - DDA - Segmento W
	/// </summary>
	public class SegmentoW : ConteudoLinha
	{
		/// <summary>
		/// Each field's PosicaoFinal equals the next field's PosicaoInicial, so the ranges run back
		/// to back from 1 to 241, and Indice follows the same order.
		/// </summary>
		[ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public  int    NumeroBanco { get; } = 756;

		[ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public int NumeroLote
		{
			get;
			set;
		}

		[ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public int RegistroLote { get; } = 3;

		[ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public int Sequencial { get; set; } = 1;

		[ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string Segmento { get; } = "W";

		[ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public int NumeroSequencialRegistro { get; } = 1;

		[ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 17, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string UsoInformacoes { get; set; }

		/// <summary>
		/// Each of the two complementary information fields spans 80 positions: 17 to 97, then 97
		/// to 177.
		/// </summary>
		[ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 97, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string InformacaoComplementar1
		{
			get;
			set;
		}

		[ValorTexto(Indice = 9, PosicaoInicial = 97, PosicaoFinal = 177, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string InformacaoComplementar2
		{
			get;
			set;
		}

		[ValorTexto(Indice = 10, PosicaoInicial = 177, PosicaoFinal = 179, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string IdentificadorTributo
		{
			get;
			set;
		}

		[ValorTexto(Indice = 11, PosicaoInicial = 179, PosicaoFinal = 229, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string IdentificacaoComplementarTributo { get; set; }

		/// <summary>
		/// "".PadLeft(1) yields a single space, so both defaults hold one blank even though the
		/// fields span 2 and 10 positions.
		/// </summary>
		[ValorTexto(Indice = 12, PosicaoInicial = 229, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string UsoFebraban { get; set; } = "".PadLeft(1);

		[ValorTexto(Indice = 13, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string Ocorrencias { get; set; } = "".PadLeft(1);

		public SegmentoW()
			: base("", false, false)
		{
		}

	}
}
