/*
 * Maps TMP_NFCE_IMPORTAR_ITENS, the staged lines of an NFC-e import. Each row holds one item with
 * its code, description, barcode, NCM, unit and CFOP, its quantity and values, the local material,
 * CME and unit conversion chosen for it, and its ICMS, PIS, COFINS and IBS/CBS figures. Lines are
 * tied to their header only through shared NR_CHAVE_NFCE, CD_USUARIO and CD_FORNECEDOR values.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Temporarias
{
    [LinqToDB.Mapping.Table("TMP_NFCE_IMPORTAR_ITENS")]
    public class NfceImportarItens
    {
        /// <summary>
        /// CD_ID is a long generated by the database, because SkipOnInsert drops it from inserts.
        /// It is not marked as the key.
        /// </summary>
        [Column(Name = "CD_ID", SkipOnInsert = true)]
        public long CodigoId { get; set; }
        /// <summary>
        /// CD_FORNECEDOR is a non-nullable int here but nullable in the header table, so every line
        /// must be given a value even when its header holds NULL.
        /// </summary>
        [Column("CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }
        [Column("CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column("NR_CHAVE_NFCE")]
        public string NumeroChaveNfce { get; set; }
        [Column("CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// The material and barcode codes are strings, so leading zeros and letters survive.
        /// </summary>
        [Column("CD_MATERIAL")]
        public string CodigoMaterial { get; set; }
        [Column("DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column("CD_CODBARRA_XML")]
        public string CodigoCodbarraXml { get; set; }
        [Column("CD_NCM")]
        public string CodigoNcm { get; set; }
        [Column("DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        [Column("DS_CFOP")]
        public string DescricaoCfop { get; set; }
        /// <summary>
        /// Quantity and unit price set Scale 7, the total and discount set Scale 2, and the
        /// discount percentage sets Scale 4. These settings only shape the column type LinqToDB
        /// builds, and the property itself rounds nothing.
        /// </summary>
        [Column("NR_QUANTIDADE", Scale = 7)]
        public decimal NumeroQuantidade { get; set; }
        [Column("VL_UNITARIO", Scale = 7)]
        public decimal ValorUnitario { get; set; }
        [Column("VL_TOTAL", Scale = 2)]
        public decimal ValorTotal { get; set; }
        [Column("VL_DESCONTO", Scale = 2)]
        public decimal ValorDesconto { get; set; }
        [Column("PR_DESCONTO", Scale = 4)]
        public decimal PercentualDesconto { get; set; }

        [Column("DS_OBS_PRODUTO")]
        public string DescricaoObservacaoProduto { get; set; }

        /// <summary>
        /// The linked material, CME and conversion-unit columns are strings or nullable ints, so a
        /// line may leave them empty.
        /// </summary>
        [Column("CD_MATERIAL_VINCULADO")]
        public string CodigoMaterialVinculado { get; set; }

        [Column("DS_MATERIAL_VINCULADO")]
        public string DescricaoMaterialVinculado { get; set; }

        [Column("CD_CME")]
        public int? CodigoCme { get; set; }


        [Column("DS_CME")]
        public string DescricaoCme { get; set; }

        [Column("CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }

        [Column("DS_UNIDADE_CONVERSAO")]
        public string DescricaoUnidadeConversao { get; set; }

        [Column("DS_SITTRIBUTARIA")]
        public string DescricaoSituacaoTributaria { get; set; }

        /// <summary>
        /// Each Aliquota column sits beside its base and value columns, and nothing in this mapping
        /// checks that the value equals base times rate. For example, a base of 100.00 at 18.00
        /// yields a stored value of 18.00 only if the writer stores that value.
        /// </summary>
        [Column("AL_ICMS", Precision = 2)]
        public decimal AliquotaIcms { get; set; }

        [Column("VL_BASE_ICMS", Precision = 2)]
        public decimal ValorBaseIcms { get; set; }

        [Column("VL_ICMS", Precision = 2)]
        public decimal ValorIcms { get; set; }

        [Column("AL_PIS", Precision = 2)]
        public decimal AliquotaPis { get; set; }

        [Column("VL_BASE_PIS", Precision = 2)]
        public decimal ValorBasePis { get; set; }

        [Column("VL_PIS", Precision = 2)]
        public decimal ValorPis { get; set; }

        [Column("AL_COFINS", Precision = 2)]
        public decimal AliquotaCofins { get; set; }

        [Column("VL_BASE_COFINS", Precision = 2)]
        public decimal ValorBaseCofins { get; set; }

        [Column("VL_COFINS", Precision = 2)]
        public decimal ValorCofins { get; set; }

        /// <summary>
        /// The IBS/CBS CST and classification codes are strings, so their leading zeros are kept.
        /// </summary>
        [Column("CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column("CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        [Column("VL_BASE_IBS_CBS", Precision = 7)]
        public decimal ValorBaseIbsCbs { get; set; }

        [Column("VL_IBS_MUNICIPAL", Precision = 7)]
        public decimal ValorIbsMunicipal { get; set; }

        [Column("VL_IBS_ESTADUAL", Precision = 7)]
        public decimal ValorIbsEstadual { get; set; }

        [Column("VL_CBS", Precision = 7)]
        public decimal ValorCbs { get; set; }


        /// <summary>
        /// The CBS and IBS rates use Precision 7, like the IBS/CBS base and values above them, and
        /// the mapping does not tie them to those values.
        /// </summary>
        [Column("AL_CBS", Precision = 7)]
        public decimal AliquotaCbs { get; set; }

        [Column("AL_IBS_ESTADUAL", Precision = 7)]
        public decimal AliquotaIbsEstadual { get; set; }

        [Column("AL_IBS_MUNICIPAL", Precision = 7)]
        public decimal AliquotaIbsMunicipal { get; set; }

    }
}
