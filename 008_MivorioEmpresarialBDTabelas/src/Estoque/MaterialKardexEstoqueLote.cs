/*
 * Maps TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES for LinqToDB. Each row records an entry quantity and an
 * exit quantity for one material and lot, along with cost values and standalone point-of-sale
 * fields. No column is marked as primary key, so rows are matched only by explicit query filters.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES")]
    public class MaterialKardexEstoqueLote
    {
        /// <summary>
        /// CD_ORIGEM is a string, unlike the integer codes beside it.
        /// </summary>
        [Column(Name = "CD_ORIGEM")] public string CodigoOrigem { get; set; }
        [Column(Name = "CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name = "CD_ITEM")] public int CodigoItem { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_LOTE")] public int CodigoLote { get; set; }
        /// <summary>
        /// DataLancamento may be NULL, while DataCadastro below is not nullable and becomes
        /// DateTime.MinValue if never set.
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")] public DateTime? DataLancamento { get; set; }
        /// <summary>
        /// Entry and exit are kept as two separate decimals. A balance has to be worked out from
        /// both, for example 10 in and 4 out leaves 6.
        /// </summary>
        [Column(Name = "NR_ENTRADA")] public decimal NumeroEntrada { get; set; }
        [Column(Name = "NR_SAIDA")] public decimal NumeroSaida { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "VL_ULTIMA_COMPRA")] public decimal ValorUltimaCompra { get; set; }
        [Column(Name = "VL_CUSTO_MEDIO")] public decimal ValorCustoMedio { get; set; }
        [Column(Name = "DT_ULTIMA_COMPRA")] public DateTime? DataUltimaCompra { get; set; }
        /// <summary>
        /// Both standalone fields accept NULL. The int? maps to a nullable column, and the string
        /// is null by default.
        /// </summary>
        [Column(Name = "CD_PDV_STANDALONE")] public int? CodigoPdvStandalone { get; set; }
        [Column(Name = "NR_SERIE_STANDALONE")] public string NumeroSerieStandalone { get; set; }
    }
}
