/*
 * Maps each row of TBL_NOTAS_FATURAMENTO_SERVICOS through LinqToDB and tags most numeric columns
 * with DescricaoCampoRegra from the LeitorRegra attributes namespace. The stored columns hold the
 * line's codes, quantity, unit price and discounts. They also hold the ISS, PIS, COFINS, IRRF,
 * CSLL and INSS bases, rates, computed and retained values, plus deduction amounts. The Regra*
 * strings are never fetched, inserted or updated. Each is flagged CampoRegra and names, in
 * ReceberRegra, the stored property it pairs with, so rule text and its target value sit on the
 * same object. NaturezaMaterial is reached through CodigoCme.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.LeitorRegra.Entidades.Atributos;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_SERVICOS")]
    public class NotaFiscalServico : TabelaBase
    {
        /// <summary>
        /// CD_ID is the primary key, declared ahead of the region; every other stored column
        /// follows inside it.
        /// </summary>
        [Column("CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }
        #region PARA USO NO BANCO DE DADOS

        /// <summary>
        /// These three codes carry no DescricaoCampoRegra, so unlike the tagged properties below
        /// they have no rule name.
        /// </summary>
        [Column("CD_SERVICO")]
        public Int32 CodigoServico { get; set; }

        [Column("CD_ITEM")]
        public Int32 CodigoItem { get; set; }

        [Column("CD_LANCAMENTO")]
        public Int32 CodigoLancamento { get; set; }

        /// <summary>
        /// Each DescricaoCampoRegra Nome from here on repeats its own column name exactly, so
        /// renaming a column in Column leaves Nome unchanged unless it is edited too.
        /// </summary>
        [DescricaoCampoRegra(Nome= "NR_QUANTIDADE")]
        [Column("NR_QUANTIDADE")]
        public Decimal Quantidade { get; set; }
        [DescricaoCampoRegra(Nome = "VL_OUTRAS_RETENCOES")]
        [Column("VL_OUTRAS_RETENCOES")]
        public Decimal ValorOutrasRetencoes { get; set; }
        [DescricaoCampoRegra(Nome = "VL_DESCONTO_RETENCOES")]
        [Column("VL_DESCONTO_RETENCOES")]
        public Decimal ValorDescontoRetencoes { get; set; }
        [DescricaoCampoRegra(Nome = "VL_TOTAL")]
        [Column("VL_TOTAL")]
        public Decimal ValorTotal { get; set; }
        /// <summary>
        /// Only the ISS base, rate and value are nullable decimals; a NULL in these columns arrives
        /// as null, so arithmetic on them needs a fallback such as ?? 0m, while the other tax
        /// fields are plain decimals.
        /// </summary>
        [DescricaoCampoRegra(Nome = "VL_BASE_ISS")]
        [Column("VL_BASE_ISS")]
        public Decimal? ValorBaseCalculoIss { get; set; }
        [DescricaoCampoRegra(Nome = "AL_ISS")]
        [Column("AL_ISS")]
        public Decimal? AliquotaIss { get; set; }
        [DescricaoCampoRegra(Nome = "VL_ISS")]
        [Column("VL_ISS")]
        public Decimal? ValorIss { get; set; }

        /// <summary>
        /// CodigoCme is the ThisKey of the NaturezaMaterial association at the end of the class and
        /// is matched against NaturezaMaterial.Codigo.
        /// </summary>
        [Column("CD_CME")]
        public Int32 CodigoCme { get; set; }

        /// <summary>
        /// DS_CFOP, DS_UNIDADE, DS_INFO_ADICIONAL_NFE and DS_SERVICO are untagged strings and may
        /// be null.
        /// </summary>
        [Column("DS_CFOP")]
        public String DescricaoCfop { get; set; }

        [Column("DS_UNIDADE")]
        public String Unidade { get; set; }

        [Column("DS_INFO_ADICIONAL_NFE")]
        public String InformacoesAdicional { get; set; }

        [Column("DS_SERVICO")]
        public String Descricao { get; set; }
        [DescricaoCampoRegra(Nome = "VL_DESCONTO_ITEM")]
        [Column("VL_DESCONTO_ITEM")]
        public Decimal ValorDescontoItem { get; set; }
        /// <summary>
        /// ValorDesconto maps VL_DESCONTO_RATEADO, not a general discount; the per-item discount is
        /// ValorDescontoItem above, so the two are separate amounts stored side by side.
        /// </summary>
        [DescricaoCampoRegra(Nome = "VL_DESCONTO_RATEADO")]
        [Column("VL_DESCONTO_RATEADO")]
        public Decimal ValorDesconto { get; set; }
        /// <summary>
        /// PercentualReducaoIss is a plain decimal, unlike the nullable ISS base, rate and value,
        /// so a newly built object holds 0 here rather than null.
        /// </summary>
        [DescricaoCampoRegra(Nome = "NR_PERCENTUAL_RED_ISS")]
        [Column("NR_PERCENTUAL_RED_ISS")]
        public Decimal PercentualReducaoIss { get; set; }
        [DescricaoCampoRegra(Nome = "VL_UNITARIO")]
        [Column("VL_UNITARIO")]
        public Decimal ValorUnitario { get; set; }
        [DescricaoCampoRegra(Nome = "AL_IRRF")]
        [Column("AL_IRRF")]
        public Decimal AliquotaIrrf { get; set; }
        [DescricaoCampoRegra(Nome = "AL_INSS")]
        [Column("AL_INSS")]
        public Decimal AliquotaInss { get; set; }
        [DescricaoCampoRegra(Nome = "AL_CSLL")]
        [Column("AL_CSLL")]
        public Decimal AliquotaCsll { get; set; }
        [DescricaoCampoRegra(Nome = "AL_PIS")]
        [Column("AL_PIS")]
        public Decimal AliquotaPis { get; set; }
        [DescricaoCampoRegra(Nome = "VL_BASE_PIS")]
        [Column("VL_BASE_PIS")]
        public Decimal ValorBasePis { get; set; }
        [DescricaoCampoRegra(Nome = "AL_COFINS")]
        [Column("AL_COFINS")]
        public Decimal AliquotaCofins { get; set; }
        [DescricaoCampoRegra(Nome = "VL_BASE_COFINS")]
        [Column("VL_BASE_COFINS")]
        public Decimal ValorBaseCofins { get; set; }
        [DescricaoCampoRegra(Nome = "VL_BASE_IRRF")]
        [Column("VL_BASE_IRRF")]
        public Decimal ValorBaseIrrf { get; set; }
        [DescricaoCampoRegra(Nome = "VL_BASE_CSLL")]
        [Column("VL_BASE_CSLL")]
        public Decimal ValorBaseCsll { get; set; }
        [DescricaoCampoRegra(Nome = "VL_BASE_INSS")]
        [Column("VL_BASE_INSS")]
        public Decimal ValorBaseInss { get; set; }

        [DescricaoCampoRegra(Nome = "VL_COFINS")]
        [Column("VL_COFINS")]
        public Decimal ValorCofins { get; set; }
        [DescricaoCampoRegra(Nome = "VL_INSS")]
        [Column("VL_INSS")]
        public Decimal ValorInss { get; set; }
        [DescricaoCampoRegra(Nome = "VL_IRRF")]
        [Column("VL_IRRF")]
        public Decimal ValorIrrf { get; set; }
        [DescricaoCampoRegra(Nome = "VL_CSLL")]
        [Column("VL_CSLL")]
        public Decimal ValorCsll { get; set; }
        /// <summary>
        /// The *Retido properties hold retained amounts per tax, in columns separate from the
        /// computed values such as ValorIss and ValorInss above.
        /// </summary>
        [DescricaoCampoRegra(Nome = "VL_ISS_RETIDO")]
        [Column("VL_ISS_RETIDO")]
        public Decimal ValorIssRetido { get; set; }
        [DescricaoCampoRegra(Nome = "VL_INSS_RETIDO")]
        [Column("VL_INSS_RETIDO")]
        public Decimal ValorInssRetido { get; set; }
        [DescricaoCampoRegra(Nome = "VL_CSLL_RETIDO")]
        [Column("VL_CSLL_RETIDO")]
        public Decimal ValorCsllRetido { get; set; }
        [DescricaoCampoRegra(Nome = "VL_PIS_RETIDO")]
        [Column("VL_PIS_RETIDO")]
        public Decimal ValorPisRetido { get; set; }
        [DescricaoCampoRegra(Nome = "VL_PIS")]
        [Column("VL_PIS")]
        public Decimal ValorPis { get; set; }
        [DescricaoCampoRegra(Nome = "VL_COFINS_RETIDO")]
        [Column("VL_COFINS_RETIDO")]
        public Decimal ValorCofinsRetido { get; set; }
        [DescricaoCampoRegra(Nome = "VL_IRRF_RETIDO")]
        [Column("VL_IRRF_RETIDO")]
        public Decimal ValorIrrfRetido { get; set; }
        /// <summary>
        /// ValorPisCofinsCsllRetido is a single combined column stored beside the individual PIS,
        /// COFINS and CSLL retained values; nothing in this class keeps it equal to their sum.
        /// </summary>
        [DescricaoCampoRegra(Nome = "VL_PIS_COFINS_CSLL_RETIDO")]
        [Column("VL_PIS_COFINS_CSLL_RETIDO")]
        public Decimal ValorPisCofinsCsllRetido { get; set; }
        /// <summary>
        /// The five VL_REDUCAO_* columns hold separate deduction amounts; this class does not
        /// combine them into ValorBaseCalculoIss or any other base.
        /// </summary>
        [DescricaoCampoRegra(Nome = "VL_REDUCAO_TRANSPORTE")]
        [Column("VL_REDUCAO_TRANSPORTE")]
        public Decimal ValorReducaoTransporte { get; set; }
        [DescricaoCampoRegra(Nome = "VL_REDUCAO_ALIMENTACAO")]
        [Column("VL_REDUCAO_ALIMENTACAO")]
        public Decimal ValorReducaoAlimentacao { get; set; }
        [DescricaoCampoRegra(Nome = "VL_REDUCAO_SUBCONTRATADO")]
        [Column("VL_REDUCAO_SUBCONTRATADO")]
        public Decimal ValorReducaoSubContratado { get; set; }
        [DescricaoCampoRegra(Nome = "VL_REDUCAO_ASSISTENCIAMEDICA")]
        [Column("VL_REDUCAO_ASSISTENCIAMEDICA")]
        public Decimal ValorReducaoAssistenciaMedica { get; set; }
        [DescricaoCampoRegra(Nome = "VL_REDUCAO_MATERIAIS")]
        [Column("VL_REDUCAO_MATERIAIS")]
        public Decimal ValorReducaoMateriais { get; set; }

        /// <summary>
        /// NR_TIPO_AJUSTE is read into the ENFSeTipoAjusteBaseCalculo enum and, unlike the tax
        /// amounts, carries no DescricaoCampoRegra.
        /// </summary>
        [Column("NR_TIPO_AJUSTE")]
        public ENFSeTipoAjusteBaseCalculo TipoAjuste { get; set; }

        //NÃO USAR O ASSOCIATIONATTRIBUTE, ESSES CAMPOS SÃO USADOS NO ENTITIES MAS NÃO NO BD
        
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_BASE_ISS", CampoRegra = true,
           ReceberRegra = "ValorBaseCalculoIss")]
        public String RegraBaseIss { get; set; }

        /// <summary>
        /// This follows the RegraBaseIss pattern. ReceberRegra names the target as a plain string,
        /// so renaming ValorBaseInss without editing this string quietly breaks the pairing.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_BASE_INSS", CampoRegra = true,
           ReceberRegra = "ValorBaseInss")]
        public String RegraBaseInss { get; set; }

        /// <summary>
        /// ValorIss, the target here, is Decimal? like ValorBaseCalculoIss for RegraBaseIss, while
        /// every other ReceberRegra target in this class is a plain Decimal.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_ISS", CampoRegra = true,
            ReceberRegra = "ValorIss")]
        public String RegraValorIss { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_INSS", CampoRegra = true,
            ReceberRegra = "ValorInss")]
        public String RegraValorInss { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_IRRF", CampoRegra = true,
            ReceberRegra = "ValorIrrf")]
        public String RegraValorIrrf { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_BASE_IRRF", CampoRegra = true,
            ReceberRegra = "ValorBaseIrrf")]
        public String RegraBaseIrrf { get; set; }

        /// <summary>
        /// Rule fields exist for retained COFINS and PIS only; ValorPis, ValorCofins, ValorBasePis
        /// and ValorBaseCofins have no Regra counterpart.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_COFINS_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorCofinsRetido")]
        public String RegraValorCofinsRetido { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_PIS_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorPisRetido")]
        public String RegraValorPisRetido { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_ISS_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorIssRetido")]
        public String RegraValorIssRetido { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_INSS_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorInssRetido")]
        public String RegraValorInssRetido { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_IRRF_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorIrrfRetido")]
        public String RegraValorIrrfRetido { get; set; }

        /// <summary>
        /// This Nome uses BASE_CALCULO_CSLL rather than the BASE_* form used for ISS, INSS and
        /// IRRF, so a lookup by name must use this exact spelling.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_BASE_CALCULO_CSLL", CampoRegra = true, 
            ReceberRegra = "ValorBaseCsll")]
        public String RegraBaseCsll { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_CSLL", CampoRegra = true,
            ReceberRegra = "ValorCsll")]
        public String RegraValorCsll { get; set; }

        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        [DescricaoCampoRegra(Nome = "@DS_REGRA_VALOR_CSLL_RETIDO", CampoRegra = true,
            ReceberRegra = "ValorCsllRetido")]
        public String RegraValorCsllRetido { get; set; }

        #endregion

        #region PARA USO NO ENTITY

        /// <summary>
        /// Holds the NaturezaMaterial whose Codigo equals CodigoCme; it stays null unless the query
        /// requests it, for example with LoadWith.
        /// </summary>
        [Association(ThisKey = "CodigoCme", OtherKey = "Codigo")]
        public NaturezaMaterial NaturezaMaterial { get; set; }

        #endregion
    }
}
