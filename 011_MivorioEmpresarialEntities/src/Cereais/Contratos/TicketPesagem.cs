/*
 * Maps one row of TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA, keyed by CD_LANCAMENTO, as a weighing
 * ticket. A row holds codes for empresa, filial, entidade, product, operation and many optional
 * records, plus entry and exit dates, hours and weights. It also holds classification readings
 * with their matching values, tax rates and amounts, and vehicle, driver and document texts. The
 * three Monsanto columns come from MonsantoBase rather than being declared here. Each string
 * property starts as string.Empty, and every other property starts at its type's default.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Cereais.Abstratas;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos
{
    /// <summary>
    /// The bracketed table name uses SQL Server identifier quoting and is used as written in the
    /// generated SQL.
    /// </summary>
    [Table(Name = "[TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA]")]
    public class TicketPesagem : MonsantoBase, IEntidadeBase , ILancamentoEntidade, IMovimentacao
    {
        /// <summary>
        /// Primary key: LINQ to SQL identifies the ticket by CD_LANCAMENTO when it tracks, updates
        /// or deletes it, so the value must be unique per row.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }
        /// <summary>
        /// Non-nullable decimal, like most readings and values below; a NULL in such a column
        /// cannot be loaded into the property.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public Decimal AliqiotaFunrural { get; set; }
        [Column(Name = "AL_SENAR")]
        public Decimal AliquotaSenar { get; set; }
        /// <summary>
        /// Nullable Int32 codes like this one may be NULL. The plain Int32 codes (empresa,
        /// entidade, filial, frete, operacao, produto, status and both usuario columns) hold 0 when
        /// unset.
        /// </summary>
        [Column(Name = "CD_AREA")]
        public Int32? CodigoArea { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public Int32? CodigoCarteira { get; set; }
        [Column(Name = "CD_CLASSE")]
        public Int32? CodigoClasse { get; set; }
        [Column(Name = "CD_CONTRATO")]
        public Int32? CodigoContrato { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }
        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public Int32? CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_FRETE")]
        public Int32 CodigoFrete { get; set; }
        [Column(Name = "CD_LAVOURA")]
        public Int32? CodigoLavoura { get; set; }
        [Column(Name = "CD_LOTE")]
        public Int32? CodigoLote { get; set; }
        [Column(Name = "CD_NOTA_EMPRESARIAL")]
        public Int32? CodigoNotaEmpresarial { get; set; }
        [Column(Name = "CD_OPERACAO")]
        public Int32 CodigoOperacao { get; set; }
        [Column(Name = "CD_PRODUTO")]
        public Int32 CodigoProduto { get; set; }
        [Column(Name = "CD_SAFRA")]
        public Int32? CodigoSafra { get; set; }
        [Column(Name = "CD_SILO")]
        public Int32? CodigoSilo { get; set; }
        [Column(Name = "CD_STATUS")]
        public Int32 CodigoStatus { get; set; }
        [Column(Name = "CD_TICKET_ENTRADA")]
        public Int32? CodigoTicketEntrada { get; set; }
        [Column(Name = "CD_TIPO")]
        public Int32? CodigoTipo { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")]
        public Int32? CodigoTransportador { get; set; }
        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public Int32? CodigoUnidadeProdutiva { get; set; }
        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "CD_VARIEDADE")]
        public Int32? CodigoVariedade { get; set; }
        [Column(Name = "CD_VEICULO")]
        public Int32? CodigoVeiculo { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_EMISSAO_NFP")]
        public DateTime? DataEmissaoNfp { get; set; }
        /// <summary>
        /// Entry date, entry hour and entry weight are non-nullable, while exit date, exit hour and
        /// exit weight are nullable. A ticket can therefore be stored with entry data only and the
        /// exit filled in later.
        /// </summary>
        [Column(Name = "DT_ENTRADA")]
        public DateTime DataEntrada { get; set; }
        [Column(Name = "DT_SAIDA")]
        public DateTime? DataSaida { get; set; }
        [Column(Name = "HR_ENTRADA")]
        public DateTime HoraEntrada { get; set; }
        [Column(Name = "HR_SAIDA")]
        public DateTime? HoraSaida { get; set; }
        /// <summary>
        /// Classification readings mix types: amarelo, avariado, esverdiado, gesso and manchado are
        /// required decimals, while ardidos, descascado and vermelho are nullable. Each has a VL_
        /// column of the same name below, and those are all non-nullable decimals.
        /// </summary>
        [Column(Name = "NR_AMARELO")]
        public Decimal NumeroAmarelo { get; set; }
        [Column(Name = "NR_ARDIDOS")]
        public Decimal? NumeroArdidos { get; set; }
        [Column(Name = "NR_AVARIADO")]
        public Decimal NumeroAvariado { get; set; }
        [Column(Name = "NR_CORRECAO")]
        public Decimal NumeroCorrecao { get; set; }
        [Column(Name = "NR_DESCASCADO")]
        public Decimal? NumeroDescascado { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public Int32? NumeroDocumento { get; set; }
        [Column(Name = "NR_ESVERDIADO")]
        public Decimal NumeroEsverdiado { get; set; }
        [Column(Name = "NR_GESSO")]
        public Decimal NumeroGesso { get; set; }
        [Column(Name = "NR_GRAU_IMPUREZA")]
        public Decimal? NumeroGrauImpureza { get; set; }
        [Column(Name = "NR_GRAU_UMIDADE")]
        public Decimal? NumeroGrauUmidade { get; set; }
        [Column(Name = "NR_MANCHADO")]
        public Decimal NumeroManchado { get; set; }
        /// <summary>
        /// Held as a nullable decimal, while NR_NFP below is a nullable Int32.
        /// </summary>
        [Column(Name = "NR_NFE")]
        public Decimal? NumeroNfe { get; set; }
        [Column(Name = "NR_NFP")]
        public Int32? NumeroNfp { get; set; }
        /// <summary>
        /// Entrada, liquido, NFP and total weights are Int32 and hold whole units only. The liquido
        /// entrada and liquido saida weights are decimals, and the exit weight is a nullable Int32.
        /// </summary>
        [Column(Name = "NR_PESO_ENTRADA")]
        public Int32 NumeroPesoEntrada { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public Int32 NumeroPesoLiquido { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO_ENTRADA")]
        public Decimal NumeroPesoLiquidoEntrada { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO_SAIDA")]
        public Decimal NumeroPesoLiquidoSaida { get; set; }
        [Column(Name = "NR_PESO_NFP")]
        public Int32 NumeroPesoNfp { get; set; }
        [Column(Name = "NR_PESO_SAIDA")]
        public Int32? NumeroPesoSaida { get; set; }
        [Column(Name = "NR_PESO_TOTAL")]
        public Int32 NumeroPesoTotal { get; set; }
        [Column(Name = "NR_PH_FINAL")]
        public Decimal NumeroPhFinal { get; set; }
        [Column(Name = "NR_PH_INICIAL")]
        public Decimal NumeroPhInicial { get; set; }
        /// <summary>
        /// NumeroProdutoDescricaoImpureza is bound to NR_PR_DESC_IMPUREZA. Raw SQL must use the
        /// column name, while LINQ queries use the property name; the same applies to the umidade
        /// pair.
        /// </summary>
        [Column(Name = "NR_PR_DESC_IMPUREZA")]
        public Decimal? NumeroProdutoDescricaoImpureza { get; set; }
        [Column(Name = "NR_PR_DESC_UMIDADE")]
        public Decimal? NumeroProdutoDescricaoUmidade { get; set; }
        [Column(Name = "NR_QUEBRA_TECNICA")]
        public Decimal? NumeroQuebraTecnica { get; set; }
        [Column(Name = "NR_RENDIMENTO_INTEIRO")]
        public Int32? NumeroRendimentoInteiro { get; set; }
        [Column(Name = "NR_RENDIMENTO_QUEBRADO")]
        public Int32? NumeroRendimentoQuebrado { get; set; }
        [Column(Name = "NR_ROMANEIO")]
        public Int32? NumeroRomaneio { get; set; }
        [Column(Name = "NR_SECAGEM")]
        public Decimal? NumeroSecagem { get; set; }
        [Column(Name = "NR_SERVICO")]
        public Decimal NumeroServico { get; set; }
        [Column(Name = "NR_VERMELHO")]
        public Decimal? NumeroVermelho { get; set; }
        [Column(Name = "NR_VL_DESC_IMPUREZA")]
        public Decimal? ValorDescricaoImpureza { get; set; }
        [Column(Name = "NR_VL_DESC_UMIDADE")]
        public Decimal? ValorDescricaoUmidade { get; set; }
        [Column(Name = "VL_AMARELO")]
        public Decimal ValorAmarelo { get; set; }
        [Column(Name = "VL_ARDIDOS")]
        public Decimal ValorArdidos { get; set; }
        [Column(Name = "VL_AVARIADO")]
        public Decimal ValorAvariado { get; set; }
        [Column(Name = "VL_DESCASCADO")]
        public Decimal ValorDescascado { get; set; }
        /// <summary>
        /// Int32, unlike the decimal VL_ columns around it, so it holds whole numbers only.
        /// Assigning a decimal to it needs an explicit cast, which truncates the fraction.
        /// </summary>
        [Column(Name = "VL_DESCONTOS")]
        public Int32 ValorDescontos { get; set; }
        [Column(Name = "VL_ESVERDIADO")]
        public Decimal ValorEsverdiado { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public Decimal ValorFunrural { get; set; }
        [Column(Name = "VL_GESSO")]
        public Decimal ValorGesso { get; set; }
        [Column(Name = "VL_MANCHADO")]
        public Decimal ValorManchado { get; set; }
        [Column(Name = "VL_QUEBRA_TECNICA")]
        public Decimal ValorQuebraTecnica { get; set; }
        [Column(Name = "VL_ROYALTIE")]
        public Decimal ValorRoyaltie { get; set; }
        [Column(Name = "VL_SECAGEM")]
        public Decimal ValorSecagem { get; set; }
        [Column(Name = "VL_SERVICO")]
        public Decimal ValorServico { get; set; }
        /// <summary>
        /// Named Valor, but it reads and writes VL_TOTAL_NF.
        /// </summary>
        [Column(Name = "VL_TOTAL_NF")]
        public Decimal Valor { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public Decimal ValorUnitario { get; set; }
        [Column(Name = "VL_VERMELHO")]
        public Decimal ValorVermelho { get; set; }
        /// <summary>
        /// PesoBalancaEntrada and PesoBalancaSaida are plain bools, false by default, so a ticket
        /// inserted without setting them stores false for both.
        /// </summary>
        [Column(Name = "X_PESO_BALANCA_E")]
        public Boolean PesoBalancaEntrada { get; set; }
        [Column(Name = "X_PESO_BALANCA_S")]
        public Boolean PesoBalancaSaida { get; set; }

        /// <summary>
        /// Because the string columns start as string.Empty, a newly built ticket inserts empty
        /// text rather than NULL for any it leaves unset. Rows loaded with NULL in these columns
        /// still come back as null.
        /// </summary>
        [Column(Name = "CD_DOCUMENTO_ENTRADA")]
        public String CodigoDocumentoEntrada { get; set; } = string.Empty;
        [Column(Name = "DS_ARQUIVO_DESCONTOS")]
        public String DescricaoArquivoDescontos { get; set; } = string.Empty;
        [Column(Name = "DS_MOTORISTA")]
        public String DescricaoMotorista { get; set; } = string.Empty;
        [Column(Name = "DS_OBS")]
        public String Observacoes { get; set; } = string.Empty;
        [Column(Name = "DS_MARCA")]
        public String Marca { get; set; } = string.Empty;
        [Column(Name = "DS_ESPECIE")]
        public String Especie { get; set; } = string.Empty;
        [Column(Name = "DS_PLACA")]
        public String DescricaoPlaca { get; set; } = string.Empty;
        [Column(Name = "DS_RENDIMENTO")]
        public String DescricaoRendimento { get; set; } = string.Empty;
        [Column(Name = "DS_SERIE_NFP")]
        public String DescricaoSerieNfp { get; set; } = string.Empty;
        [Column(Name = "DS_TIPO_NOTA_EMPRESARIAL")]
        public String DescricaoTipoMotaEmpresarial { get; set; } = string.Empty;
        [Column(Name = "DS_UNIDADE_PRODUTIVA")]
        public String DescricaoUnidadeProdutiva { get; set; } = string.Empty;
        /// <summary>
        /// IM_ARQUIVO and IM_XML are mapped to strings here, unlike the byte-array image columns in
        /// RegistroArmamento, so their content is read and written as text.
        /// </summary>
        [Column(Name = "IM_ARQUIVO")]
        public String Arquivo { get; set; } = string.Empty;
        [Column(Name = "IM_XML")]
        public String Xml { get; set; } = string.Empty;
    }
}
