/*
 * Maps TBL_MATERIAIS_KARDEX_ESTOQUE rows, which have the same code, date and quantity columns as
 * the cost kardex but no cost or value columns, and add CD_ID_STANDALONE. Each row ties one
 * material in a company and branch to an entry, item and origin.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name="TBL_MATERIAIS_KARDEX_ESTOQUE")]
    public class MaterialKardexEstoque
    {
        [Column(Name="CD_CONTADOR")] public int? CodigoContador { get; set; }
        [Column(Name="CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name="CD_FILIAL")] public int CodigoFilial { get; set; }
        /// <summary>
        /// Identity key: inserts omit CD_ID and the database fills it, so a value set before insert
        /// is not written; updates and deletes by object match on CD_ID alone.
        /// </summary>
        [Column(Name="CD_ID", IsPrimaryKey=true, IsIdentity=true)] public int CodigoId { get; set; }
        [Column(Name="CD_ID_ITEM_LANCAMENTO")] public int? CodigoIdItemLancamento { get; set; }
        [Column(Name="CD_ID_STANDALONE")] public int? CodigoIdStandalone { get; set; }
        [Column(Name="CD_ITEM")] public int CodigoItem { get; set; }
        [Column(Name="CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        [Column(Name="CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name="CD_ORIGEM")] public int CodigoOrigem { get; set; }
        [Column(Name="CD_PDV_STANDALONE")] public int? CodigoPdvStandalone { get; set; }
        [Column(Name="DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name="DT_HORA_LCTO")] public DateTime? DataHoraLancamento { get; set; }
        [Column(Name="DT_LANCAMENTO")] public DateTime DataLancamento { get; set; }
        [Column(Name="X_ESTOQUE")] public bool IsEstoque { get; set; }
        /// <summary>
        /// NR_SALDO is stored as set; nothing here checks it against NR_ANTERIOR, NR_ENTRADA and
        /// NR_SAIDA.
        /// </summary>
        [Column(Name="NR_ANTERIOR")] public decimal NumeroAnterior { get; set; }
        [Column(Name="NR_ENTRADA")] public decimal NumeroEntrada { get; set; }
        [Column(Name="NR_RESERVADO")] public decimal NumeroReservado { get; set; }
        [Column(Name="NR_SAIDA")] public decimal NumeroSaida { get; set; }
        [Column(Name="NR_SALDO")] public decimal NumeroSaldo { get; set; }
    }
}
