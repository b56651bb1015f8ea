/*
 * Describes a tax-payment detail segment whose declared fields run contiguously from position 111
 * to 241, starting at Indice 13. Every property can be set, including the reserved area and the
 * return-code area. Monetary amounts are strings in fifteen-position spans left-padded with '0',
 * so the caller decides how they are formatted.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
	public class SegmentoN3 : ConteudoLinha
	{
		#region Construtoress

		public SegmentoN3()
			: base("")
		{

		}

		#endregion

		#region Propriedades

		[ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.DIREITO, CaracterPad = ' ')]
		public string CodigoReceitaTributo { get; set; }

		/// <summary>
		/// An int in two positions with left zero padding, so 1 is laid out as 01.
		/// </summary>
		[ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public int TipoIdentificacaoEmpresa { get; set; }

		[ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string NumeroCpfCnpjEmpresa { get; set; }

		[ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string CodigoIdentificacaoDarfSimples { get; set; }

		/// <summary>
		/// PeriodoApuracao is a string in eight zero-padded positions, 135 to 143, and its format
		/// is whatever the caller supplies.
		/// </summary>
		[ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string PeriodoApuracao { get; set; }

		[ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 158, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string ValorReceitaBruta { get; set; }

		/// <summary>
		/// This span is seven positions wide, narrower than the fifteen-position amounts on either
		/// side.
		/// </summary>
		[ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 165, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string PercentualReceitaBrutaAcumulada { get; set; }

		[ValorTexto(Indice = 20, PosicaoInicial = 165, PosicaoFinal = 180, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string ValorParcela { get; set; }

		[ValorTexto(Indice = 21, PosicaoInicial = 180, PosicaoFinal = 195, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string ValorMulta { get; set; }

		[ValorTexto(Indice = 22, PosicaoInicial = 195, PosicaoFinal = 210, LadoPad = LadoPad.ESQUERDO, CaracterPad = '0')]
		public string ValorJuros { get; set; }

		/// <summary>
		/// Unlike the fixed fillers in the other line types, these two are settable, and they hold
		/// null until the caller assigns them.
		/// </summary>
		[ValorTexto(Indice = 23, PosicaoInicial = 210, PosicaoFinal = 231, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string UsoExclusivoFebraban { get; set; }

		[ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.ESQUERDO, CaracterPad = ' ')]
		public string CodigoOcorrenciasRetorno { get; set; }

		#endregion
	}
}
