/*
 * Models one fixed-width Segment Z line of the Sicoob DDA export, laid out the same way as Segment
 * W. Its first five fields match Segment W. After them come the authentication and bank control
 * text fields. A reserved field and Ocorrencias follow and end at position 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
	/// <summary>
	///     SICOOB - DDA - Segmento Z
	/// </summary>
	public class SegmentoZ : ConteudoLinha
	{
		[ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
		public	int    NumeroBanco { get; }= 756;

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
		public	string Segmento { get; } = "Z";

		/// <summary>
		/// Authentication spans 64 positions (15 to 79) and bank control spans 25 (79 to 104).
		/// </summary>
		[ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 79, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string Autenticacao
		{
			get;
			set;
		}

		[ValorTexto(Indice = 7, PosicaoInicial = 79, PosicaoFinal = 104, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string ControleBancario
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike in Segment W, this reserved field and Ocorrencias are get-only, so callers cannot
		/// replace their single-space defaults; the reserved field spans positions 104 to 231.
		/// </summary>
		[ValorTexto(Indice = 8, PosicaoInicial = 104, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string UsoFebraben { get; } = "".PadLeft(1);

		[ValorTexto(Indice = 9, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
		public string Ocorrencias { get; } = "".PadLeft(1);

		public SegmentoZ()
			: base("", false, false)
		{
		}

	}
}
