/*
 * Maps each row of TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA to a LINQ to SQL entity that carries the
 * entry and exit data of one movement: dates and hours, weights, measurement and value columns,
 * vehicle, driver and document numbers. It works like the CME entity: the attributes bind the
 * class and its properties to the table and its columns, a DataContext does all reading and
 * writing, and the class computes nothing. The entry date, hour and weight are required, while the
 * matching exit members are nullable, so a row can be stored and loaded with no exit values.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Dominio.Entidades
{
	/// <summary>
	/// As in CME, no member sets UpdateCheck or acts as a version member, so an update checks every
	/// original column value and raises a change conflict if any of them changed since the read.
	/// </summary>
	[Table(Name = "TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA")]
	public class CereaisMovimentoEntradaSaida
	{
		/// <summary>
		/// The key has no IsDbGenerated flag, so it must be assigned before insert, and a second
		/// new entity with the same key in one DataContext raises a DuplicateKeyException.
		/// </summary>
		[Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
		public int cdLancamento { get; set; }
		[Column(Name = "CD_ENTIDADE")]
		public int cdEntidade { get; set; }
		[Column(Name = "CD_EMPRESA")]
		public int cdEmpresa { get; set; }
		[Column(Name = "CD_FILIAL")]
		public int cdFilial { get; set; }
		[Column(Name = "CD_OPERACAO")]
		public int cdOperacao { get; set; }
		[Column(Name = "CD_FRETE")]
		public int cdFrete { get; set; }
		/// <summary>
		/// Nullable codes such as cdSilo and cdSafra may be absent. The required ones, cdEntidade
		/// through cdProduto apart from cdSilo, make loading throw when their column is NULL.
		/// </summary>
		[Column(Name = "CD_SILO")]
		public int? cdSilo { get; set; }
		[Column(Name = "CD_STATUS")]
		public int cdStatus { get; set; }
		[Column(Name = "CD_PRODUTO")]
		public int cdProduto { get; set; }
		[Column(Name = "CD_SAFRA")]
		public int? cdSafra { get; set; }
		[Column(Name = "CD_VARIEDADE")]
		public int? cdVariedade { get; set; }
		[Column(Name = "CD_AREA")]
		public int? cdArea { get; set; }
		[Column(Name = "CD_LAVOURA")]
		public int? cdLavoura { get; set; }
		[Column(Name = "CD_LOTE")]
		public int? cdLote { get; set; }
		[Column(Name = "CD_TRANSPORTADOR")]
		public int? cdTransportador { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int cdUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int cdUsuarioat { get; set; }
		[Column(Name = "CD_VEICULO")]
		public int? cdVeiculo { get; set; }
		[Column(Name = "CD_FORMA_PAGAMENTO")]
		public int? cdFormaPagamento { get; set; }
		[Column(Name = "DS_OBS")]
		public string dsObs { get; set; }
		/// <summary>
		/// The date and the hour of entry are kept in two separate DateTime members; nothing here
		/// combines them or checks that they agree.
		/// </summary>
		[Column(Name = "DT_ENTRADA")]
		public DateTime dtEntrada { get; set; }
		/// <summary>
		/// dtSaida and hrSaida accept NULL independently of each other, so one can be set while the
		/// other is null.
		/// </summary>
		[Column(Name = "DT_SAIDA")]
		public DateTime? dtSaida { get; set; }
		[Column(Name = "DT_CADASTRO")]
		public DateTime dtCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime dtAtualizacao { get; set; }
		[Column(Name = "HR_ENTRADA")]
		public DateTime hrEntrada { get; set; }
		[Column(Name = "HR_SAIDA")]
		public DateTime? hrSaida { get; set; }
		/// <summary>
		/// The NR_ measurement members from nrGrauUmidade through nrArdidos are nullable decimals,
		/// while the VL_ members from vlDescascado on are required decimals, so a missing
		/// measurement reads as null but a NULL value column stops the row loading.
		/// </summary>
		[Column(Name = "NR_GRAU_UMIDADE")]
		public decimal? nrGrauUmidade { get; set; }
		[Column(Name = "NR_PR_DESC_UMIDADE")]
		public decimal? nrPrDescUmidade { get; set; }
		[Column(Name = "NR_VL_DESC_UMIDADE")]
		public decimal? nrVlDescUmidade { get; set; }
		[Column(Name = "NR_GRAU_IMPUREZA")]
		public decimal? nrGrauImpureza { get; set; }
		[Column(Name = "NR_PR_DESC_IMPUREZA")]
		public decimal? nrPrDescImpureza { get; set; }
		[Column(Name = "NR_VL_DESC_IMPUREZA")]
		public decimal? nrVlDescImpureza { get; set; }
		[Column(Name = "NR_RENDIMENTO_INTEIRO")]
		public int? nrRendimentoInteiro { get; set; }
		[Column(Name = "NR_RENDIMENTO_QUEBRADO")]
		public int? nrRendimentoQuebrado { get; set; }
		[Column(Name = "NR_DESCASCADO")]
		public decimal? nrDescascado { get; set; }
		[Column(Name = "NR_QUEBRA_TECNICA")]
		public decimal? nrQuebraTecnica { get; set; }
		[Column(Name = "NR_VERMELHO")]
		public decimal? nrVermelho { get; set; }
		[Column(Name = "NR_SECAGEM")]
		public decimal? nrSecagem { get; set; }
		[Column(Name = "NR_ARDIDOS")]
		public decimal? nrArdidos { get; set; }
		/// <summary>
		/// Weights are ints, so they hold no fractional part. nrPesoEntrada, nrPesoNfp, nrPesoTotal
		/// and nrPesoLiquido are required, while nrPesoSaida is nullable; none of them is derived
		/// from the others here.
		/// </summary>
		[Column(Name = "NR_PESO_ENTRADA")]
		public int nrPesoEntrada { get; set; }
		[Column(Name = "NR_NFP")]
		public int? nrNfp { get; set; }
		[Column(Name = "NR_PESO_NFP")]
		public int nrPesoNfp { get; set; }
		[Column(Name = "NR_PESO_SAIDA")]
		public int? nrPesoSaida { get; set; }
		[Column(Name = "NR_PESO_TOTAL")]
		public int nrPesoTotal { get; set; }
		[Column(Name = "NR_PESO_LIQUIDO")]
		public int nrPesoLiquido { get; set; }
		[Column(Name = "NR_ROMANEIO")]
		public int? nrRomaneio { get; set; }
		[Column(Name = "NR_DOCUMENTO")]
		public int? nrDocumento { get; set; }
		[Column(Name = "VL_UNITARIO")]
		public decimal vlUnitario { get; set; }
		[Column(Name = "VL_TOTAL_NF")]
		public decimal vlTotalNf { get; set; }
		[Column(Name = "VL_DESCASCADO")]
		public decimal vlDescascado { get; set; }
		[Column(Name = "VL_QUEBRA_TECNICA")]
		public decimal vlQuebraTecnica { get; set; }
		[Column(Name = "VL_VERMELHO")]
		public decimal vlVermelho { get; set; }
		[Column(Name = "VL_SECAGEM")]
		public decimal vlSecagem { get; set; }
		[Column(Name = "VL_ARDIDOS")]
		public decimal vlArdidos { get; set; }
		[Column(Name = "VL_FUNRURAL")]
		public decimal vlFunrural { get; set; }
		/// <summary>
		/// vlDescontos is an int, unlike the decimal VL_ members around it, so it cannot hold a
		/// fractional amount.
		/// </summary>
		[Column(Name = "VL_DESCONTOS")]
		public int vlDescontos { get; set; }
		[Column(Name = "DS_PLACA")]
		public string dsPlaca { get; set; }
		/// <summary>
		/// The plate and its state code are free strings with no length or format check in this
		/// class.
		/// </summary>
		[Column(Name = "DS_UF_PLACA")]
		public string dsUfPlaca { get; set; }
		[Column(Name = "CD_CARTEIRA")]
		public int? cdCarteira { get; set; }
		[Column(Name = "NR_SERVICO")]
		public decimal nrServico { get; set; }
		[Column(Name = "VL_SERVICO")]
		public decimal vlServico { get; set; }
		[Column(Name = "NR_PH_INICIAL")]
		public decimal nrPhInicial { get; set; }
		[Column(Name = "NR_PH_FINAL")]
		public decimal nrPhFinal { get; set; }
		[Column(Name = "NR_CORRECAO")]
		public decimal nrCorrecao { get; set; }
		[Column(Name = "DS_MOTORISTA")]
		public string dsMotorista { get; set; }
		[Column(Name = "VL_ROYALTIE")]
		public decimal vlRoyaltie { get; set; }
		[Column(Name = "DT_EMISSAO")]
		public DateTime? dtEmissao { get; set; }
		[Column(Name = "CD_TIPO")]
		public int? cdTipo { get; set; }
		[Column(Name = "DS_RENDIMENTO")]
		public string dsRendimento { get; set; }
		[Column(Name = "CD_CLASSE")]
		public int? cdClasse { get; set; }
		[Column(Name = "X_PESO_BALANCA_E")]
		public bool xPesoBalancaE { get; set; }
		[Column(Name = "X_PESO_BALANCA_S")]
		public bool xPesoBalancaS { get; set; }
		[Column(Name = "NR_NFE")]
		public int? nrNfe { get; set; }
		[Column(Name = "AL_FUNRURAL")]
		public decimal alFunrural { get; set; }
		[Column(Name = "NR_GESSO")]
		public decimal nrGesso { get; set; }
		[Column(Name = "VL_GESSO")]
		public decimal vlGesso { get; set; }
		[Column(Name = "NR_MANCHADO")]
		public decimal nrManchado { get; set; }
		[Column(Name = "VL_MANCHADO")]
		public decimal vlManchado { get; set; }
		[Column(Name = "NR_AMARELO")]
		public decimal nrAmarelo { get; set; }
		[Column(Name = "VL_AMARELO")]
		public decimal vlAmarelo { get; set; }
		[Column(Name = "DS_SERIE_NFP")]
		public string dsSerieNfp { get; set; }
		[Column(Name = "DT_EMISSAO_NFP")]
		public DateTime? dtEmissaoNfp { get; set; }
		[Column(Name = "NR_AVARIADO")]
		public decimal nrAvariado { get; set; }
		[Column(Name = "VL_AVARIADO")]
		public decimal vlAvariado { get; set; }
		[Column(Name = "NR_ESVERDIADO")]
		public decimal nrEsverdiado { get; set; }
		[Column(Name = "VL_ESVERDIADO")]
		public decimal vlEsverdiado { get; set; }
		[Column(Name = "CD_CONTRATO")]
		public int? cdContrato { get; set; }
		[Column(Name = "CD_TICKET_ENTRADA")]
		public int? cdTicketEntrada { get; set; }
		[Column(Name = "NR_MONSANTO_SOJA")]
		public int nrMonsantoSoja { get; set; }
		/// <summary>
		/// This flag is a bool?, so it has three states, and a test such as == true treats null the
		/// same as false.
		/// </summary>
		[Column(Name = "X_MONSANTO_RESULTADO_TESTE")]
		public bool? xMonsantoResultadoTeste { get; set; }
		[Column(Name = "CD_MONSANTO_OUTRO_RECEBEDOR")]
		public int? cdMonsantoOutroRecebedor { get; set; }
		/// <summary>
		/// The net entry and exit weights are required ints kept beside nrPesoLiquido; the class
		/// stores all three without relating them.
		/// </summary>
		[Column(Name = "NR_PESO_LIQUIDO_ENTRADA")]
		public int nrPesoLiquidoEntrada { get; set; }
		[Column(Name = "NR_PESO_LIQUIDO_SAIDA")]
		public int nrPesoLiquidoSaida { get; set; }
		/// <summary>
		/// cdNotaEmpresarial is nullable and dsTipoNotaEmpresarial is a string; nothing here
		/// requires both to be set together.
		/// </summary>
		[Column(Name = "CD_NOTA_EMPRESARIAL")]
		public int? cdNotaEmpresarial { get; set; }
		[Column(Name = "DS_TIPO_NOTA_EMPRESARIAL")]
		public string dsTipoNotaEmpresarial { get; set; }
	}
}
