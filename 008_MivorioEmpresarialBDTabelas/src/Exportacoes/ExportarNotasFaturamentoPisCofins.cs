/*
 * Maps rows of SEL_EXPORTAR_MIVORIO_NOTAS_FATURAMENTO_PISCOFINS for LinqToDB. Each row carries a
 * lancamento, item and material with its CFOP, PIS and COFINS rates, amounts and situation codes,
 * and accounting extension strings. No property is marked as key, so nothing here identifies a
 * single row for updates or deletes by entity.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Exportacoes
{
    [Table(Name = "SEL_EXPORTAR_MIVORIO_NOTAS_FATURAMENTO_PISCOFINS")]
    public class ExportarNotasFaturamentoPisCofins
    {
        [Column(Name = "CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "DS_CFOP")] public string Cfop { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "DT_EMISSAO")] public DateTime DataEmissao { get; set; }
        /// <summary>
        /// VL_TOTAL is the only nullable decimal here, so a NULL total loads as null while the
        /// other amounts are plain decimals.
        /// </summary>
        [Column(Name = "VL_TOTAL")] public decimal? ValorTotal { get; set; }
        [Column(Name = "AL_PIS")] public decimal AliquotaPis { get; set; }
        [Column(Name = "VL_PIS")] public decimal ValorPis { get; set; }
        [Column(Name = "AL_COFINS")] public decimal AliquotaCofins { get; set; }
        [Column(Name = "VL_COFINS")] public decimal ValorCofins { get; set; }
        /// <summary>
        /// Old and current situation code columns are both mapped, as are the separate PIS and
        /// COFINS CST codes below, and all of them are nullable.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA_OLD")] public int? CodigoSitTributariaPisCofinsOld { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")] public int? CodigoSitTributariaPisCofins { get; set; }
        [Column(Name = "CST_PIS_SAIDA")] public int? CstPisSaida { get; set; }
        [Column(Name = "CST_COFINS_SAIDA")] public int? CstCofinsSaida { get; set; }
        [Column(Name = "CD_FILIAL_MIVORIO")] public int? CodigoFilialMivorio { get; set; }
        [Column(Name = "CD_TIPO_PAGAMENTO")] public int TipoPagamento { get; set; }
        [Column(Name = "DS_EXTENSAO_CONTABIL")] public string ExtensaoContabil { get; set; }
        [Column(Name = "DS_EXTENSAO_CONTABIL_AVISTA")] public string ExtensaoContabilAvista { get; set; }
        /// <summary>
        /// SPED credit and debit table codes are strings, so their text is kept exactly as stored.
        /// </summary>
        [Column(Name = "CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")] public string TabelaSpedTipoCreditoPisCofins { get; set; }
        [Column(Name = "CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")] public string TabelaSpedTipoDebitoPisCofins { get; set; }
        [Column(Name = "CD_STATUS")] public int Status { get; set; }
        /// <summary>
        /// Quantity and unit capacity are separate columns, and this class does not combine them.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")] public decimal Quantidade { get; set; }
        [Column(Name = "NR_CAPACIDADE_UNIDADE")] public decimal CapacidadeUnidade { get; set; }
        [Column(Name = "CD_ITEM")] public int CodigoItem { get; set; }
        /// <summary>
        /// VL_RECEITA_PIS_COFINS_OLD and VL_RECEITA_PIS_COFINS are read side by side, and neither
        /// is derived here from BasePis or the rates.
        /// </summary>
        [Column(Name = "VL_RECEITA_PIS_COFINS_OLD")] public decimal ReceitaPisCofinsOld { get; set; }
        [Column(Name = "CD_REFERENCIA")] public string Referencia { get; set; }
        [Column(Name = "VL_BASE_PIS")] public decimal BasePis { get; set; }
        [Column(Name = "VL_RECEITA_PIS_COFINS")] public decimal ReceitaPisCofins { get; set; }
        [Column(Name = "DS_EXTENSAO_CONTABIL_FR_PGTO")] public string ExtensaoContabilFormaPagamento { get; set; }
        [Column(Name = "CD_ID")] public int CodigoId { get; set; }
        /// <summary>
        /// X_CONTABILIDADE maps to a bool flag, Contabilidade.
        /// </summary>
        [Column(Name = "X_CONTABILIDADE")] public bool Contabilidade { get; set; }
        [Column(Name = "CD_CME")] public int CodigoCme { get; set; }
    }
}
