using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Temporarias
{
    [Table("TMP_NFE_IMPORTAR_ITENS")]
    public class NfeImportarItens
    {
        /// <summary>
        /// Codigo da tabela.
        /// </summary>
        [Column(Name = "CD_ID", SkipOnInsert = true)]
        public long CodigoId{ get; set; }

        /// <summary>
        /// Codigo do usuario.
        /// </summary>
        [Column("CD_USUARIO")]
        public int CodigoUsuario{ get; set; }

        /// <summary>
        /// Numero da chave da NFe.
        /// </summary>
        [Column("NR_CHAVE_NFE")]
        public string NumeroChaveNfe{ get; set; }

        /// <summary>
        /// Codigo do material.
        /// </summary>
        [Column("CD_MATERIAL")]
        public string CodigoMaterial{ get; set; }

        /// <summary>
        /// Descricao do material.
        /// </summary>
        [Column("DS_MATERIAL")]
        public string DescricaoMaterial{ get; set; }

        /// <summary>
        /// Descricao da unidade.
        /// </summary>
        [Column("DS_UNIDADE")]
        public string DescricaoUnidade{ get; set; }

        /// <summary>
        /// Numero da quantidade.
        /// </summary>
        [Column("NR_QUANTIDADE", Precision = 7)]
        public string NumeroQuantidade{ get; set; }

        /// <summary>
        /// Valor unitario do material.
        /// </summary>
        [Column("VL_UNITARIO", Precision = 7)]
        public decimal ValorUnitario{ get; set; }

        /// <summary>
        /// Valor total do material.
        /// </summary>
        [Column("VL_TOTAL", Precision = 2)]
        public decimal ValorTotal{ get; set; }

        /// <summary>
        /// Aliquota do icms.
        /// </summary>
        [Column("AL_ICMS", Precision = 2)]
        public decimal AliquotaIcms{ get; set; }

        /// <summary>
        /// Aliquota do ipi.
        /// </summary>
        [Column("AL_IPI", Precision = 2)]
        public decimal AliquotaIpi{ get; set; }

        /// <summary>
        /// Percentual de reducao.
        /// </summary>
        [Column("PR_REDUCAO", Precision = 3)]
        public decimal PercentualReducao{ get; set; }

        /// <summary>
        /// Aliquota de icms substituto.
        /// </summary>
        [Column("AL_ICMS_SUBST", Precision = 2)]
        public decimal AliquotaIcmsSubst{ get; set; }

        /// <summary>
        /// Codigo do ncm.
        /// </summary>
        [Column("CD_NCM")]
        public string CodigoNcm{ get; set; }

        /// <summary>
        /// Descricao da observacao do material.
        /// </summary>
        [Column("DS_OBS_PRODUTO")]
        public string DescricaoObservacaoProduto{ get; set; }

        /// <summary>
        /// Numero da margem da situacao tributaria.
        /// </summary>
        [Column("NR_MARGEM_SITUACAO_TRIBUTARIA", Precision = 2)]
        public decimal NumeroMargemSituacaoTributaria{ get; set; }

        /// <summary>
        /// Percentual de reducao do st.
        /// </summary>
        [Column("PR_REDUCAO_ST", Precision = 3)]
        public decimal PercentualReducaoSt{ get; set; }

        /// <summary>
        /// Valor aduaneiro.
        /// </summary>
        [Column("VL_ADUANEIRO", Precision = 2)]
        public decimal ValorAduaneiro { get; set; }

        /// <summary>
        /// Valor base do ii.
        /// </summary>
        [Column("VL_BASE_II", Precision = 2)]
        public decimal ValorBaseIi { get; set; }
        
        /// <summary>
        /// valor do ii.
        /// </summary>
        [Column("VL_II", Precision = 2)]
        public decimal ValorIi { get; set; }

        /// <summary>
        /// Valor do iof.
        /// </summary>
        [Column("VL_IOF", Precision = 2)]
        public decimal ValorIof { get; set; }

        /// <summary>
        /// Codigo do material vinculado.
        /// </summary>
        [Column("CD_MATERIAL_VINCULADO")]
        public string CodigoMaterialVinculado { get; set; }

        /// <summary>
        /// Descricao do material vinculado.
        /// </summary>
        [Column("DS_MATERIAL_VINCULADO")]
        public string DescricaoMaterialVinculado { get; set; }

        /// <summary>
        /// Codigo do cme.
        /// </summary>
        [Column("CD_CME")]
        public int CodigoCme { get; set; }

        /// <summary>
        /// Descricao do cme.
        /// </summary>
        [Column("DS_CME")]
        public string DescricaoCme { get; set; }

        /// <summary>
        /// Codigo da origem.
        /// </summary>
        [Column("CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        /// <summary>
        /// Valor do desconto.
        /// </summary>
        [Column("VL_DESCONTO", Precision = 2)]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Percentual de desconto.
        /// </summary>
        [Column("PR_DESCONTO", Precision = 2)]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Codigo do item.
        /// </summary>
        [Column("CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Codigo do xml dos materiais.
        /// </summary>
        [Column("CD_CODBARRA_XML")]
        public string CodigoCodbarraXml { get; set; }

        /// <summary>
        /// Codigo do fornecedor.
        /// </summary>
        [Column("CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        /// <summary>
        /// Valor do Imposto de Circulação de Mercadorias e Serviços.
        /// </summary>
        [Column("VL_ICMS", Precision = 2)]
        public decimal ValorIcms { get; set; }

        /// <summary>
        /// Valor de Imposto de Circulação de Mercadorias e Serviços Substituto.
        /// </summary>
        [Column("VL_ICMS_SUBST", Precision = 2)]
        public decimal ValorIcmsSubst { get; set; }

        /// <summary>
        /// Valor da base do icms substituto.
        /// </summary>
        [Column("VL_BASE_ICMS_SUBST", Precision = 2)]
        public decimal ValorBaseIcmsSubst { get; set; }

        /// <summary>
        /// Valor da base do icms.
        /// </summary>
        [Column("VL_BASE_ICMS", Precision = 2)]
        public decimal ValorBaseIcms { get; set; }

        /// <summary>
        /// Codigo da unidade de conversao.
        /// </summary>
        [Column("CD_UNIDADE_CONVERSAO")]
        public int CodigoUnidadeConversao { get; set; }

        /// <summary>
        /// Descricao da unidade de conversao.
        /// </summary>
        [Column("DS_UNIDADE_CONVERSAO")]
        public string DescricaoUnidadeConversao { get; set; }

        /// <summary>
        /// Descricao do cfop.
        /// </summary>
        [Column("DS_CFOP")]
        public string DescricaoCfop { get; set; }

        /// <summary>
        /// Descricao da situacao tributaria.
        /// </summary>
        [Column("DS_SITTRIBUTARIA")]
        public string DescricaoSituacaoTributaria { get; set; }

        /// <summary>
        /// Codigo do lote.
        /// </summary>
        [Column("CD_LOTE")]
        public string CodigoLote { get; set; }

        /// <summary>
        /// Codigo do almoxarifado.
        /// </summary>
        [Column("CD_ALMOXARIFADO")]
        public int CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// Valor da base de ipi.
        /// </summary>
        [Column("VL_BASE_IPI", Precision = 2)]
        public decimal ValorBaseIpi { get; set; }

        /// <summary>
        /// Valor do ipi.
        /// </summary>
        [Column("VL_IPI", Precision = 2)]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Valor de outros creditos.
        /// </summary>
        [Column("VL_OUTROS_CREDITOS", Precision = 4)]
        public decimal ValorOutrosCreditos { get; set; }

        /// <summary>
        /// Numero da fci importacao.
        /// </summary>
        [Column("NR_FCI_IMPORTACAO")]
        public string NumeroFciImportacao { get; set; }

        /// <summary>
        /// Numero da fci interno.
        /// </summary>
        [Column("NR_FCI_INTERNO")]
        public string NumeroFciInterno { get; set; }

        /// <summary>
        /// Aliquota do pis.
        /// </summary>
        [Column("AL_PIS", Precision = 2)]
        public decimal AliquotaPis { get; set; }

        /// <summary>
        /// Valor do pis.
        /// </summary>
        [Column("VL_PIS", Precision = 2)]
        public decimal ValorPis { get; set; }

        /// <summary>
        /// Aliquota do cofins.
        /// </summary>
        [Column("AL_COFINS", Precision = 2)]
        public decimal AliquotaCofins { get; set; }

        /// <summary>
        /// Valor do cofins.
        /// </summary>
        [Column("VL_COFINS", Precision = 2)]
        public decimal ValorCofins { get; set; }

        /// <summary>
        /// Valor da base do pis.
        /// </summary>
        [Column("VL_BASE_PIS", Precision = 2)]
        public decimal ValorBasePis { get; set; }

        /// <summary>
        /// Valor da base do cofins.
        /// </summary>
        [Column("VL_BASE_COFINS", Precision = 2)]
        public decimal ValorBaseCofins { get; set; }

        /// <summary>
        /// Valor do fcp st.
        /// </summary>
        [Column("VL_FCP_ST", Precision = 6)]
        public decimal ValorFcpSt { get; set; }

        /// <summary>
        /// Percentual do fcp st.
        /// </summary>
        [Column("PR_FCP_ST", Precision = 6)]
        public decimal PercentualFcpSt { get; set; }

        /// <summary>
        /// Percentual do st.
        /// </summary>
        [Column("PR_ST", Precision = 6)]
        public decimal PercentualSt { get; set; }

        /// <summary>
        /// Valor da base do icms st retido.
        /// </summary>
        [Column("VL_BASE_ICMS_SUBST_RETIDO", Precision = 10)]
        public decimal ValorBaseIcmsSubstRetido { get; set; }

        /// <summary>
        /// Valor do icms st retido.
        /// </summary>
        [Column("VL_ICMS_SUBST_RETIDO", Precision = 10)]
        public decimal ValorIcmsSubstRetido { get; set; }

        /// <summary>
        /// Percentual de fcp.
        /// </summary>
        [Column("PR_FCP", Precision = 6)]
        public decimal PercentualFcp { get; set; }

        /// <summary>
        /// Valor do fcp do icms.
        /// </summary>
        [Column("VL_FCP_ICMS", Precision = 6)]
        public decimal ValorFcpIcms { get; set; }

        /// <summary>
        /// Aliquota do fcp st retido.
        /// </summary>
        [Column("AL_FCP_ST_RET", Precision = 7)]
        public decimal AliquotaFcpStRet { get; set; }

        /// <summary>
        /// Valor do fcp st retido.
        /// </summary>
        [Column("VL_FCP_ST_RET", Precision = 7)]
        public decimal ValorFcpStRet { get; set; }

        /// <summary>
        /// Valor do icms substituto.
        /// </summary>
        [Column("VL_ICMS_SUBSTITUTO", Precision = 10)]
        public decimal ValorIcmsSubstituto { get; set; }

        /// <summary>
        /// Numero do cst.
        /// </summary>
        [Column("NR_CST")]
        public string NumeroCst { get; set; }

        /// <summary>
        /// Codigo do codigo de barras.
        /// </summary>
        [Column("CD_CODBARRA")]
        public string CodigoCodbarra { get; set; }

        /// <summary>
        /// Valor do icms monofasico.
        /// </summary>
        [Column("VL_ICMS_MONO", Precision = 4)]
        public decimal ValorIcmsMono { get; set; }

        /// <summary>
        /// Percentual do biocombustivel.
        /// </summary>
        [Column("PR_BIOCOMBUSTIVEL", Precision = 4)]
        public decimal PercentualBiocombustivel { get; set; }

        /// <summary>
        /// Codigo da operacao de producao anp.
        /// </summary>
        [Column("CD_OPERACAO_PRODUCAO_ANP")]
        public int CodigoOperacaoProducaoAnp { get; set; }

        /// <summary>
        /// Descricao do material da anp.
        /// </summary>
        [Column("DS_MATERIAL_ANP")]
        public string DescricaoMaterialAnp { get; set; }

        /// <summary>
        /// Codigo da origem do combustivel.
        /// </summary>
        [Column("CD_ORIGEM_COMBUSTIVEL")]
        public int? CodigoOrigemCombustivel { get; set; }

        /// <summary>
        /// Valor do icms com retencao na fonte.
        /// </summary>
        [Column("VL_ICMS_SUJEITO_RETENCAO", Precision = 4)]
        public decimal ValorIcmsSujeitoRetencao { get; set; }

        /// <summary>
        /// Valor do icms retido anteriormente.
        /// </summary>
        [Column("VL_ICMS_RETIDO_ANTERIORMENTE", Precision = 4)]
        public decimal ValorIcmsRetidoAnteriormente { get; set; }

        /// <summary>
        /// Valor do icms diferido.
        /// </summary>
        [Column("VL_ICMS_DIFERIDO", Precision = 4)]
        public decimal ValorIcmsDiferido { get; set; }

        /// <summary>
        /// Valor do icms proprio.
        /// </summary>
        [Column("VL_ICMS_PROPRIO", Precision = 4)]
        public decimal ValorIcmsProprio { get; set; }

        /// <summary>
        /// Descricao da uf de origem.
        /// </summary>
        [Column("DS_UF_ORIGEM")]
        public string DescricaoUfOrigem { get; set; }

        /// <summary>
        /// Codigo do material da anp.
        /// </summary>
        [Column("CD_MATERIAL_ANP")]
        public int? CodigoMaterialAnp { get; set; }

        /// <summary>
        /// Percentual do  icms com retencao na fonte.
        /// </summary>
        [Column("PR_ICMS_SUJEITO_RETENCAO", Precision = 4)]
        public decimal PercentualIcmsSujeitoRetencao { get; set; }

        /// <summary>
        /// Percentual do icms retido anteriormente.
        /// </summary>
        [Column("PR_ICMS_RETIDO_ANTERIORMENTE", Precision = 4)]
        public decimal PercentualIcmsRetidoAnteriormente { get; set; }

        /// <summary>
        /// Percentual do icms diferido.
        /// </summary>
        [Column("PR_ICMS_DIFERIDO", Precision = 4)]
        public decimal PercentualIcmsDiferido { get; set; }

        /// <summary>
        /// Percentual do icms mono.
        /// </summary>
        [Column("PR_ICMS_MONO", Precision = 4)]
        public decimal PercentualIcmsMono { get; set; }

        /// <summary>
        /// Percentual do sn.
        /// </summary>
        [Column("PR_CRED_SN", Precision = 4)]
        public decimal PercentualCreditoSN { get; set; }

        /// <summary>
        /// Base do icms da uf destino.
        /// </summary>
        [Column("BASE_ICMS_UF_DEST", Precision = 4)]
        public decimal BaseIcmsUfDestino { get; set; }

        /// <summary>
        /// Base do fcp da uf destino.
        /// </summary>
        [Column("BASE_FCP_UF_DEST", Precision = 4)]
        public decimal BaseFcpUfDestino { get; set; }

        /// <summary>
        /// Valor do fcp da uf destino.
        /// </summary>
        [Column("VL_FCP_UF_DEST", Precision = 4)]
        public decimal ValorFcpUfDestino { get; set; }

        /// <summary>
        /// Valor do icms da uf destino.
        /// </summary>
        [Column("VL_ICMS_UF_DEST", Precision = 4)]
        public decimal ValorIcmsUfDestino { get; set; }

        /// <summary>
        /// Valor do icms da uf remetente.
        /// </summary>
        [Column("VL_ICMS_UF_REMET", Precision = 4)]
        public decimal ValorIcmsUfRemetente { get; set; }

        /// <summary>
        /// Numero da chave de exportacao.
        /// </summary>
        [Column("NR_CHAVE_EXPORTACAO_ITEM")]
        public string NumeroChaveExportacaoItem { get; set; }

        /// <summary>
        /// Quantidade de exportacao.
        /// </summary>
        [Column("NR_QUANTIDADE_EXPORTACAO", Precision = 4)]
        public decimal QuantidadeExportacao { get; set; }

        /// <summary>
        /// Codigo cst ibs cbs.
        /// </summary>
        [Column("CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        /// <summary>
        /// Código da classificação tributária do IBS e CBS.
        /// </summary>
        [Column("CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        /// <summary>
        /// Valor da base de ibs e cbs.
        /// </summary>
        [Column("VL_BASE_IBS_CBS", Precision = 7)]
        public decimal ValorBaseIbsCbs { get; set; }

        /// <summary>
        /// Valor do ibs municipal.
        /// </summary>
        [Column("VL_IBS_MUNICIPAL", Precision = 7)]
        public decimal ValorIbsMunicipal { get; set; }

        /// <summary>
        /// Valor do ibs estadual.
        /// </summary>
        [Column("VL_IBS_ESTADUAL", Precision = 7)]
        public decimal ValorIbsEstadual { get; set; }

        /// <summary>
        /// Valor da cbs.
        /// </summary>
        [Column("VL_CBS", Precision = 7)]
        public decimal ValorCbs { get; set; }

        /// <summary>
        /// Valor da base do imposto seletivo.
        /// </summary>
        [Column("VL_BASE_IMPOSTO_SELETIVO", Precision = 7)]
        public decimal ValorBaseImpostoSeletivo { get; set; }

        /// <summary>
        /// Valor do imposto seletivo.
        /// </summary>
        [Column("VL_IMPOSTO_SELETIVO", Precision = 7)]
        public decimal ValorImpostoSeletivo { get; set; }

        /// <summary>
        /// Aliquota de reducao do  cbs.
        /// </summary>
        [Column("AL_REDUCAO_CBS", Precision = 7)]
        public decimal AliquotaReducaoCbs { get; set; }

        /// <summary>
        /// Aliquota de reducao do  ibs municipal.
        /// </summary>
        [Column("AL_REDUCAO_IBS_MUNICIPAL", Precision = 7)]
        public decimal AliquotaReducaoIbsMunicipal { get; set; }

        /// <summary>
        /// Aliquota de redução do ibs estadual.
        /// </summary>
        [Column("AL_REDUCAO_IBS_ESTADUAL", Precision = 7)]
        public decimal AliquotaReducaoIbsEstadual { get; set; }

        /// <summary>
        /// Aliquota efetiva da cbs.
        /// </summary>
        [Column("AL_EFETIVA_CBS", Precision = 7)]
        public decimal AliquotaEfetivaCbs { get; set; }

        /// <summary>
        /// Aliquota efetiva do ibs municipal.
        /// </summary>
        [Column("AL_EFETIVA_IBS_MUNICIPAL", Precision = 7)]
        public decimal AliquotaEfetivaIbsMunicipal { get; set; }

        /// <summary>
        /// Aliquota efetiva do ibs estadual.
        /// </summary>
        [Column("AL_EFETIVA_IBS_ESTADUAL", Precision = 7)]
        public decimal AliquotaEfetivaIbsEstadual { get; set; }

        /// <summary>
        /// Aliquota do ibs estadual.
        /// </summary>
        [Column("AL_IBS_ESTADUAL", Precision = 7)]
        public decimal AliquotaIbsEstadual { get; set; }

        /// <summary>
        /// Aliquota do ibs municipal.
        /// </summary>
        [Column("AL_IBS_MUNICIPAL", Precision = 7)]
        public decimal AliquotaIbsMunicipal { get; set; }

        /// <summary>
        /// Aliquota da cbs.
        /// </summary>
        [Column("AL_CBS", Precision = 7)]
        public decimal AliquotaCbs { get; set; }

        /// <summary>
        /// Valor do icms desonerado.
        /// </summary>
        [Column("VL_ICMS_DESONERADO", Precision = 7)]
        public decimal ValorIcmsDesonerado { get; set; }
    }
}
