/*
 * Maps rows of TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO for LinqToDB. Each row records quantities
 * in (NR_ENTRADA) and out (NR_SAIDA) of one material in one warehouse, together with the related
 * lancamento and item codes, cost values and two standalone columns.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_KARDEX_ESTOQUE_ALMOXARIFADO")]
    public class MaterialKardexEstoqueAlmoxarifado
    {
        [Column(Name = "CD_ALMOXARIFADO")] public int CodigoAlmoxarifado { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "CD_ITEM")] public int CodigoItem { get; set; }
        [Column(Name = "CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        /// <summary>
        /// This is the only key column and is left out of INSERTs, so a value set here is not
        /// written on insert, while updates and deletes by entity match on CD_ORIGEM alone.
        /// </summary>
        [Column(Name = "CD_ORIGEM", IsPrimaryKey = true, SkipOnInsert = true)] public string CodigoOrigem { get; set; }
        [Column(Name = "CD_PDV_STANDALONE")] public int? CodigoPdvStandalone { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_LANCAMENTO")] public DateTime? DataLancamento { get; set; }
        [Column(Name = "DT_ULTIMA_COMPRA")] public DateTime? DataUltimaCompra { get; set; }
        [Column(Name = "NR_ENTRADA")] public decimal NumeroEntrada { get; set; }
        [Column(Name = "NR_SAIDA")] public decimal NumeroSaida { get; set; }
        [Column(Name = "NR_SERIE_STANDALONE")] public string NumeroSerieStandalone { get; set; }
        [Column(Name = "VL_CUSTO_MEDIO")] public decimal ValorCustoMedio { get; set; }
        [Column(Name = "VL_ULTIMA_COMPRA")] public decimal ValorUltimaCompra { get; set; }
    }
}
