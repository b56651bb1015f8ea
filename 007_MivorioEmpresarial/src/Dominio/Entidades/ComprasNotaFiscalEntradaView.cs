/*
 * Maps rows of SEL_COMPRAS_NOTAFISCAL_ENTRADA onto ComprasNotaFiscalEntradaView for reading
 * through LINQ to SQL. It repeats many column names of the table mapped by
 * ComprasNotaFiscalEntrada and adds text columns such as DS_FORNECEDOR, DS_FILIAL and DS_STATUS
 * next to their code columns. It also adds fields such as NR_CPFCNPJ_FORNECEDOR and
 * NR_CPFCNPJ_FILIAL, so one query returns codes together with their descriptions. The two classes
 * are independent: no property of one is derived from the other, and a column added to one type
 * appears in the other only when it is declared there as well.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No member here sets IsPrimaryKey, so LINQ to SQL treats the type as having no identity. Rows
    /// can be queried, but the DataContext will not track them or submit inserts, updates or
    /// deletes for this type.
    /// </summary>
    [Table(Name = "SEL_COMPRAS_NOTAFISCAL_ENTRADA")]
    public class ComprasNotaFiscalEntradaView
    {
        #region Atributos
        /// <summary>
        /// CD_ENTRADA has the same column name as the key of ComprasNotaFiscalEntrada, but here it
        /// plays no key role. With no identity, two rows with equal cdEntrada are returned as two
        /// separate objects rather than one cached instance.
        /// </summary>
        [Column(Name = "CD_ENTRADA")]
        public int cdEntrada { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FORNECEDOR")]
        public int cdFornecedor { get; set; }
        /// <summary>
        /// Each Nullable code column, such as cdTransportador, loads null for a NULL value. Its
        /// paired string, dsTransportador, likewise loads null for NULL, so both need a null check
        /// before use.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public Nullable<int> cdTransportador { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int cdCarteira { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }
        [Column(Name = "CD_FRETE")]
        public int cdFrete { get; set; }
        [Column(Name = "CD_SINTEGRA")]
        public int cdSintegra { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        /// <summary>
        /// A NULL in any of these non-nullable DateTime columns cannot be materialized and makes
        /// the query fail. Among the dates in this type, only dtRecebimentoNf is declared nullable.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }
        [Column(Name = "DT_ENTRADA")]
        public DateTime dtEntrada { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string dsEspecie { get; set; }
        [Column(Name = "DS_SERIE")]
        public string dsSerie { get; set; }
        [Column(Name = "DS_SUBSERIE")]
        public string dsSubserie { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string nrDocumento { get; set; }
        [Column(Name = "NR_PARCELAS")]
        public Nullable<int> nrParcelas { get; set; }
        [Column(Name = "NR_CHAVE_NFE")]
        public string nrChaveNfe { get; set; }
        /// <summary>
        /// Decimal columns keep exact base-10 values, so sums of these amounts pick up no binary
        /// rounding. nrQuantidade, further down, is the float exception.
        /// </summary>
        [Column(Name = "VL_FRETEAP")]
        public decimal vlFreteap { get; set; }
        [Column(Name = "VL_FRETENF")]
        public decimal vlFretenf { get; set; }
        [Column(Name = "VL_SEGURO")]
        public decimal vlSeguro { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal vlOutras { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal vlDesconto { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal vlBaseIcms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal vlBaseIcmsSubst { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public decimal vlFunrural { get; set; }
        [Column(Name = "Vl_ICMS")]
        public decimal vlIcms { get; set; }
        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal vlIcmsSubst { get; set; }
        [Column(Name = "Vl_IPI")]
        public decimal vlIpi { get; set; }
        [Column(Name = "VL_MATERIAIS")]
        public decimal vlMateriais { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }
        [Column(Name = "X_GEROU_PARCELAS")]
        public bool xGerouParcelas { get; set; }
        /// <summary>
        /// These DS_ text columns, and later ones such as DS_MENSAGEM and DS_STATUS, have no
        /// property on ComprasNotaFiscalEntrada. They can only be read through this type.
        /// </summary>
        [Column(Name = "DS_FILIAL")]
        public string dsFilial { get; set; }
        [Column(Name = "DS_EMPRESA")]
        public string dsEmpresa { get; set; }
        [Column(Name = "DS_FORNECEDOR")]
        public string dsFornecedor { get; set; }
        [Column(Name = "DS_TRANSPORTADOR")]
        public string dsTransportador { get; set; }
        [Column(Name = "DS_CARTEIRA")]
        public string dsCarteira { get; set; }
        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public string dsFormaPagamento { get; set; }
        [Column(Name = "DS_SINTEGRA")]
        public string dsSintegra { get; set; }
        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }
        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }
        [Column(Name = "DS_CIDADE")]
        public string dsCidade { get; set; }
        [Column(Name = "DS_UF")]
        public string dsUf { get; set; }
        [Column(Name = "NR_ITENS")]
        public int nrItens { get; set; }
        [Column(Name = "CD_ORDEM_COMPRA")]
        public Nullable<int> cdOrdemCompra { get; set; }
        [Column(Name = "CD_LISTA_SERVICO")]
        public Nullable<int> cdListaServico { get; set; }
        [Column(Name = "DS_LISTA_SERVICO")]
        public string dsListaServico { get; set; }
        [Column(Name = "NR_CPFCNPJ_FORNECEDOR")]
        public string nrCpfcnpjFornecedor { get; set; }
        [Column(Name = "CD_MENSAGEM")]
        public Nullable<int> cdMensagem { get; set; }
        [Column(Name = "DS_MENSAGEM")]
        public string dsMensagem { get; set; }
        [Column(Name = "DS_FRETE")]
        public string dsFrete { get; set; }
        [Column(Name = "DT_RECEBIMENTO_NF")]
        public Nullable<DateTime> dtRecebimentoNf { get; set; }
        [Column(Name = "CD_FORNECEDOR_DESTINO_FRETE")]
        public Nullable<int> cdFornecedorDestinoFrete { get; set; }
        [Column(Name = "DS_FORNECEDOR_DESTINO_FRETE")]
        public string dsFornecedorDestinoFrete { get; set; }
        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }
        [Column(Name = "DS_STATUS")]
        public string dsStatus { get; set; }
        [Column(Name = "NR_PLACA")]
        public string nrPlaca { get; set; }
        [Column(Name = "CD_MOEDA")]
        public Nullable<int> cdMoeda { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal vlCotacao { get; set; }
        [Column(Name = "DS_MOEDA")]
        public string dsMoeda { get; set; }
        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal vlDescontoItens { get; set; }
        [Column(Name = "AL_ICMS_FRETEAP")]
        public decimal alIcmsFreteap { get; set; }
        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal vlOutrasDespesas { get; set; }
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public Nullable<Int64> cdChaveMivorioTributario { get; set; }
        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int cdStatusIntegracaoMivorio { get; set; }
        [Column(Name = "NR_IE_FORNECEDOR")]
        public string nrIeFornecedor { get; set; }
        [Column(Name = "DS_CIDADE_FORNECEDOR")]
        public string dsCidadeFornecedor { get; set; }
        [Column(Name = "DS_UF_FORNECEDOR")]
        public string dsUfFornecedor { get; set; }
        [Column(Name = "NR_TELEFONE_FORNECEDOR")]
        public string nrTelefoneFornecedor { get; set; }
        /// <summary>
        /// The edit-lock columns are read-only here, like every property of this type. Setting them
        /// on a view object changes nothing in the database.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public Nullable<int> nrRegistroBloqueadoEdicao { get; set; }
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public Nullable<int> cdUsuarioEditandoRegistro { get; set; }
        [Column(Name = "NR_CPFCNPJ_FILIAL")]
        public string nrCpfcnpjFilial { get; set; }
        [Column(Name = "DS_EMAIL_FORNECEDOR")]
        public string dsEmailFornecedor { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public Nullable<int> cdOrigemDados { get; set; }
        [Column(Name = "NR_NSU_NFE")]
        public string nrNsuNfe { get; set; }
        [Column(Name = "CD_PORTADOR")]
        public Nullable<int> cdPortador { get; set; }
        [Column(Name = "DS_PORTADOR")]
        public string dsPortador { get; set; }
        [Column(Name = "CD_TIPODOCUMENTO")]
        public Nullable<int> cdTipodocumento { get; set; }
        [Column(Name = "CD_NOTA_FATURAMENTO_DEVOLUCAO")]
        public Nullable<int> cdNotaFaturamentoDevolucao { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA_DEVOLUCAO")]
        public Nullable<int> cdNotaEmitidaDevolucao { get; set; }
        /// <summary>
        /// X_IMPORTAR is typed int rather than bool, so code reading it compares numbers and never
        /// gets a boolean directly.
        /// </summary>
        [Column(Name = "X_IMPORTAR")]
        public int xImportar { get; set; }
        /// <summary>
        /// nrQuantidade is float here as in ComprasNotaFiscalEntrada, so both types share the same
        /// seven-digit precision and copying between them needs no conversion.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public float nrQuantidade { get; set; }
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal nrPesoBruto { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal nrPesoLiquido { get; set; }
        /// <summary>
        /// CD_NF_DEVOLVIDA exists only on this type, since ComprasNotaFiscalEntrada has no property
        /// for it.
        /// </summary>
        [Column(Name = "CD_NF_DEVOLVIDA")]
        public Nullable<int> cdNfDevolvida { get; set; }
        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public string nrOrdemCarregamento { get; set; }
        [Column(Name = "DS_FANTASIA_FORNECEDOR")]
        public string dsFantasiaFornecedor { get; set; }
        [Column(Name = "NR_TIPO_CTE")]
        public int nrTipoCte { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public Nullable<int> cdTabelaContabil { get; set; }
        [Column(Name = "DS_TABELA_CONTABIL")]
        public string dsTabelaContabil { get; set; }
        /// <summary>
        /// xEntregaFutura is the last mapped column. NR_TIPO_ENTREGA_FUTURA, which
        /// ComprasNotaFiscalEntrada maps, has no property here, so LINQ queries over this type
        /// cannot filter or project by it.
        /// </summary>
        [Column(Name = "X_ENTREGA_FUTURA")]
        public Nullable<bool> xEntregaFutura { get; set; }
        #endregion
    }
}
