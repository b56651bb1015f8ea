/*
 * Maps TBL_MATERIAIS_KARDEX_CUSTO rows. Each row holds one material's quantities and costs in a
 * company and branch, tied to an entry, item and origin. The quantities are the previous amount,
 * input, output, reserved amount and balance, and the money columns are unit, average, operation
 * and final costs plus stock value. Properties are plain, so no balance or cost is worked out in
 * this class.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name="TBL_MATERIAIS_KARDEX_CUSTO")]
    public class MaterialKardexCusto
    {
        [Column(Name="X_CUSTO_MEDIO")] public bool BoolCustoMedio { get; set; }
        [Column(Name="X_ESTOQUE")] public bool BoolEstoque { get; set; }
        [Column(Name="CD_CONTADOR")] public int? CodigoContador { get; set; }
        [Column(Name="CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name="CD_FILIAL")] public int CodigoFilial { get; set; }
        /// <summary>
        /// CD_ID is an identity column. linq2db leaves it out of inserts so the database assigns
        /// it, and InsertWithIdentity returns the new value. Updates and deletes by object filter
        /// on it alone.
        /// </summary>
        [Column(Name="CD_ID", IsPrimaryKey = true, IsIdentity = true)] public int CodigoId { get; set; }
        [Column(Name="CD_ID_ITEM_LANCAMENTO")] public int? CodigoIdItemLancamento { get; set; }
        [Column(Name="CD_ITEM")] public int CodigoItem { get; set; }
        [Column(Name="CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name="CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name="CD_ORIGEM")] public int CodigoOrigem { get; set; }
        [Column(Name="CD_PDV_STANDALONE")] public int? CodigoPdvStandalone { get; set; }
        [Column(Name="DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        /// <summary>
        /// DT_HORA_LCTO can be NULL; DT_LANCAMENTO cannot and is written as DateTime.MinValue when
        /// unset.
        /// </summary>
        [Column(Name="DT_HORA_LCTO")] public DateTime? DataHoraLancamento { get; set; }
        [Column(Name="DT_LANCAMENTO")] public DateTime DataLancamento { get; set; }
        [Column(Name="NR_ANTERIOR")] public decimal NumeroAnterior { get; set; }
        [Column(Name="NR_ENTRADA")] public decimal NumeroEntrada { get; set; }
        [Column(Name="NR_RESERVADO")] public decimal NumeroReservado { get; set; }
        [Column(Name="NR_SAIDA")] public decimal NumeroSaida { get; set; }
        [Column(Name="NR_SALDO")] public decimal NumeroSaldo { get; set; }
        [Column(Name="NR_SERIE_STANDALONE")] public string NumeroSerieStandalone { get; set; }
        /// <summary>
        /// The final, final average, operation and unit costs are nullable and may be NULL, while
        /// VL_CUSTO_MEDIO and VL_ESTOQUE always carry a number, 0 when unset.
        /// </summary>
        [Column(Name="VL_CUSTO_FINAL")] public decimal? ValorCustoFinal { get; set; }
        [Column(Name="VL_CUSTO_FINAL_MEDIO")] public decimal? ValorCustoFinalMedio { get; set; }
        [Column(Name="VL_CUSTO_MEDIO")] public decimal ValorCustoMedio { get; set; }
        [Column(Name="VL_CUSTO_OPERACAO")] public decimal? ValorCustoOperacao { get; set; }
        [Column(Name="VL_ESTOQUE")] public decimal ValorEstoque { get; set; }
        [Column(Name="VL_UNITARIO")] public decimal? ValorUnitario { get; set; }
    }
}
