/*
 * Maps one row of the freight document header table to properties through System.Data.Linq.Mapping
 * Table and Column attributes, and adds in-memory members required by the billing interfaces it
 * implements. Almost every member is a plain auto-property, so values such as ValorTotal,
 * ValorIcms or ValorCbs are stored exactly as assigned and nothing here derives one from another.
 * The only behaviour is AdicionarParcela, which creates Parcelas on first use and appends each
 * installment after passing it through Mapeador.Mapear, so entries added that way are
 * TransportesConhecimentoFreteParcelas rows. CodigoLancamento mirrors the Codigo key for interface
 * callers.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Cte
{
    /// <summary>
    /// Header row of the freight document. It is exposed through ILancamento, ILancamentoCarteira
    /// and ILancamentoEntidade, so shared billing and wallet code can handle it like any other
    /// posting. Properties marked Campo(Ignorar = true) are runtime-only and are not persisted by
    /// the Mivorio mapper.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE")]
	public class TransporteConhecimentoFrete : ILancamento, ILancamentoCarteira, ILancamentoEntidade, IEntidadeBase, IPagamento
	{
		#region Propriedades

		/// <summary>
		/// Key column; CodigoLancamento further down returns this value, so changing the key also
		/// changes what interface callers read as the posting code.
		/// </summary>
		[Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }

		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }

		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		/// <summary>
		/// The CD_REMETENTE column is exposed under the name CodigoEntidade, so a search by column
		/// name must look for this property.
		/// </summary>
		[Column(Name = "CD_REMETENTE")]
		public int CodigoEntidade { get; set; }

		[Column(Name = "CD_DESTINATARIO")]
		public int CodigoDestinatario { get; set; }

		[Column(Name = "CD_FORMA_PAGAMENTO")]
		public int CodigoFormaPagamento { get; set; }

		/// <summary>
		/// This and the next five references are int?, so their columns may hold null; the
		/// non-nullable Codigo* references above are 0 on a new instance instead.
		/// </summary>
		[Column(Name = "CD_TRANSPORTADOR_EXPEDIDOR")]
		public int? CodigoTransportadorExpedidor { get; set; }

		[Column(Name = "CD_TRANSPORTADOR_RECEBEDOR")]
		public int? CodigoTransportadorRecebedor { get; set; }

		[Column(Name = "CD_CONSIGNATARIO")]
		public int? CodigoConsignatario { get; set; }

		[Column(Name = "CD_REDESPACHO")]
		public int? CodigoRedespacho { get; set; }

		[Column(Name = "CD_MOTORISTA")]
		public int? CodigoMotorista { get; set; }

		[Column(Name = "CD_VEICULO")]
		public int? CodigoVeiculo { get; set; }

		[Column(Name = "CD_CME")]
		public int CodigoCme { get; set; }

		[Column(Name = "CD_CFOP")]
		public int CodigoCfop { get; set; }

		[Column(Name = "CD_TOMADOR_SERVICO")]
		public int CodigoTomadorServico { get; set; }

		[Column(Name = "CD_TIPO_SERVICO")]
		public int CodigoTipoServico { get; set; }

		[Column(Name = "CD_TIPO_CTE")]
		public int CodigoTipoCte { get; set; }

		[Column(Name = "CD_TIPO_CONHECIMENTO")]
		public int CodigoTipoConhecimento { get; set; }

		/// <summary>
		/// CD_STATUS_CTE, CD_STATUS and CD_STATUS_INTEGRACAO_MIVORIO are three separate columns all
		/// typed EStatusLancamento; assigning one never updates the others.
		/// </summary>
		[Column(Name = "CD_STATUS_CTE")]
		public EStatusLancamento Status { get; set; }

		[Column(Name = "CD_STATUS_CTE_RETORNO")]
		public int? CodigoStatusCteRetorno { get; set; }

		[Column(Name = "CD_CIDADE_INICIAL")]
		public int CodigoCidadeInicial { get; set; }

		[Column(Name = "CD_CIDADE_FINAL")]
		public int CodigoCidadeFinal { get; set; }

		/// <summary>
		/// Held as a bool although the column has a CD_ prefix, so the stored value is read as a
		/// true or false flag.
		/// </summary>
		[Column(Name = "CD_FRETE")]
		public bool CodigoFrete { get; set; }

		[Column(Name = "DS_NATUREZA_CARGA")]
		public string DescricaoNaturezaCarga { get; set; }

		[Column(Name = "DS_SEC_CAT")]
		public string DescricaoSecCat { get; set; }

		[Column(Name = "DS_MARCA")]
		public string DescricaoMarca { get; set; }

		[Column(Name = "DS_LOCAL")]
		public string DescricaoLocal { get; set; }

		[Column(Name = "DS_UF")]
		public string DescricaoUf { get; set; }

		/// <summary>
		/// Issue date and issue time are separate nullable columns; a null in either means no value
		/// was stored, and nothing here combines the two.
		/// </summary>
		[Column(Name = "DT_EMISSAO")]
		public DateTime? DataEmissao { get; set; }

		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

		/// <summary>
		/// Unlike DataEmissao, these three dates are non-nullable, so a new instance holds
		/// DateTime.MinValue until a value is assigned.
		/// </summary>
		[Column(Name = "DT_PREVISAO_ENTREGA")]
		public DateTime DataPrevisaoEntrega { get; set; }

		[Column(Name = "DS_STATUS_RETORNO_CTE")]
		public string DescricaoStatusRetornoCte { get; set; }

		[Column(Name = "DS_DIGEST_VALUE_CTE")]
		public string DescricaoDigestValueCte { get; set; }

		[Column(Name = "DS_CFOP")]
		public string DescricaoCfop { get; set; }

		[Column(Name = "HR_EMISSAO")]
		public DateTime? HoraEmissao { get; set; }

		/// <summary>
		/// Binary column held as a raw byte array; it is null on a new instance, as are
		/// ImagemXmlCancelamento, ImagemXml and ImagemQrCode.
		/// </summary>
		[Column(Name = "IM_CODIGO_BARRAS")]
		public byte[] ImagemCodigoBarras { get; set; }

		[Column(Name = "NR_CONHECIMENTO")]
		public int NumeroConhecimento { get; set; }

		[Column(Name = "NR_PESO")]
		public decimal NumeroPeso { get; set; }

		[Column(Name = "NR_COMPOE_CHAVE_CTE")]
		public string NumeroCompoeChaveCte { get; set; }

		[Column(Name = "NR_LOTE_CTE")]
		public string NumeroLoteCte { get; set; }

		[Column(Name = "NR_RECIBO_CTE")]
		public string NumeroReciboCte { get; set; }

		[Column(Name = "NR_CHAVE_CTE")]
		public string NumeroChaveCte { get; set; }

		[Column(Name = "NR_PROTOCOLO_CTE")]
		public string NumeroProtocoloCte { get; set; }

		[Column(Name = "NR_PLACA")]
		public string NumeroPlaca { get; set; }

		/// <summary>
		/// PR_, AL_ and VL_ columns are independent properties; for example ValorIcms is never
		/// computed from ValorBaseIcms and AliquotaIcms in this class, and the same holds for the
		/// PIS, COFINS, IBS and CBS groups below.
		/// </summary>
		[Column(Name = "PR_REDUCAO")]
		public decimal PorcentagemReducao { get; set; }

		[Column(Name = "VL_CREDITO_OUTORGADO")]
		public decimal ValorCreditoOutorgado { get; set; }

		/// <summary>
		/// The VL_FRETE column surfaces as Valor; ValorTotal is its own column and is not derived
		/// from Valor, ValorDespacho, ValorPedagio, ValorOutros or ValorDesconto.
		/// </summary>
		[Column(Name = "VL_FRETE")]
		public decimal Valor { get; set; }

		[Column(Name = "AL_ICMS")]
		public decimal AliquotaIcms { get; set; }

		[Column(Name = "VL_DESPACHO")]
		public decimal ValorDespacho { get; set; }

		[Column(Name = "VL_PEDAGIO")]
		public decimal ValorPedagio { get; set; }

		[Column(Name = "VL_OUTROS")]
		public decimal ValorOutros { get; set; }

		[Column(Name = "VL_DESCONTO")]
		public decimal ValorDesconto { get; set; }

		[Column(Name = "VL_TOTAL")]
		public decimal ValorTotal { get; set; }

		[Column(Name = "VL_BASE_ICMS")]
		public decimal ValorBaseIcms { get; set; }

		[Column(Name = "VL_ICMS")]
		public decimal ValorIcms { get; set; }

		[Column(Name = "X_RETIRA")]
		public bool BoolRetira { get; set; }

		[Column(Name = "X_CONSIGNATARIO_PAGO")]
		public bool BoolConsignatarioPago { get; set; }

		[Column(Name = "X_REDESPACHO_PAGO")]
		public bool BoolRedespachoPago { get; set; }

		[Column(Name = "CD_STATUS")]
		public EStatusLancamento CodigoStatus { get; set; }

		[Column(Name = "DS_MOTIVO_CANCELAMENTO")]
		public string DescricaoMotivoCancelamento { get; set; }

		[Column(Name = "IM_XML_CANCELAMENTO")]
		public byte[] ImagemXmlCancelamento { get; set; }

		[Column(Name = "IM_XML")]
		public byte[] ImagemXml { get; set; }

		[Column(Name = "NR_FINALIDADE_CTE")]
		public int NumeroFinalidadeCte { get; set; }

		[Column(Name = "NR_TIPO_CTE")]
		public int NumeroTipoCte { get; set; }

		[Column(Name = "DT_PROTOCOLO_CTE")]
		public DateTime? DataProtocoloCte { get; set; }

		[Column(Name = "NR_AMBIENTE_CTE")]
		public int? NumeroAmbienteCte { get; set; }

		[Column(Name = "DS_VERSAO_CTE")]
		public string DescricaoVersaoCte { get; set; }

		/// <summary>
		/// Despite the Codigo prefix this column is typed as a string, not an int.
		/// </summary>
		[Column(Name = "CD_MODALIDADE_CTE")]
		public string CodigoModalidadeCte { get; set; }

		[Column(Name = "DS_SEGURADORA")]
		public string DescricaoSeguradora { get; set; }

		[Column(Name = "NR_APOLICE")]
		public string NumeroApolice { get; set; }

		[Column(Name = "NR_AVERBACAO")]
		public string NumeroAverbacao { get; set; }

		[Column(Name = "VL_MERCADORIA_SEGURO")]
		public decimal ValorMercadoriaSeguro { get; set; }

		/// <summary>
		/// Typed as int, unlike the string policy and endorsement numbers just above it.
		/// </summary>
		[Column(Name = "NR_RESPONSAVEL_SEGURO")]
		public int NumeroResponsavelSeguro { get; set; }

		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column(Name = "NR_SERIE")]
		public int NumeroSerie { get; set; }

		[Column(Name = "X_GRAVOU_XML_FTP")]
		public bool BoolGravouXmlFtp { get; set; }

		/// <summary>
		/// Nullable column. ILancamentoCarteira.CodigoCarteira below is a non-nullable explicit
		/// implementation backed by this column. A value written through the interface is stored
		/// here, and a null column is read through the interface as 0.
		/// </summary>
		[Column(Name = "CD_CARTEIRA")]
		public int? CodigoCarteira { get; set; }

		[Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
		public int? CodigoChaveMivorioTributario { get; set; }

		[Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
		public EStatusLancamento CodigoStatusIntegracaoMivorio { get; set; }

		[Column(Name = "PR_PIS")]
		public decimal PorcentagemPis { get; set; }

		[Column(Name = "PR_COFINS")]
		public decimal PorcentagemCofins { get; set; }

		[Column(Name = "VL_PIS")]
		public decimal ValorPis { get; set; }

		[Column(Name = "VL_COFINS")]
		public decimal ValorCofins { get; set; }

		[Column(Name = "VL_TOTAL_MERCADORIA")]
		public decimal ValorTotalMercadoria { get; set; }

		[Column(Name = "CD_SERIE_NF")]
		public int? CodigoSerieNf { get; set; }

		[Column(Name = "CD_ENTIDADE_TITULOS_RECEBER")]
		public int? CodigoEntidadeTitulosReceber { get; set; }

		[Column(Name = "DS_OBS_INTERNA")]
		public string DescricaoObsInterna { get; set; }

		[Column(Name = "VL_BASE_COMISSAO_MOTORISTA")]
		public decimal ValorBaseComissaoMotorista { get; set; }

		[Column(Name = "DT_CARREGAMENTO_CTE")]
		public DateTime? DataCarregamentoCte { get; set; }

		[Column(Name = "NR_TIPO_FORPAG")]
		public int NumeroTipoForpag { get; set; }

		[Column(Name = "NR_TIPO_MODAL_RODOVIARIO")]
		public int NumeroTipoModalRodoviario { get; set; }

		[Column(Name = "NR_CIOT")]
		public string NumeroCiot { get; set; }

		[Column(Name = "VL_KMINICIAL")]
		public decimal ValorKminicial { get; set; }

		[Column(Name = "VL_KMFINAL")]
		public decimal ValorKmfinal { get; set; }

		[Column(Name = "CD_REGIAO")]
		public int? CodigoRegiao { get; set; }

		[Column(Name = "NR_CHAVE_CTE_ANULACAO")]
		public string NumeroChaveCteAnulacao { get; set; }

		[Column(Name = "DT_CTE_ANULACAO")]
		public DateTime? DataCteAnulacao { get; set; }

		[Column(Name = "VL_TOTAL_TRIBUTOS")]
		public decimal ValorTotalTributos { get; set; }

		[Column(Name = "NR_CHAVE_CONTINGENCIA")]
		public string NumeroChaveContingencia { get; set; }

		[Column(Name = "CD_OUTROS_TOMADOR")]
		public int? CodigoOutrosTomador { get; set; }

		[Column(Name = "VL_RECEBER")]
		public decimal ValorReceber { get; set; }

		[Column(Name = "CD_CIDADE_EMISSAO")]
		public int? CodigoCidadeEmissao { get; set; }

		[Column(Name = "DS_VERSAO_CANCELAMENTO")]
		public string DescricaoVersaoCancelamento { get; set; }

		[Column(Name = "DT_PROTOCOLO_CANCELAMENTO")]
		public DateTime? DataProtocoloCancelamento { get; set; }

		[Column(Name = "NR_PROTOCOLO_CANCELAMENTO")]
		public string NumeroProtocoloCancelamento { get; set; }

		[Column(Name = "DS_COTM")]
		public string DescricaoCotm { get; set; }

		/// <summary>
		/// Stored as a bool although its name carries the Numero prefix.
		/// </summary>
		[Column(Name = "NR_INDNEGOCIAVEL")]
		public bool NumeroIndnegociavel { get; set; }

		[Column(Name = "DS_OBS_GERAIS")]
		public string DescricaoObsGerais { get; set; }

		[Column(Name = "AL_FCP_UF_FIM")]
		public decimal AliquotaFcpUfFim { get; set; }

		[Column(Name = "AL_ICMS_UF_FIM")]
		public decimal AliquotaIcmsUfFim { get; set; }

		[Column(Name = "AL_ICMS_INTER")]
		public decimal AliquotaIcmsInter { get; set; }

		[Column(Name = "AL_ICMS_INTER_PART")]
		public decimal AliquotaIcmsInterPart { get; set; }

		[Column(Name = "VL_BC_UF_FIM")]
		public decimal ValorBcUfFim { get; set; }

		[Column(Name = "VL_FCP_UF_FIM")]
		public decimal ValorFcpUfFim { get; set; }

		[Column(Name = "VL_ICMS_UF_FIM")]
		public decimal ValorIcmsUfFim { get; set; }

		[Column(Name = "VL_ICMS_UF_INI")]
		public decimal ValorIcmsUfIni { get; set; }

		[Column(Name = "X_CTE_GLOBALIZADO")]
		public bool BoolCteGlobalizado { get; set; }

		[Column(Name = "IM_QR_CODE")]
		public byte[] ImagemQrCode { get; set; }

		[Column(Name = "CD_TABELA_CONTABIL")]
		public int? CodigoTabelaContabil { get; set; }

		[Column(Name = "VL_IRRF_RETIDO")]
		public decimal ValorIRRFRetido { get; set; }

		[Column(Name = "VL_CSLL_RETIDO")]
		public decimal ValorCSLLRetido { get; set; }

		[Column(Name = "VL_BASE_IBS_MUNICIPAL")]
		public decimal ValorBaseIbsMunicipal { get; set; }

		[Column(Name = "AL_IBS_MUNICIPAL")]
		public decimal AliquotaIbsMunicipal { get; set; }

		[Column(Name = "VL_IBS_MUNICIPAL")]
		public decimal ValorIbsMunicipal { get; set; }

		[Column(Name = "VL_BASE_IBS_ESTADUAL")]
		public decimal ValorBaseIbsEstadual { get; set; }

		[Column(Name = "AL_IBS_ESTADUAL")]
		public decimal AliquotaIbsEstadual { get; set; }

		[Column(Name = "VL_IBS_ESTADUAL")]
		public decimal ValorIbsEstadual { get; set; }

		[Column(Name = "VL_BASE_CBS")]
		public decimal ValorBaseCbs { get; set; }

		[Column(Name = "AL_CBS")]
		public decimal AliquotaCbs { get; set; }

		[Column(Name = "VL_CBS")]
		public decimal ValorCbs { get; set; }

		/// <summary>
		/// Effectively read-only: the getter returns Codigo and the setter discards its value. With
		/// Codigo = 42, setting CodigoLancamento = 7 still reads back 42.
		/// </summary>
		[Campo(Ignorar = true)]
		public int CodigoLancamento { get { return Codigo; } set { } }

		/// <summary>
		/// Runtime-only members start at their type defaults: null for CodigoMoeda, strings and
		/// lists, 0 for decimals, false for bools; nothing in this class fills them.
		/// </summary>
		[Campo(Ignorar = true)]
		public int? CodigoMoeda { get; set; }

        [Campo(Ignorar = true)]
        public TipoPagamento TipoPagamento { get; set; }

        [Campo(Ignorar = true)]
        public string IntervaloVencimento { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorMoeda { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }

        [Campo(Ignorar = true)]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        [Campo(Ignorar = true)]
        public string NumeroDocumento { get; set; }

        [Campo(Ignorar = true)]
        public string Observacao { get; set; }

        /// <summary>
        /// Itens stays null until a caller assigns it; AdicionarParcela does not touch it.
        /// </summary>
        [Campo(Ignorar = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorMateriais { get; set; }

        /// <summary>
        /// Explicit implementation, so it is reachable only through an ILancamentoCarteira
        /// reference. It reads and writes the public CodigoCarteira column.
        /// </summary>
        [Campo(Ignorar = true)]
        int ILancamentoCarteira.CodigoCarteira { get { return CodigoCarteira ?? 0; } set { CodigoCarteira = value; } }

        /// <summary>
        /// Null until the first AdicionarParcela call or a direct assignment, so code reading
        /// Parcelas before either must handle null.
        /// </summary>
        [Campo(Ignorar = true)]
        public List<IPagamentoParcela> Parcelas { get; set; }

        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }

        #endregion Propriedades

        #region Propriedades Adicionais

        /// <summary>
        /// These three column properties start as string.Empty, while the other string columns
        /// start as null on a new instance.
        /// </summary>
        [Column(Name = "DS_PRODUTO_PREDOMINANTE")]
		public string DescricaoProdutoPredominante { get; set; } = string.Empty;

		[Column(Name = "DS_CARACTERISTICAS_CARGA")]
		public string DescricaoCaracteristicasCarga { get; set; } = string.Empty;

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; } = string.Empty;

		/// <summary>
		/// Defaults to OrigemPagamento.ConhecimentoTransporte, so each new instance reports that
		/// origin unless a caller overrides it.
		/// </summary>
		[Campo(Ignorar = true)]
		public OrigemPagamento OrigemLancamento { get; set; } = OrigemPagamento.ConhecimentoTransporte;

        [Campo(Ignorar = true)]
		public decimal ValorServicos { get; set; }
        #endregion Propriedades Adicionais

        /// <summary>
        /// Appends one installment per call; calls accumulate, so two calls on a fresh object leave
        /// Parcelas with two entries in call order. NumeroParcela and CodigoLancamento are not set
        /// here, so each entry keeps whatever values the mapping produces.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            // The list is created only when Parcelas is null, so items already present, whether
            // added earlier or assigned by a caller, are kept.
            if (Parcelas == null)
                Parcelas = new List<TransportesConhecimentoFreteParcelas>().Cast<IPagamentoParcela>().ToList();

            // Adds what Mapeador.Mapear returns for the argument, typed as
            // TransportesConhecimentoFreteParcelas, so entries added here are of that concrete
            // type whatever IPagamentoParcela was passed in.
            Parcelas.Add(Mapeador.Mapear<TransportesConhecimentoFreteParcelas, object>(parcela, null));
        }
    }
}
