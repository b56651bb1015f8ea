/*
 * Maps each row of TBL_NOTAS_EMITIDAS to an object for linq2db, implementing ILancamentoFiscal and
 * Ifiltros on top of TabelaBase. Most properties are plain read-write columns. Several columns are
 * mapped twice, once writable and once read-only under another type or name. A group of Column
 * attributes without a name is skipped on fetch, insert and update, so those values live only in
 * memory. Association properties link the note to its items, serial numbers, document type,
 * entity, branch and the entity's arms registrations through key pairs. linq2db fills these only
 * when a query asks for them, for example with LoadWith.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS")]
    public class OutrasNotasEmitidas : TabelaBase, ILancamentoFiscal, Ifiltros
    {
        /// <summary>
        /// Primary key skipped on insert and update, so the value must be produced on the database
        /// side, and an update locates the row by it without ever rewriting it.
        /// </summary>
        [Column(Name = "CD_NOTA", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int? CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Nullable links such as this one store NULL when the note has no related record;
        /// non-nullable codes like CodigoCarteira and CodigoFrete write 0 when left unset.
        /// </summary>
        [Column(Name = "CD_TRANSFERENCIA_PRODUTOR")]
        public int? CodigoTransferenciaProdutor { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }

        [Column(Name = "CD_CEREAIS")]
        public int? CodigoCereal { get; set; }

        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_STATUS_NFE")]
        public int StatusNfe { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Non-nullable, so a note that is not an import still writes 0 here rather than NULL.
        /// </summary>
        [Column(Name = "CD_DECLARACAO_IMPORTACAO")]
        public int CodigoDeclaracaoImportacao { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_ROYALTIE")]
        public decimal ValorRoyaltie { get; set; }

        [Column(Name = "VL_SENAR")]
        public decimal ValorSenar { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_II")]
        public decimal ValorImportacao { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        /// <summary>
        /// The writable mapping of CD_SERIE_NF as a nullable int; CodigoSerieNota reads the same
        /// column back as text and is never written.
        /// </summary>
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerie { get; set; }
        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public decimal ValorRetencoesProdutos { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPIS { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorConfins { get; set; }

        [Column(Name = "DS_MARCA")]
        public string Marca { get; set; }

        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        [Column(Name = "NR_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        /// <summary>
        /// A Column attribute with no name plus all three skips: linq2db neither reads nor writes
        /// this property, so it only carries a value that a caller sets.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public int? CodigoUnidadeProdutiva { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal ValorBaseFunrural { get; set; }

        [Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string NumeroProtocoloNfe { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_ICMS_ST_DESONERADO")]
        public decimal ValorIcmsStDesonerado { get; set; }

        [Column(Name = "CD_MENSAGEM")]
        public int? CodigoObservacao { get; set; }

        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO_IMPORTADA")]
        public int? CodigoNotaFaturamentoImportada { get; set; }

        [Column(Name = "CD_NOTA_ENTRADA_IMPORTADA")]
        public int? CodigoNotaEntradaImportada { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public int? CodigoStatusNfeRetorno { get; set; }

        [Column(Name = "DT_GERACAO_NSU")]
        public DateTime? DataGeracaoNsu { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE_CANCELAMENTO")]
        public DateTime? DataProtocoloNfeCancelamento { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int? CodigoPedido { get; set; }

        /// <summary>
        /// Not persisted; like CodigoStatusSituacao and Itens below, it has no column name and is
        /// skipped on fetch, insert and update.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public decimal PercentualDesconto { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoStatusSituacao { get; set; }

        /// <summary>
        /// The in-memory item list; the persisted items come from the OutrasNotasItens association
        /// instead.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; }

        /// <summary>
        /// Same column as Codigo, read-only, so a fetched note has CodigoNota equal to Codigo, for
        /// example 37 and 37; writes go only through Codigo.
        /// </summary>
        [Column(Name = "CD_NOTA", SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_NOTA_IMPORTADA", SkipOnInsert = true, SkipOnUpdate = true)]
        public int? CodigoNotaImportada { get; set; }

        /// <summary>
        /// Read-only string view of CD_SERIE_NF; assigning it has no effect on saves, because
        /// CodigoSerie is the property that writes the column.
        /// </summary>
        [Column(Name = "CD_SERIE_NF", SkipOnInsert = true, SkipOnUpdate = true)]
        public string CodigoSerieNota { get; set; }

        /// <summary>
        /// Raw bytes of the stored XML, loaded with every full-entity fetch and sent in full on
        /// each update.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] Xml { get; set; } 

        [Column(Name = "CD_ORDEM_SERVICO_ENTRADA")]
        public int? CodigoOrdemServicoEntrada { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public int? CodigoOrcamento { get; set; }

        /// <summary>
        /// Flag paired with CodigoEntidadeIntermediador; the flag is a non-null bool, while the
        /// intermediary code may be NULL.
        /// </summary>
        [Column(Name = "X_INTERMEDIADOR_MARKETPLACE")]
        public bool IntermediadorMarketplace { get; set; }

        [Column(Name = "CD_ENTIDADE_INTERMEDIADOR")]
        public int? CodigoEntidadeIntermediador { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE")]
        public EOutrasNotasFinalidadeNfe NumeroFinalidadeNfe { get; set; }

        [Column(Name = "NR_TIPO_NFE")]
        public EOutrasNotasTipoNfe NumeroTipoNfe { get; set; }

        /// <summary>
        /// Date and time of exit sit in two separate nullable DateTime columns, so each can be set
        /// or NULL on its own.
        /// </summary>
        [Column(Name = "DT_SAIDA")]
        public DateTime? DataSaida { get; set; }

        [Column(Name = "HR_SAIDA")]
        public DateTime? HoraSaida { get; set; }

        [Column(Name = "NR_IND_PRES")]
        public EOutrasNotasIndicadorPresenca NumeroIndicadorPresenca { get; set; }

        [Column(Name = "NR_DESTINO_OPERACAO")]
        public EOutrasNotasDestinoOperacao NumeroDestinoOperacao { get; set; }

        [Column(Name = "NR_FINALIDADE_CONSUMO")]
        public EOutrasNotasFinalidadeConsumo NumeroFinalidadeConsumo { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        [Column(Name = "NR_FINALIDADE_NFCOM")]
        public int NumeroFinalidadeNFCom { get; set; }

        [Column(Name = "NR_MOTIVOSUBSTITUICAO_NFCOM")]
        public int NumeroMotivoSubstituicaoNFCom { get; set; }

        [Column(Name = "VL_FUST")]
        public decimal ValorTotalFust { get; set; }

        [Column(Name = "VL_FUNTTEL")]
        public decimal ValorTotalFunttel { get; set; }

        [Column(Name = "CD_INTERMEDIADOR_PAGAMENTO")]
        public int? CodigoIntermediadorPagamento { get; set; }

        [Column(Name = "NR_RECIBO_NFE")]
        public string NumeroReciboNfe { get; set; }

        /// <summary>
        /// One-to-many link from this note's Codigo to the items' CodigoNota; it stays null unless
        /// the query loads it.
        /// </summary>
        [Association(ThisKey ="Codigo",OtherKey ="CodigoNota" )]
        public List<OutrasNotasItens> OutrasNotasItens { get; set; }

        /// <summary>
        /// Many-to-one link through the nullable CodigoTipoDocumento, so a note with NULL there
        /// matches no document type and the property stays null even when it is loaded.
        /// </summary>
        [Association(ThisKey = "CodigoTipoDocumento", OtherKey = "Codigo")]
        public TipoDocumento TipoDocumento { get; set; }

        [Association(ThisKey = "CodigoEntidade", OtherKey = "Codigo")]
        public Entidade Entidade { get; set; }

        /// <summary>
        /// Keyed by the note's entity, not by the note, so every note for the same entity gets the
        /// same registration list.
        /// </summary>
        [Association(ThisKey = "CodigoEntidade", OtherKey = "CodigoCliente")]
        public List<RegistroArmamento> RegistrosArmamentos { get; set; }

        [Association(ThisKey = "CodigoFilial", OtherKey = "Codigo")]
        public Filial Filial { get; set; }

        /// <summary>
        /// Single-object link on the same key pair as the item list, joining this note's Codigo to
        /// CodigoNota in the serial-number table.
        /// </summary>
        [Association(ThisKey = "Codigo", OtherKey = "CodigoNota")]
        public OutrasNotasItensNumeroSerie OutrasNotasItemNumeroSerie { get; set; }


        /// <summary>
        /// No Column attribute, so this class gives it no column name; the persisted series is
        /// CodigoSerie on CD_SERIE_NF.
        /// </summary>
        public int? CodigoSerieNotaFiscal { get; set; }

        [Column(Name = "X_DISPENSADO_LICITACAO")]
        public bool DispensadoLicitacao { get; set; }

        /// <summary>
        /// Non-nullable int, so a note that is not for a public entity writes 0 here.
        /// </summary>
        [Column(Name = "NR_TIPO_OPERACAO_PUBLICO")]
        public int OperacaoEntePublico { get; set; }
    }
}
