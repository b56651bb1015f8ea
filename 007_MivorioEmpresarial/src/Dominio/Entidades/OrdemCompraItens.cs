/*
 * Maps a row of TBL_COMPRAS_ORDEM_COMPRA_ITENS for LINQ to SQL, with an identity built from three
 * key columns instead of one. It carries CD_ORDEM_COMPRA, the same column that is OrdemCompra's
 * key, but no association attribute links the two classes. Fetching the rows of one order
 * therefore means filtering or joining on cdOrdemCompra explicitly. Nothing is computed here:
 * quantities, rates, bases and tax amounts are stored as given, and this class does not keep them
 * consistent with each other.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_COMPRAS_ORDEM_COMPRA_ITENS")]
    public class OrdemCompraItens
    {
        /// <summary>
        /// This is the first of three key members. LINQ to SQL treats cdOrdemCompra, cdItem and
        /// cdId together as the row's identity, so updates and deletes target the row matching all
        /// three. Changing any of them on a tracked object makes SubmitChanges throw, because
        /// identity members may not change.
        /// </summary>
        [Column(Name = "CD_ORDEM_COMPRA", IsPrimaryKey = true)]
        public int cdOrdemCompra { get; set; }
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int cdItem { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string dsMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }
        /// <summary>
        /// The quantity is a decimal rather than an int, so fractional amounts are kept.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public decimal vlUnitario { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }
        [Column(Name = "AL_ICMS")]
        public decimal alIcms { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal alIpi { get; set; }
        [Column(Name = "AL_FUNRURAL")]
        public decimal alFunrural { get; set; }
        /// <summary>
        /// This is the third key member, declared apart from the other two, but the key is still
        /// the set of all three. It is not marked IsDbGenerated, so its value comes from the
        /// caller. Left at 0, it is inserted as 0, and a new row with all three keys at their
        /// defaults is keyed (0, 0, 0).
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }
        /// <summary>
        /// This nullable code loads a NULL as null. By contrast, the non-nullable int, decimal and
        /// DateTime properties make LINQ to SQL throw when their column holds NULL.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? cdCentroCusto { get; set; }
        [Column(Name = "PR_REDUCAO")]
        public decimal prReducao { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal vlUnitarioMoeda { get; set; }
        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal vlTotalMoeda { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal vlBaseIcms { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal vlBaseIpi { get; set; }
        [Column(Name = "VL_ICMS")]
        public decimal vlIcms { get; set; }
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal vlIcmsSubst { get; set; }
        [Column(Name = "VL_IPI")]
        public decimal vlIpi { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public decimal vlFunrural { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal vlFrete { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal vlOutras { get; set; }
        [Column(Name = "VL_CUSTO")]
        public decimal vlCusto { get; set; }
        [Column(Name = "VL_PIS")]
        public decimal vlPis { get; set; }
        [Column(Name = "VL_COFINS")]
        public decimal vlCofins { get; set; }
        [Column(Name = "PR_PIS")]
        public decimal prPis { get; set; }
        [Column(Name = "PR_COFINS")]
        public decimal prCofins { get; set; }
        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal nrMargemSituacaoTributaria { get; set; }
        [Column(Name = "VL_FRETEAP")]
        public decimal vlFreteap { get; set; }
        [Column(Name = "VL_FRETEAP_PIS")]
        public decimal vlFreteapPis { get; set; }
        [Column(Name = "VL_FRETEAP_COFINS")]
        public decimal vlFreteapCofins { get; set; }
        [Column(Name = "VL_FRETEAP_ICMS")]
        public decimal vlFreteapIcms { get; set; }
        [Column(Name = "AL_ICMS_SUBST")]
        public decimal alIcmsSubst { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal vlBaseIcmsSubst { get; set; }
        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public int? cdClassificacaoEntidade { get; set; }
        [Column(Name = "VL_BASE_PIS")]
        public decimal vlBasePis { get; set; }
        [Column(Name = "VL_BASE_COFINS")]
        public decimal vlBaseCofins { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? cdContaGerencial { get; set; }
        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? cdUnidadeConversao { get; set; }
        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal nrQuantidadeConvertida { get; set; }
        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal vlUnitarioConvertido { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal vlDesconto { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal prDesconto { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal vlDescontoItem { get; set; }
        [Column(Name = "CD_CME")]
        public int? cdCme { get; set; }
        [Column(Name = "DS_CME")]
        public string dsCme { get; set; }
        /// <summary>
        /// This is a string even though its prefix matches the int codes, so the column's text is
        /// kept exactly, including any leading zeros.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA")]
        public string cdSittributaria { get; set; }
        /// <summary>
        /// This is the only nullable date in the class. dtCadastro and dtAtualizacao are
        /// non-nullable and hold DateTime.MinValue when never set.
        /// </summary>
        [Column(Name = "DT_ENTREGA")]
        public DateTime? dtEntrega { get; set; }
        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? cdOrdemServico { get; set; }
    }
}
