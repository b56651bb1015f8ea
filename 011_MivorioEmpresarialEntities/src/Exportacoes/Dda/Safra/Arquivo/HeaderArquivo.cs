/*
 * Describes the file-level header line of a fixed-width export. Each property's ValorTexto
 * attribute places its value between a start position and an end position, from 1 up to 241. The
 * spans chain together: each field's PosicaoFinal is the next field's PosicaoInicial, and its
 * width is the difference. For example, NumeroBanco runs from 1 to 4, which is three characters
 * and matches its three-character constant. Read-only properties hold constants or blank fillers
 * whose lengths match their spans. The caller sets the rest: numeric-looking strings are declared
 * with left '0' padding and names with right space padding.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Arquivo
{
	public class HeaderArquivo : ConteudoLinha
	{
		#region Propriedades

		[ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
		public string NumeroBanco { get; } = "422";

		[ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
		public string LoteServico { get; } = "0000";

		/// <summary>
		/// NumeroRegistro is an int in a one-character span with no padding declared, and it stays
		/// 0 unless the caller sets it.
		/// </summary>
		[ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
		public int NumeroRegistro { get; set; }

		[ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
		public string Filler { get; } = new string(' ', 9);

		[ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19)]
		public string TipoInscricaoEmpresa { get; set; }

		/// <summary>
		/// This field covers fourteen positions, 19 to 33, and is left-padded with zeros, so a
		/// shorter number is right-aligned.
		/// </summary>
		[ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroInscricaoEmpresa { get; set; }

		[ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string CodigoConvenioBanco { get; set; }

		[ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string CodigoAgenciaMantenedoraConta { get; set; }

		[ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroDigitoVerificadorAgencia { get; set; }

		[ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroContaCorrente { get; set; }

		[ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72)]
		public string NumeroDigitoVerificadorConta { get; set; }

		[ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73)]
		public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);

		[ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string NomeEmpresa { get; set; }

		[ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string NomeBanco { get; set; }

		[ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143)]
		public string Filler2 { get; } = new string(' ', 10);

		[ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144)]
		public string CodigoRemessa { get; } = "1";

		/// <summary>
		/// DataGeracao and HoraGeracao span 8 and 6 characters and declare no padding, so the
		/// caller's formatting alone decides what fills them.
		/// </summary>
		[ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152)]
		public string DataGeracao { get; set; }

		[ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158)]
		public string HoraGeracao { get; set; }

		[ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Sequencial { get; set; }

		[ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167)]
		public string VersaoLayout { get; } = "103";

		/// <summary>
		/// Densidade can be set, but it starts as five zeros, which fill its five-character span if
		/// left unchanged.
		/// </summary>
		[ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172)]
		public string Densidade { get; set; } = new string('0', 5);

		/// <summary>
		/// The two reserved areas are 20 spaces each, and Filler3 then covers the remaining 29
		/// positions up to 241.
		/// </summary>
		[ValorTexto(Indice = 23, PosicaoInicial = 172, PosicaoFinal = 192)]
		public string UsoReservadoBanco { get; } = new string(' ', 20);

		[ValorTexto(Indice = 24, PosicaoInicial = 192, PosicaoFinal = 212)]
		public string UsoReservadoEmpresa { get; } = new string(' ', 20);

		[ValorTexto(Indice = 25, PosicaoInicial = 212, PosicaoFinal = 241)]
		public string Filler3 { get; } = new string(' ', 29);

		#endregion

		#region Construtores

		public HeaderArquivo()
			: base("")
		{

		}

		#endregion
	}
}
