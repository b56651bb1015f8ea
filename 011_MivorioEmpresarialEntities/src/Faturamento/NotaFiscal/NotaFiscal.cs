/*
 * Maps one header row of TBL_NOTAS_FATURAMENTO onto a class through System.Data.Linq.Mapping
 * attributes, with one property per column. It covers the parties, totals and taxes, the NF-e and
 * NFS-e protocol data, and transport details. Properties marked with Campo(Ignorar = true) have no
 * Column attribute, and neither does Itens, so none of them maps to a column here. Those values
 * have to be filled in by whatever code loads or builds the object. The only logic is the derived
 * OrigemLancamento and the two get-only timestamps that are set when an instance is constructed.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO")]
    public class NotaFiscal : ILancamentoFiscal
    {
        /// <summary>
        /// Primary key stored in CD_LANCAMENTO; NotaFiscalItem and NotaFiscalServicoItem use a
        /// column with this same name, CodigoLancamento, to refer to their header.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        [Column(Name = "NR_MELHOR_DIA_VENCIMENTO")]
        public int? MelhorDiaVencimento { get; set; }
        [Column(Name = "CD_SERIE")]
        public int? CodigoSerie { get; set; }
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerieNotaFiscal { get; set; }
        [Column(Name = "CD_SINTEGRA")]
        public int? CodigoSintegra { get; set; }
        [Column(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }
        /// <summary>
        /// Stored as the EStatusLancamento enum in CD_STATUS, separate from StatusNfse, which
        /// tracks the service-invoice state in its own column.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "CD_PEDIDO")]
        public int? CodigoPedido { get; set; }
        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_COMPETENCIA")]
        public DateTime? DataCompetencia { get; set; }
        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }
        /// <summary>
        /// The property is named for a generic entity but reads the CD_CLIENTE column.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [Column(Name = "NR_NUMERO_NFSE")]
        public long? NumeroNFSe { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        /// <summary>
        /// Declared with the IItemEstoqueLancamento interface type and carrying no mapping
        /// attribute, so it can hold NotaFiscalItem rows but is not read from this table.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "VL_IMPOSTO_RETIDO_SERVICOS")]
        public decimal ValorRetencoesServicos { get; set; }
        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public decimal ValorRetencoesProdutos { get; set; }
        [Column(Name = "VL_PIS")]
        public decimal ValorPIS { get; set; }
        [Column(Name = "VL_COFINS")]
        public decimal ValorConfins { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "PR_DESCONTO_FINANCEIRO")]
        public decimal PercentualDescontoFinanceiro { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Get-only with an initializer, so it holds the moment this instance was constructed and
        /// no setter exists to assign another value through the property.
        /// </summary>
        [Column(Name = "DT_EMISSAO_NFSE")]
        public DateTime DateTime { get; } = DateTime.Now;

        /// <summary>
        /// Same pattern as the property above: it is fixed at construction time to the current
        /// local time and has no setter.
        /// </summary>
        [Column(Name = "DT_PROTOCOLO_NFSE")]
        public DateTime DataProtocolo { get; } = DateTime.Now;

        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal ValorCotacao { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }
        /// <summary>
        /// Not persisted; like CodigoStatusSituacao, CodigoTipoDocumento and CodigoOrcamento it
        /// exists only in memory.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal PercentualDesconto { get; set; }
        [Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        #region NfSe
        /// <summary>
        /// NFS-e status enum and protocol number kept alongside the NF-e protocol fields below, so
        /// one row can carry either kind of electronic document.
        /// </summary>
        [Column(Name = "CD_STATUS_NFSE")]
        public StatusNfse StatusNfse { get; set; }
        [Column(Name = "NR_PROTOCOLO_NFSE")]
        public string Protocolo { get; set; }
        #endregion NfSe

        #region NfeEtapaProtocoloPersistencia
        /// <summary>
        /// Fields filled from the NF-e authorization response, such as the protocol number and
        /// date, the digest, the return status code and text, the access key, the layout version
        /// and the environment number.
        /// </summary>
        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string ProtocoloNfe { get; set; }
        [Column(Name = "DT_PROTOCOLO_NFE")]
        public DateTime? DataProtocoloNfe { get; set; }
        [Column(Name = "DS_DIGEST_VALUE_NFE")]
        public string DigestValue { get; set; }
        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public int? CodigoStatusNfeRetorno { get; set; }
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveEletronica { get; set; }
        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string DescricaoStatusRetornoNfe { get; set; }
        [Column(Name = "DS_VERSAO_NFE")]
        public string VersaoNfe { get; set; }
        [Column(Name = "NR_AMBIENTE_NFE")]
        public int? NumeroAmbienteNfe { get; set; }
        #endregion NfeEtapaProtocoloPersistencia

        #region NfseEtapaProtocoloPersistencia
        [Column(Name = "NR_LOTE_NFSE")]
        public string NumeroLote { get; set; }
        [Column(Name = "DS_VERIFICACAO_NFSE")]
        public string CodigoVerificador { get; set; }
        /// <summary>
        /// Raw byte contents kept for the NFS-e request, response and cancellation XML and the
        /// generated PDF; each is nullable as an array.
        /// </summary>
        [Column(Name = "IM_XML_NFSE")]
        public byte[] XmlRequisicao { get; set; }
        [Column(Name = "IM_XML_RETORNO_NFSE")]
        public byte[] XmlResposta { get; set; }
        [Column(Name = "X_CANCELAMENTO_NFSE")]
        public string Cancelamento { get; set; }
        [Column(Name = "DS_LINK_IMPRESSAO_RPS_NFSE")]
        public string LinkNfse { get; set; }
        [Column(Name = "DT_CANCELAMENTO_NFSE")]
        public DateTime? DataCancelamentoNfse { get; set; }
        [Column(Name = "IM_XML_NFSE_CANCELAMENTO")]
        public byte[] XmlRepostaCancelamento { get; set; }
        [Column(Name = "IM_PDF_NFSE")]
        public byte[] PdfNfse { get; set; }
        #endregion NfseEtapaProtocoloPersistencia

        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        /// <summary>
        /// The intermediary entity code is nullable, while the marketplace flag next to it is a
        /// plain bool that defaults to false.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_INTERMEDIADOR")]
        public int? CodigoEntidadeIntermediador { get; set; }
        [Column(Name = "X_INTERMEDIADOR_MARKETPLACE")]
        public bool IntermediadorMarketPlace { get; set; }
        [Campo(Ignorar = true)]
        public int? CodigoTipoDocumento { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
        [Column(Name = "DT_SAIDA")]
        public DateTime? DataSaida { get; set; }
        /// <summary>
        /// The exit time has its own nullable DateTime column apart from DataSaida, so the date and
        /// the time are stored and read independently.
        /// </summary>
        [Column(Name = "HR_SAIDA")]
        public DateTime? HoraSaida { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }
        [Column(Name = "CD_TRANSPORTADOR_REDESPACHO")]
        public int? CodigoTransportadorRedespacho { get; set; }
        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int? CodigoVendedorIndicador { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal NumeroPesoBruto { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal NumeroPesoLiquido { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        [Column(Name = "DS_MARCA")]
        public string Marca { get; set; }
        [Column(Name = "CD_TABELA_PRECO")]
        public int? CodigoTabelaPreco { get; set; }
        [Column(Name = "NR_IE_ST")]
        public string NumeroInscricaoEstadualSt { get; set; }
        [Column(Name = "NR_ORDEM_COMPRA")]
        public string NumeroOrdemCompra { get; set; }
        [Column(Name = "NR_IND_PRES")]
        public int NumeroIndicadorPresenca { get; set; }
        [Column(Name = "NR_DESTINO_OPERACAO")]
        public int NumeroDestinoOperacao { get; set; }
        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }
        [Column(Name = "VL_ICMS_ST_DESONERADO")]
        public decimal ValorIcmsStDesonerado { get; set; }
        [Column(Name = "VL_ICMS_TOTAL_UF_DEST")]
        public decimal ValorIcmsTotalUfDestino { get; set; }
        [Column(Name = "VL_TOTAL_COMISSAO")]
        public decimal ValorTotalComissao { get; set; }
        [Column(Name = "DS_ID_RETORNO_API_NFSE_DINAMICA")]
        public string IdEmissaoNfseDinamica { get; set; }
        [Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }
        /// <summary>
        /// Computed origin that is never stored, because it has only the Campo ignore marker.
        /// </summary>
        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento
        {
            // A positive CodigoPedido gives Pedido, so for example 15 gives Pedido. Both 0 and
            // null give NotaFiscal, because the lifted comparison null > 0 evaluates to false.
            get => this.CodigoPedido > 0 ? OrigemPagamento.Pedido : OrigemPagamento.NotaFiscal;
            // The empty setter discards any assigned value, so the property always follows
            // CodigoPedido.
            set { }
        }

        /// <summary>
        /// Header totals for FUST and FUNTTEL; NotaFiscalItem carries the matching per-item rate,
        /// base and value columns.
        /// </summary>
        [Column(Name = "VL_FUST")]
        public decimal ValorTotalFust { get; set; }
        [Column(Name = "VL_FUNTTEL")]
        public decimal ValorTotalFunttel { get; set; }
    }
}
