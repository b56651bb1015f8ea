/*
 * Maps one row of the TBL_COMPRAS_NOTAFISCAL_ENTRADA table onto a plain class through LINQ to SQL
 * attributes, so a DataContext can read, insert, update and delete rows as
 * ComprasNotaFiscalEntrada objects. Each public property carries a Column attribute naming its
 * column, and only attributed members take part in the mapping. The class holds no behaviour or
 * shared state. The CLR type of each property decides how a NULL from the database is handled,
 * which is why some properties are Nullable and others are not.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// The Table attribute binds the class to this table name. Changing the string points every
    /// query and every change submission at a different table, while renaming the class does not.
    /// </summary>
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA")]
    public class ComprasNotaFiscalEntrada
    {
        /// <summary>
        /// cdEntrada is the only primary-key member, so the DataContext uses it alone to identify,
        /// track and locate rows for update and delete. It is not marked IsDbGenerated, so the
        /// value set on the object is what gets inserted, and a new instance left at 0 inserts 0.
        /// With no IsVersion member and no UpdateCheck setting, every mapped column defaults to
        /// UpdateCheck.Always. Each one is then compared against its original value in the WHERE
        /// clause of an update.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int cdEntrada { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_FORNECEDOR")]
        public int cdFornecedor { get; set; }
        /// <summary>
        /// Nullable&lt;int&gt; lets a NULL in CD_TRANSPORTADOR load as null. Properties typed as
        /// plain int, such as cdCarteira, cannot be materialized from a NULL column, and they are
        /// written as 0 when left unset on a new object.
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
        /// Non-nullable DateTime properties start at DateTime.MinValue on a new object, and that
        /// value is sent on insert unless assigned first. dtRecebimentoNf and dtHoraLcto are the
        /// only nullable date columns in this class.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }
        [Column(Name = "DT_ENTRADA")]
        public DateTime dtEntrada { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        /// <summary>
        /// String properties carry no length or null constraint on the C# side. Any limit comes
        /// from the column definition and surfaces only when changes are submitted.
        /// </summary>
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
        [Column(Name = "NR_ITENS")]
        public int nrItens { get; set; }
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
        [Column(Name = "VL_BASE_IPI")]
        public decimal vlBaseIpi { get; set; }
        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal vlBaseFunrural { get; set; }
        /// <summary>
        /// bool properties map true and false directly. Unlike xEntregaFutura further down, they
        /// cannot represent a NULL column value.
        /// </summary>
        [Column(Name = "X_GEROU_PARCELAS")]
        public bool xGerouParcelas { get; set; }
        [Column(Name = "CD_ORDEM_COMPRA")]
        public Nullable<int> cdOrdemCompra { get; set; }
        [Column(Name = "CD_LISTA_SERVICO")]
        public Nullable<int> cdListaServico { get; set; }
        [Column(Name = "CD_MENSAGEM")]
        public Nullable<int> cdMensagem { get; set; }
        [Column(Name = "VL_PIS")]
        public decimal vlPis { get; set; }
        [Column(Name = "VL_COFINS")]
        public decimal vlCofins { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA")]
        public Nullable<int> cdNotaEmitida { get; set; }
        [Column(Name = "DT_RECEBIMENTO_NF")]
        public Nullable<DateTime> dtRecebimentoNf { get; set; }
        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal vlDescontoItens { get; set; }
        [Column(Name = "CD_FORNECEDOR_DESTINO_FRETE")]
        public Nullable<int> cdFornecedorDestinoFrete { get; set; }
        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }
        [Column(Name = "NR_PLACA")]
        public string nrPlaca { get; set; }
        /// <summary>
        /// Nullable&lt;Int64&gt; allows key values beyond the int range, up to
        /// 9,223,372,036,854,775,807, and null when the column is NULL.
        /// </summary>
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public Nullable<Int64> cdChaveMivorioTributario { get; set; }
        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int cdStatusIntegracaoMivorio { get; set; }
        [Column(Name = "CD_MOEDA")]
        public Nullable<int> cdMoeda { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal vlCotacao { get; set; }
        [Column(Name = "AL_ICMS_FRETEAP")]
        public decimal alIcmsFreteap { get; set; }
        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal vlOutrasDespesas { get; set; }
        [Column(Name = "CD_NOTA_FATURAMENTO_DEVOLUCAO")]
        public Nullable<int> cdNotaFaturamentoDevolucao { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA_DEVOLUCAO")]
        public Nullable<int> cdNotaEmitidaDevolucao { get; set; }
        [Column(Name = "X_CONFERIDO")]
        public bool xConferido { get; set; }
        [Column(Name = "VL_TOTAL_ST_GUIA")]
        public decimal vlTotalStGuia { get; set; }
        [Column(Name = "CD_OBRA")]
        public Nullable<int> cdObra { get; set; }
        [Column(Name = "CD_IMPORTACAO")]
        public Nullable<int> cdImportacao { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public Nullable<int> cdOrigemDados { get; set; }
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public Nullable<int> nrRegistroBloqueadoEdicao { get; set; }
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public Nullable<int> cdUsuarioEditandoRegistro { get; set; }
        [Column(Name = "X_GRAVOU_XML_FTP")]
        public bool xGravouXmlFtp { get; set; }
        [Column(Name = "CD_ESTADO_CONSUMO_MATERIAL")]
        public Nullable<int> cdEstadoConsumoMaterial { get; set; }
        [Column(Name = "NR_NSU_NFE")]
        public string nrNsuNfe { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public Nullable<int> cdLancamentoOrigem { get; set; } 
        [Column(Name = "VL_ICMS_ST_GNRE")]
        public decimal vlIcmsStGnre { get; set; }
        [Column(Name = "VL_BASE_ICMS_ST_GNRE")]
        public decimal vlBaseIcmsStGnre { get; set; }
        [Column(Name = "CD_PORTADOR")]
        public Nullable<int> cdPortador { get; set; }
        [Column(Name = "VL_ICMS_SUBST_GRADE")]
        public decimal vlIcmsSubstGrade { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST_GRADE")]
        public decimal vlBaseIcmsSubstGrade { get; set; }
        [Column(Name = "CD_TIPODOCUMENTO")]
        public Nullable<int> cdTipodocumento { get; set; }
        /// <summary>
        /// nrQuantidade is a single-precision float, unlike the decimal weight and value columns,
        /// so it keeps only about seven significant digits. For example, 16777217 is stored as
        /// 16777216.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public float nrQuantidade { get; set; }
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal nrPesoBruto { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal nrPesoLiquido { get; set; }
        [Column(Name = "VL_ICMS_SUBST_NAO_SOMAR_TOTAL_NF")]
        public decimal vlIcmsSubstNaoSomarTotalNf { get; set; }
        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public string nrOrdemCarregamento { get; set; }
        /// <summary>
        /// DateTime? is the same type as the Nullable&lt;DateTime&gt; used above, and both forms
        /// map a NULL column to null.
        /// </summary>
        [Column(Name = "DT_HORA_LCTO")]
        public DateTime? dtHoraLcto { get; set; }
        [Column(Name = "NR_TIPO_CTE")]
        public int nrTipoCte { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public Nullable<int> cdTabelaContabil { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; gives three states: true, false, and null when X_ENTREGA_FUTURA is
        /// NULL. Readers must handle the null case separately from false.
        /// </summary>
        [Column(Name = "X_ENTREGA_FUTURA")]
        public Nullable<bool> xEntregaFutura { get; set; }
        [Column(Name = "NR_TIPO_ENTREGA_FUTURA")]
        public Nullable<int> nrTipoEntregaFutura { get; set; }
    }
}
