/*
 * LINQ to SQL maps this class to TBL_FINANCEIRO_BOLETOS_CONVENIOS, one row per boleto agreement
 * with a bank. The row holds the correspondent bank, command codes, the last remittance number,
 * instructions, the carteira and the initial nosso número, and the path and prefix used for
 * remittance files. Codigo is the primary key.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_BOLETOS_CONVENIOS")]
	public class Convenio : IEntidadeBase
	{
		#region PROPRIEDADES

		[Column(Name = "CD_CONVENIO", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "DS_CONVENIO")]
		public string Descricao { get; set; }
		[Column(Name = "CD_BANCO_CORRESPONDENTE")]
		public int CodigoBancoCorrespondente { get; set; }
		/// <summary>
		/// The column is read into the TipoDataBaixaTituloRetorno enum, so code reading it compares
		/// against that enum's members instead of raw numbers.
		/// </summary>
		[Column(Name = "NR_DATA_BAIXA_TITULO_ARQUIVO_RETORNO")]
		public TipoDataBaixaTituloRetorno TipoDataBaixaTituloRetorno { get; set; }
		/// <summary>
		/// The discount account is optional, which is why this code is int? while the other codes
		/// are int.
		/// </summary>
		[Column(Name = "CD_CONTA_CORRENTE_DESCONTO")]
		public int? CodigoContaCorrenteDesconto { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }
		[Column(Name = "CD_COMANDO_BAIXA")]
		public int CodigoComandoBaixa { get; set; }
		[Column(Name = "CD_COMANDO_ALTERACAO_VENCIMENTO")]
		public int CodigoComandoAlteracaoVencimento { get; set; }
		[Column(Name = "X_LANCAR_TARIFA_EM_DESCONTO_BAIXA_CR")]
		public bool LancarTarifaDescontoBaixaContasReceber { get; set; }
		/// <summary>
		/// UltimaRemessa is bound to NR_REMESSA; the property name and the column name differ.
		/// </summary>
		[Column(Name = "NR_REMESSA")]
		public int UltimaRemessa { get; set; }
		/// <summary>
		/// MostrarValorMulta is typed int, not bool like the other X_ columns, so callers test it
		/// as a number.
		/// </summary>
		[Column(Name = "X_MOSTRAR_VALOR_MULTA")]
		public int MostrarValorMulta { get; set; }
		[Column(Name = "NR_DIAS_COBRAR_MULTA_APOS_VENCIMENTO")]
		public int NumeroDiasCobrarMultaAposVencimento { get; set; }
		[Column(Name = "DS_INSTRUCOES")]
		public string Instrucoes { get; set; }
		[Column(Name = "X_BOLETO_MUNDIPAGG")]
		public bool BoletoMundiPagg { get; set; }
		[Column(Name = "CD_CARTEIRA")]
		public int CodigoCarteira { get; set; }
		/// <summary>
		/// NossoNumeroIni and NumeroTipoBoleto are strings even though their columns carry NR_
		/// prefixes, so any leading zeros are kept.
		/// </summary>
		[Column(Name = "NR_NOSSO_NUMERO_INI")]
		public string NossoNumeroIni { get; set; }
		[Column(Name = "DS_CAMINHO_REMESSA")]
		public string DescricaoCaminhoRemessa { get; set; }
		[Column(Name = "DS_PREFIXO_ARQUIVO_REMESSA")]
		public string PrefixoArquivoRemessa { get; set; }
		[Column(Name = "NR_TIPO_BOLETO")]
		public string NumeroTipoBoleto { get; set; }
		#endregion
	}
}
