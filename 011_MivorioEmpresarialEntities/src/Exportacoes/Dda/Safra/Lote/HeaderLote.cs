/*
 * Describes a batch header line in the same fixed-width scheme. It carries the company and account
 * block in positions 18 to 103, with the same spans and padding as the file header. Ints go
 * through ValorNumerico with left zero padding, and strings go through ValorTexto. The caller sets
 * LoteServico, TipoServico and FormaLancamento for each batch, while the record type, operation
 * letter and trailing fields are constants. Address fields occupy positions 143 to 225: text is
 * right-padded with spaces and numbers are left-padded with zeros.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Lote
{
	public class HeaderLote : ConteudoLinha
	{
		#region Propriedades

		[ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
		public string NumeroBanco { get; } = "422";

		/// <summary>
		/// Four positions with left zero padding, so batch 1 is laid out as 0001.
		/// </summary>
		[ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int LoteServico { get; set; }

		[ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
		public string TipoRegistro { get; } = "1";

		[ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
		public string TipoOperacao { get; } = "C";

		[ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int TipoServico { get; set; }

		[ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int FormaLancamento { get; set; }

		/// <summary>
		/// VersaoLayout defaults to 45 and is left-padded to three positions, giving 045. Unlike
		/// the file header's read-only version string, it can be overwritten.
		/// </summary>
		[ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int VersaoLayout { get; set; } = 45;

		[ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
		public string Filer { get; } = new string(' ', 1);

		[ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string TipoInscricaoEmpresa { get; set; }

		/// <summary>
		/// This uses the same span and padding as the file header, so both lines lay out the
		/// inscription number identically.
		/// </summary>
		[ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroInscricaoEmpresa { get; set; }

		[ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string CodigoConvenioBanco { get; set; }

		[ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroAgenciaMantenedoraConta { get; set; }

		[ValorTexto(Indice = 13, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string DigitoVerificadorAgencia { get; set; }

		[ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroContaCorrente { get; set; }

		[ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string DigitoVerificadorConta { get; set; }

		[ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);

		[ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string NomeEmpresa { get; set; }

		/// <summary>
		/// Mensagem takes forty positions, 103 to 143. In the file header, the same range holds a
		/// thirty-position bank name followed by a ten-space filler.
		/// </summary>
		[ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Mensagem { get; set; }

		[ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Logradouro { get; set; }

		[ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string Numero { get; set; }

		[ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Complemento { get; set; }

		[ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Cidade { get; set; }

		/// <summary>
		/// CEP and ComplementoCep split the postal code in two: five positions left-padded with
		/// zeros, then three positions right-padded with spaces.
		/// </summary>
		[ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string CEP { get; set; }

		[ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string ComplementoCep { get; set; }

		[ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string Estado { get; set; }

		/// <summary>
		/// A fixed two-character constant that exactly fills the span from 223 to 225.
		/// </summary>
		[ValorTexto(Indice = 25, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string FormaPagamentoServico { get; } = "01";

		/// <summary>
		/// The last two fields hold single spaces but span 6 and 10 positions, with right-side
		/// space padding declared.
		/// </summary>
		[ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string UsoExclusivoFebraban { get; } = new string(' ', 1);

		[ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);

		#endregion

		#region Construtores

		public HeaderLote()
			: base("")
		{

		}

		#endregion
	}
}
