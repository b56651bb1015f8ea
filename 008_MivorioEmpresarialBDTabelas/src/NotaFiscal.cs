/*
 * Maps one billing note row to an object for LinqToDB. Column properties carry identifiers, dates,
 * totals, tax amounts, electronic note protocols, and stored XML and PDF payloads. Properties
 * marked to skip fetch, insert and update are never loaded or saved by the mapping and hold only
 * what code assigns in memory. Associations join the note to its product and service items, its
 * customer, that customer's registrations, its branch, serial numbers, order, API integration
 * record, DANFE data and the customer's API link. They stay unloaded unless a query asks for them.
 * The customer API link is built from a custom query expression rather than from plain key
 * equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;
using StatusNfse = Mivorio.Empresarial.BD.Enumeradores.StatusNfse;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Each instance stands for one row of this table. Entity inserts and updates write every
    /// column property that is not marked to skip them.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO")]
    public class NotaFiscal : TabelaBase, ILancamentoFiscal, Ifiltros
    {
        /// <summary>
        /// This is the only primary-key column. LinqToDB builds the WHERE clause of entity updates
        /// and deletes from this column alone.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        [Column(Name = "CD_SERIE")]
        public int? CodigoSerie { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerieNotaFiscal { get; set; }

        [Column(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }

        [Column(Name = "CD_INTERMEDIARIO_SERVICO")]
        public int? CodigoIntermediarioServico { get; set; }

        /// <summary>
        /// This is non-nullable, unlike most of the other code columns here. An unassigned object
        /// writes 0 on insert.
        /// </summary>
        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        /// <summary>
        /// Stored as the enum's underlying number unless the enum maps its members to other
        /// database values.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabelaPreco { get; set; }

        /// <summary>
        /// Not a table column. It is skipped on fetch, insert and update, so a reloaded note always
        /// comes back with 0 here whatever was set before.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Same as PercentualDesconto: it exists only in memory and is never persisted by the
        /// mapping.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoStatusSituacao { get; set; }

        /// <summary>
        /// This item list lives only in memory behind the stock-item interface. It is separate from
        /// NotasFiscaisItens, which is the association that loads item rows from the table.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        /// <summary>
        /// Nullable. A note without an order keeps NULL here, which leaves the PedidoMercos
        /// association with no key value to match.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public int? CodigoPedido { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE_CANCELAMENTO")]
        public DateTime? DataProtocoloNfeCancelamento { get; set; }
        
        /// <summary>
        /// Initialized to the clock time at construction; loading a row or a caller assignment
        /// replaces it.
        /// </summary>
        [Column(Name = "DT_EMISSAO_NFSE")]
        public DateTime DateTime { get; set; } = DateTime.Now;

        /// <summary>
        /// Same as above: starts at the construction time of the object, and loading a row or a
        /// caller assignment replaces it.
        /// </summary>
        [Column(Name = "DT_PROTOCOLO_NFSE")]
        public DateTime DataProtocolo { get; set; } = DateTime.Now;

        [Column(Name = "DT_COMPETENCIA")]
        public DateTime? DataCompetencia { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "DS_ID_RETORNO_TECNOSPEED")]
        public string IdRetornoTecnoSpeed { get; set; }

        /// <summary>
        /// Nullable long, so the NFS-e number stays NULL until one is stored.
        /// </summary>
        [Column(Name = "NR_NUMERO_NFSE")]
        public long? NumeroNFSe { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_BASE_CBS")]
        public decimal ValorBaseCbs { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL")]
        public decimal ValorIbsMunicipal { get; set; }

        [Column(Name = "VL_DIFERIMENTO_IBS_MUNICIPAL")]
        public decimal ValorDiferimentoIbsMunicipal { get; set; }

        [Column(Name = "VL_DIFERIMENTO_IBS_ESTADUAL")]
        public decimal ValorDiferimentoIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL")]
        public decimal ValorIbsEstadual { get; set; }

        [Column(Name = "VL_DIFERIMENTO_CBS")]
        public decimal ValorDiferimentoCbs { get; set; }

        [Column(Name = "VL_CBS")]
        public decimal ValorCbs { get; set; }
        
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_OUTRAS_DEDUCOES")]
        public decimal ValorOutrasDeducoes { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "VL_IMPOSTO_RETIDO_SERVICOS")]
        public decimal ValorRetencoesServicos { get; set; }

        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public decimal ValorRetencoesProdutos { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPIS { get;  set; }

        [Column(Name = "VL_PIS_SERVICOS")]
        public decimal ValorPISServicos { get; set; }

        [Column(Name = "Vl_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "Vl_CSLL")]
        public decimal ValorCsll { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorConfins { get; set; }
        
        [Column(Name = "VL_COFINS_SERVICOS")]
        public decimal ValorConfinsServicos { get; set; }
        
        [Column(Name = "CD_MUNICIPIO_SERVICO")]
        public int? CodigoMunicipioServico { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_SERVICOS")]
        public decimal ValorDescontoServicos { get; set; }

        [Column(Name = "PR_DESCONTO_FINANCEIRO")]
        public decimal PercentualDescontoFinanceiro { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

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

        [Column(Name = "VL_TRIBUTOS_NF_ESTADUAL")]
        public decimal ValorTributosNfeEstadual { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_FEDERAL")]
        public decimal ValorTributosNfeFederal { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_MUNICIPAL")]
        public decimal ValorTributosNfeMunicipal { get; set; }
        
        [Column(Name = "CD_STATUS_NFSE")]
        public StatusNfse StatusNfse { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFSE")]
        public string Protocolo { get; set; }
        
        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string NumeroProtocoloNfe { get; set; }

        [Column(Name = "NR_LOTE_NFSE")]
        public string NumeroLote { get; set; }

        [Column(Name = "DS_VERIFICACAO_NFSE")]
        public string CodigoVerificador { get; set; }

        /// <summary>
        /// Raw bytes. The mapping applies no text encoding, so readers must decode the XML
        /// themselves.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] Xml { get; set; }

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

        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public int? CodigoOrcamento { get; set; }

        [Column(Name="NR_CHAVE_NFE")]
        public string ChaveEletronica { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public int? CodigoStatusNfeRetorno { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string DescricaoStatusRetornoNfe { get; set; }

        [Column(Name = "IM_JSON_ENVIO_NFSE")]
        public string JsonEnvioNfse { get; set; }

        /// <summary>
        /// This has no Column attribute. Under LinqToDB's default for Table classes it is not
        /// mapped, so its value is never read from or written to the row.
        /// </summary>
        public int? CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Starts false on new objects, so an insert without an explicit assignment stores false in
        /// this column.
        /// </summary>
        [Column(Name = "X_FATURAMENTO_AUTORIZADO")]
        public bool FaturamentoAutorizado { get; set; } = false;

        [Column(Name = "DT_GERACAO_NSU")]
        public DateTime? DataGeracaoNsu { get; set; }

        /// <summary>
        /// The tax amounts start at zero here and in ValorIRRF. An insert without an assignment
        /// therefore writes 0 rather than NULL or a database default.
        /// </summary>
        [Column(Name = "VL_INSS")]
        public decimal ValorINSS { get; set; } = 0.0M;

        [Column(Name = "VL_IRRF")]
        public decimal ValorIRRF { get; set; } = 0.0M;

        /// <summary>
        /// Like CodigoTipoDocumento, this has no mapping attribute and is distinct from the mapped
        /// Entidade association. StatusRetornoNFe below is likewise unmapped.
        /// </summary>
        public Entidade Cliente { get; set; }
        
        public string StatusRetornoNFe { get; set; }

        /// <summary>
        /// Reads the same CD_SERIE_NF column as CodigoSerieNotaFiscal, but as text. Because it is
        /// skipped on insert and update, only CodigoSerieNotaFiscal ever writes that column.
        /// </summary>
        [Column(Name = "CD_SERIE_NF", SkipOnInsert = true, SkipOnUpdate = true)]
        public string CodigoSerieNota { get; set; }

        [Column(Name = "DS_ID_RETORNO_API_NFSE_DINAMICA")]
        public string IdEmissaoNfseDinamica { get; set; }

        [Column(Name = "IM_PDF_NFSE")]
        public byte[] PdfNfse { get; set; }

        [Column(Name = "CD_INTERMEDIADOR_PAGAMENTO")]
        public int? CodigoIntermediadorPagamento { get; set; }

        [Column(Name = "NR_TIPO_MDIC")]
        public int NumeroTipoMdic { get; set; }

        [Column(Name = "NR_DECLARACAO_IMPORTACAO")]
        public string NumeroDeclaracaoImportacao { get; set; }

        [Column(Name = "NR_REGISTRO_EXPORTACAO")]
        public string NumeroRegistroExportacao { get; set; }

        [Column(Name = "NR_EXTENSAO_OBJETO")]
        public string NumeroExtensaoObjeto { get; set; }

        [Column(Name = "NR_POSTES")]
        public int NumeroPostes { get; set; }

        [Column(Name = "NR_MODO_PRESTACAO")]
        public int NumeroModoPrestacao { get; set; }

        [Column(Name = "NR_VINCULO_PRESTACAO")]
        public int NumeroVinculoPrestacao { get; set; }

        [Column(Name = "NR_TIPO_FOMENTO_PRESTADOR")]
        public string NumeroTipoFomentoPrestador { get; set; }

        [Column(Name = "NR_TIPO_FOMENTO_TOMADOR")]
        public string NumeroTipoFomentoTomador { get; set; }

        [Column(Name = "NR_TIPO_MOVIMENTACAO_BENS")]
        public int NumeroTipoMovimentacaoBens { get; set; }

        [Column(Name = "NR_CATEGORIA_SERVICO")]
        public int NumeroCategoriaServico { get; set; }

        [Column(Name = "NR_TIPO_OBJETO")]
        public int NumeroTipoObjeto { get; set; }

        [Column(Name = "NR_RECIBO_NFE")]
        public string NumeroReciboNfe { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE")]
        public int NumeroFinalidadeNfe { get; set; }

        [Column(Name = "NR_TIPO_FINALIDADE_NFE")]
        public int NumeroTipoFinalidadeNfe { get; set; }

        
        /// <summary>
        /// One-to-many: every item row whose CodigoLancamento equals this note's Codigo. The list
        /// stays null unless the query loads it.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotaFiscalItens.CodigoLancamento))]
        public List<NotaFiscalItens> NotasFiscaisItens { get; set; }

        /// <summary>
        /// Service lines, joined the same way as the product items: by the note's Codigo against
        /// each row's CodigoLancamento.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotaFiscalServico.CodigoLancamento))]
        public List<NotaFiscalServico> NotasFiscaisServicos { get; set; }

        /// <summary>
        /// Customer row whose Codigo equals CodigoEntidade (CD_CLIENTE).
        /// </summary>
        [Association(ThisKey = nameof(CodigoEntidade), OtherKey = nameof(Tabelas.Entidade.Codigo))]
        public Entidade Entidade { get; set; }

        /// <summary>
        /// Keyed on the customer rather than on the note. Every note of the same customer therefore
        /// loads the same set of registrations.
        /// </summary>
        [Association(ThisKey = nameof(CodigoEntidade), OtherKey = nameof(RegistroArmamento.CodigoCliente))]
        public List<RegistroArmamento> RegistrosArmamentos { get; set; }

        /// <summary>
        /// Joined on CodigoFilial only; CodigoEmpresa takes no part in this join.
        /// </summary>
        [Association(ThisKey = nameof(CodigoFilial), OtherKey = nameof(Filial.Codigo))]
        public Filial Filial { get; set; }

        /// <summary>
        /// Single serial-number row whose CodigoLancamento matches this note's Codigo.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotaFiscalItemNumeroSerie.CodigoLancamento))]
        public NotaFiscalItemNumeroSerie NotaFiscalItemNumeroSerie { get; set; }

        /// <summary>
        /// Estado, Pais, Cidade and OrigemLancamento below are all skipped on fetch, insert and
        /// update. They hold only values assigned in memory and are empty after a plain load.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public Estado Estado { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]        
        public Pais Pais { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public Cidade Cidade { get; set; }

		[Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
		public Mivorio.Empresarial.Entities.Faturamento.OrigemPagamento OrigemLancamento { get; set; }

        /// <summary>
        /// PedidoBaixadoMercos row whose CodigoPedidoEmpresarial equals this note's CodigoPedido.
        /// </summary>
        [Association(ThisKey = nameof(CodigoPedido), OtherKey = nameof(PedidoBaixadoMercos.CodigoPedidoEmpresarial))]
        public PedidoBaixadoMercos PedidoMercos { get; set; }

        /// <summary>
        /// Integration record joined by the note's Codigo against its CodigoLancamento, loaded as a
        /// single object.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotasFiscaisIntegracoesApi.CodigoLancamento))]
        public NotasFiscaisIntegracoesApi NotasFiscaisIntegracoesApi { get; set; }

        /// <summary>
        /// DANFE record, joined by the note's Codigo the same way as the integration record.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotasFiscaisDanfe.CodigoLancamento))]
        public NotasFiscaisDanfe NotasFiscaisDanfe { get; set; }

        /// <summary>
        /// With QueryExpressionMethod set, LinqToDB builds this join from the expression that
        /// GetEntidadeIntegracaoApiQuery returns. ThisKey and OtherKey name only the customer
        /// columns, while the expression also matches CodigoEmpresa and CodigoFilial.
        /// </summary>
        [Association(ThisKey = nameof(CodigoEntidade), OtherKey = nameof(EntidadeIntegracaoApi.CodigoEntidade), QueryExpressionMethod = nameof(GetEntidadeIntegracaoApiQuery))]
        public EntidadeIntegracaoApi EntidadeIntegracaoApi { get; set; }

        /// <summary>
        /// O vínculo do cliente com a plataforma é guardado por empresa e filial, então a junção usa as duas além da entidade.
        /// </summary>
        public static Expression<Func<NotaFiscal, LinqToDB.IDataContext, IQueryable<EntidadeIntegracaoApi>>> GetEntidadeIntegracaoApiQuery()
            => (nota, db) => LinqToDB.DataExtensions.GetTable<EntidadeIntegracaoApi>(db).Where(entidade => entidade.CodigoEntidade == nota.CodigoEntidade
                && entidade.CodigoEmpresa == nota.CodigoEmpresa && entidade.CodigoFilial == nota.CodigoFilial);

        /// <summary>
        /// Non-nullable int, so it is inserted as 0 unless assigned. NumeroTipoMdic and the other
        /// NR_ int columns behave the same way.
        /// </summary>
        [Column(Name = "NR_IND_PRES")]
        public int IndicadorPresenca { get; set; }

        /// <summary>
        /// Plain bool, so an unassigned new note stores false.
        /// </summary>
        [Column(Name = "X_DISPENSADO_LICITACAO")]
        public bool DispensadoLicitacao { get; set; }

        [Column(Name = "NR_TIPO_OPERACAO_PUBLICO")]
        public int OperacaoEntePublico { get; set; }
	}
}
